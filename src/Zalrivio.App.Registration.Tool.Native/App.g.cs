#pragma warning disable 1591

namespace Zalrivio.App.Registration.Tool.Native {

    /// <summary>
    /// App
    /// </summary>
    public partial class App : global::System.Windows.Application
    {

        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.3.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\App.xaml"
            #line default
            #line hidden
            
            #line 1 "..\..\..\App.xaml"
            global::System.Windows.Application.LoadComponent(this, new System.Uri("/Zalrivio.App.Registration.Tool.Native;component/app.xaml", System.UriKind.Relative)
            
            #line default
            #line hidden
            );
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [global::System.STAThreadAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.3.0")]
        public static void Main() {
            Zalrivio.App.Registration.Tool.Native.App app = new Zalrivio.App.Registration.Tool.Native.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}

#pragma warning restore 1591
