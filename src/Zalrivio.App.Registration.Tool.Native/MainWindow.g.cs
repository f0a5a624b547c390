#pragma warning disable 1591

namespace Zalrivio.App.Registration.Tool.Native {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : global::System.Windows.Window, global::System.Windows.Markup.IComponentConnector {
        
        
        #line 30 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Grid mainGrid;
        
        #line default
        #line hidden
        
        
        #line 33 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Primitives.Popup azureObjectIdPopup;
        
        #line default
        #line hidden
        
        
        #line 40 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.StackPanel AzureObjectIdStackpanel;
        
        #line default
        #line hidden
        
        
        #line 44 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.StackPanel AzureObjectIdGroep;
        
        #line default
        #line hidden
        
        
        #line 49 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.StackPanel AzureObjectIdInput;
        
        #line default
        #line hidden
        
        
        #line 53 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.ComboBox AzureObjectIdInputFile;
        
        #line default
        #line hidden
        
        
        #line 56 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Button OpslaanAzureObjectId;
        
        #line default
        #line hidden
        
        
        #line 57 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Button Skip;
        
        #line default
        #line hidden
        
        
        #line 75 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Primitives.Popup mailBoxPopup;
        
        #line default
        #line hidden
        
        
        #line 82 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.StackPanel mailBoxStackpanel;
        
        #line default
        #line hidden
        
        
        #line 86 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.StackPanel mailBoxGroup;
        
        #line default
        #line hidden
        
        
        #line 91 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.StackPanel mailboxInput;
        
        #line default
        #line hidden
        
        
        #line 94 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.TextBox MailBox;
        
        #line default
        #line hidden
        
        
        #line 97 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Button OpslaanMailbox;
        
        #line default
        #line hidden
        
        
        #line 115 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Primitives.Popup migratieUrlPopup;
        
        #line default
        #line hidden
        
        
        #line 122 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.StackPanel migratieUrlStackpanel;
        
        #line default
        #line hidden
        
        
        #line 126 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.StackPanel migratieUrlGroup;
        
        #line default
        #line hidden
        
        
        #line 131 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.StackPanel migratieUrlInput;
        
        #line default
        #line hidden
        
        
        #line 134 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.TextBox migratieUrl;
        
        #line default
        #line hidden
        
        
        #line 137 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Button OpslaanMigratieUrl;
        
        #line default
        #line hidden
        
        
        #line 149 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Label IntroLabel;
        
        #line default
        #line hidden
        
        
        #line 153 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.CheckBox Customers_Check;
        
        #line default
        #line hidden
        
        
        #line 154 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.CheckBox Suite_Check;
        
        #line default
        #line hidden
        
        
        #line 155 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.CheckBox Workspace_Check;
        
        #line default
        #line hidden
        
        
        #line 156 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.CheckBox Exchange_Check;
        
        #line default
        #line hidden
        
        
        #line 157 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.CheckBox PowerBI_Check;
        
        #line default
        #line hidden
        
        
        #line 158 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.CheckBox IncomingMail_Check;
        
        #line default
        #line hidden
        
        
        #line 159 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.CheckBox EntraMigratie_Check;
        
        #line default
        #line hidden
        
        
        #line 162 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Label DeploymentType;
        
        #line default
        #line hidden
        
        
        #line 165 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Separator bellowDeploymentType;
        
        #line default
        #line hidden
        
        
        #line 166 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Image infoButton;
        
        #line default
        #line hidden
        
        
        #line 167 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.CheckBox DeployProd;
        
        #line default
        #line hidden
        
        
        #line 168 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.CheckBox DeployAcc;
        
        #line default
        #line hidden
        
        
        #line 169 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.CheckBox DeployTest;
        
        #line default
        #line hidden
        
        
        #line 172 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Label KlantInformatie_header;
        
        #line default
        #line hidden
        
        
        #line 175 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Separator bellowKlantGegevens;
        
        #line default
        #line hidden
        
        
        #line 177 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Label CustomersSuiteInUse_lbl;
        
        #line default
        #line hidden
        
        
        #line 183 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Label AzureTenant_lbl;
        
        #line default
        #line hidden
        
        
        #line 186 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.TextBox AzureTenantId;
        
        #line default
        #line hidden
        
        
        #line 193 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Label Klantnaam_Label;
        
        #line default
        #line hidden
        
        
        #line 196 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.TextBox KlantNaam;
        
        #line default
        #line hidden
        
        
        #line 211 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Label lblUrlPreview;
        
        #line default
        #line hidden
        
        
        #line 218 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Button CreateAppButton;
        
        #line default
        #line hidden
        
        
        #line 219 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Button CloseButton;
        
        #line default
        #line hidden
        
        
        #line 227 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Label VersionTab;
        
        #line default
        #line hidden
        
        
        #line 231 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.Separator bellowUrlPreview;
        
        #line default
        #line hidden
        
        
        #line 235 "..\..\..\MainWindow.xaml"
        internal global::System.Windows.Controls.TextBox LogTextBox;
        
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
            
