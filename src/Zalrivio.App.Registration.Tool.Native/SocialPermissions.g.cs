#pragma warning disable 1591

namespace Zalrivio.App.Registration.Tool.Native {
    
    
    /// <summary>
    /// SocialPermissions
    /// </summary>
    public partial class SocialPermissions : global::System.Windows.Window, global::System.Windows.Markup.IComponentConnector {
        
        
        #line 12 "..\..\..\SocialPermissions.xaml"
        internal global::System.Windows.Controls.Label IntroLabel;
        
        #line default
        #line hidden
        
        
        #line 15 "..\..\..\SocialPermissions.xaml"
        internal global::System.Windows.Controls.Separator bellowDeploymentType;
        
        #line default
        #line hidden
        
        
        #line 19 "..\..\..\SocialPermissions.xaml"
        internal global::System.Windows.Controls.CheckBox Auth;
        
        #line default
        #line hidden
        
        
        #line 20 "..\..\..\SocialPermissions.xaml"
        internal global::System.Windows.Controls.CheckBox Widget;
        
        #line default
        #line hidden
        
        
        #line 21 "..\..\..\SocialPermissions.xaml"
        internal global::System.Windows.Controls.CheckBox Teams;
        
        #line default
        #line hidden
        
        
        #line 22 "..\..\..\SocialPermissions.xaml"
        internal global::System.Windows.Controls.CheckBox Linken;
        
        #line default
        #line hidden
        
        
        #line 23 "..\..\..\SocialPermissions.xaml"
        internal global::System.Windows.Controls.CheckBox Connector;
        
        #line default
        #line hidden
        
        
        #line 24 "..\..\..\SocialPermissions.xaml"
        internal global::System.Windows.Controls.CheckBox Gast;
        
        #line default
        #line hidden
        
        
        #line 25 "..\..\..\SocialPermissions.xaml"
        internal global::System.Windows.Controls.CheckBox Migratie;
        
        #line default
        #line hidden
        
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
            
            #line 1 "..\..\..\SocialPermissions.xaml"
            global::System.Windows.Application.LoadComponent(this, new System.Uri("/Zalrivio.App.Registration.Tool.Native;component/socialpermissions.xaml", System.UriKind.Relative)
            
            #line default
            #line hidden
            );
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.3.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.IntroLabel = ((global::System.Windows.Controls.Label)(target));
            return;
            case 2:
            this.bellowDeploymentType = ((global::System.Windows.Controls.Separator)(target));
            return;
            case 3:
            this.Auth = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 4:
            this.Widget = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 5:
            this.Teams = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 6:
            this.Linken = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 7:
            this.Connector = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 8:
            this.Gast = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 9:
            this.Migratie = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