            #line 1 "..\..\..\MainWindow.xaml"
            global::System.Windows.Application.LoadComponent(this, new System.Uri("/Zalrivio.App.Registration.Tool.Native;component/mainwindow.xaml", System.UriKind.Relative)
            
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
            this.mainGrid = ((global::System.Windows.Controls.Grid)(target));
            return;
            case 2:
            this.azureObjectIdPopup = ((global::System.Windows.Controls.Primitives.Popup)(target));
            return;
            case 3:
            this.AzureObjectIdStackpanel = ((global::System.Windows.Controls.StackPanel)(target));
            return;
            case 4:
            this.AzureObjectIdGroep = ((global::System.Windows.Controls.StackPanel)(target));
            return;
            case 5:
            this.AzureObjectIdInput = ((global::System.Windows.Controls.StackPanel)(target));
            return;
            case 6:
            this.AzureObjectIdInputFile = ((global::System.Windows.Controls.ComboBox)(target));
            return;
            case 7:
            this.OpslaanAzureObjectId = ((global::System.Windows.Controls.Button)(target));
            return;
            case 8:
            this.Skip = ((global::System.Windows.Controls.Button)(target));
            return;
            case 9:
            this.mailBoxPopup = ((global::System.Windows.Controls.Primitives.Popup)(target));
            
            #line 75 "..\..\..\MainWindow.xaml"
            this.mailBoxPopup.Opened += new System.EventHandler(this.MailBoxPopup_Opened);
            
            #line default
            #line hidden
            return;
            case 10:
            this.mailBoxStackpanel = ((global::System.Windows.Controls.StackPanel)(target));
            return;
            case 11:
            this.mailBoxGroup = ((global::System.Windows.Controls.StackPanel)(target));
            return;
            case 12:
            this.mailboxInput = ((global::System.Windows.Controls.StackPanel)(target));
            return;
            case 13:
            this.MailBox = ((global::System.Windows.Controls.TextBox)(target));
            return;
            case 14:
            this.OpslaanMailbox = ((global::System.Windows.Controls.Button)(target));
            return;
            case 15:
            this.migratieUrlPopup = ((global::System.Windows.Controls.Primitives.Popup)(target));
            return;
            case 16:
            this.migratieUrlStackpanel = ((global::System.Windows.Controls.StackPanel)(target));
            return;
            case 17:
            this.migratieUrlGroup = ((global::System.Windows.Controls.StackPanel)(target));
            return;
            case 18:
            this.migratieUrlInput = ((global::System.Windows.Controls.StackPanel)(target));
            return;
            case 19:
            this.migratieUrl = ((global::System.Windows.Controls.TextBox)(target));
            return;
            case 20:
            this.OpslaanMigratieUrl = ((global::System.Windows.Controls.Button)(target));
            return;
            case 21:
            this.IntroLabel = ((global::System.Windows.Controls.Label)(target));
            return;
            case 22:
            this.Customers_Check = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 23:
            this.Suite_Check = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 24:
            this.Workspace_Check = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 25:
            this.Exchange_Check = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 26:
            this.PowerBI_Check = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 27:
            this.IncomingMail_Check = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 28:
            this.EntraMigratie_Check = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 29:
            this.DeploymentType = ((global::System.Windows.Controls.Label)(target));
            return;
            case 30:
            this.bellowDeploymentType = ((global::System.Windows.Controls.Separator)(target));
            return;
            case 31:
            this.infoButton = ((global::System.Windows.Controls.Image)(target));
            return;
            case 32:
            this.DeployProd = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 33:
            this.DeployAcc = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 34:
            this.DeployTest = ((global::System.Windows.Controls.CheckBox)(target));
            return;
            case 35:
            this.KlantInformatie_header = ((global::System.Windows.Controls.Label)(target));
            return;
            case 36:
            this.bellowKlantGegevens = ((global::System.Windows.Controls.Separator)(target));
            return;
            case 37:
            this.CustomersSuiteInUse_lbl = ((global::System.Windows.Controls.Label)(target));
            return;
            case 38:
            this.AzureTenant_lbl = ((global::System.Windows.Controls.Label)(target));
            return;
            case 39:
            this.AzureTenantId = ((global::System.Windows.Controls.TextBox)(target));
            return;
            case 40:
            this.Klantnaam_Label = ((global::System.Windows.Controls.Label)(target));
            return;
            case 41:
            this.KlantNaam = ((global::System.Windows.Controls.TextBox)(target));
            
            #line 196 "..\..\..\MainWindow.xaml"
            this.KlantNaam.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.KlantNaam_TextChanged);
            
            #line default
            #line hidden
            return;
            case 42:
            this.lblUrlPreview = ((global::System.Windows.Controls.Label)(target));
            return;
            case 43:
            this.CreateAppButton = ((global::System.Windows.Controls.Button)(target));
            return;
            case 44:
            this.CloseButton = ((global::System.Windows.Controls.Button)(target));
            return;
            case 45:
            
            #line 223 "..\..\..\MainWindow.xaml"
            ((global::System.Windows.Documents.Hyperlink)(target)).RequestNavigate += new System.Windows.Navigation.RequestNavigateEventHandler(this.Hyperlink_RequestNavigate);
            
            #line default
            #line hidden
            return;
            case 46:
            this.VersionTab = ((global::System.Windows.Controls.Label)(target));
            return;
            case 47:
            this.bellowUrlPreview = ((global::System.Windows.Controls.Separator)(target));
            return;
            case 48:
            this.LogTextBox = ((global::System.Windows.Controls.TextBox)(target));
            
            #line 235 "..\..\..\MainWindow.xaml"
            this.LogTextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.LogTextBox_TextChanged);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
