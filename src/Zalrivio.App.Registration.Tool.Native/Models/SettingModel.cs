/*
 * Holds the settings chosen in the tool as bindable properties: the application choices, customer
 * and workspace details, deployment version, tenant, selected group, output path and access token.
 * Each setter raises OnPropertyChanged from ViewModelBase with the property name. Three properties
 * are derived by the setters rather than set independently: SuiteCustomers and LegacyWorkspace
 * together drive CustomersSuiteQuestion, and DeploymentVersion rewrites UrlSuffix.
 */
namespace Zalrivio.App.Registration.Tool.Native.Models;

using System;
using Zalrivio.App.Registration.Tool.Native.ViewModels;

public class SettingModel : ViewModelBase
{
    private string _workspaceUrl = string.Empty;
    private string _klantNaam = string.Empty;
    private string _urlSuffix = string.Empty;
    private string _outputFilePath = string.Empty;
    private string _mailBoxLabel = string.Empty;
    private Guid _tenantId = Guid.Empty;
    private string _accessToken = string.Empty;

    /// <summary>
    /// The choices are separated by a comma and a space, so splitting on the comma alone leaves a
    /// leading space on every name after the first.
    /// </summary>
    public readonly string AppChoices = "SuiteCustomers, LegacyWorkspace, LegacyUmbrella, ExchangeOnline, PowerBi, InboundMail, EntraMigrationWorkspace";


#region getter setter
    #region properties
    private bool _suiteCustomers;
    /// <summary>
    /// The equality guard makes a repeated assignment of the same value a no-op, with no
    /// notification and no change to CustomersSuiteQuestion.
    /// </summary>
    public bool SuiteCustomers
    {
        get { return _suiteCustomers; }
        set 
        {
            if(_suiteCustomers != value)
            {
                _suiteCustomers = value; 
                OnPropertyChanged(nameof(SuiteCustomers));

                // Together with the matching step in LegacyWorkspace, this keeps
                // CustomersSuiteQuestion equal to LegacyWorkspace && !SuiteCustomers. For example,
                // with LegacyWorkspace true, setting SuiteCustomers to true clears the question,
                // and setting it back to false raises it again.
                if (LegacyWorkspace)
                {
                    this.CustomersSuiteQuestion = !value;
                }
            }
        }
    }

    private bool _legacyWorkspace;
    /// <summary>
    /// The guard means the question is updated only on a real change.
    /// </summary>
    public bool LegacyWorkspace
    {
        get { return _legacyWorkspace; }
        set
        {
            if(_legacyWorkspace != value) 
            { 
                _legacyWorkspace = value; 
                OnPropertyChanged(nameof(LegacyWorkspace));          
                
            // When SuiteCustomers is already true, the question stays false whatever
            // LegacyWorkspace becomes; otherwise it follows LegacyWorkspace directly, for example
            // false to true gives true.
            if(!SuiteCustomers)
                {
                   CustomersSuiteQuestion = value;
                }    
             }
        }
    }

    
    private bool _legacyUmbrella;
    /// <summary>
    /// Unlike the guarded setters, this one and the other plain setters raise a notification on
    /// every assignment, even when the value is unchanged.
    /// </summary>
    public bool LegacyUmbrella
    {
        get { return _legacyUmbrella; }
        set 
        { 
            _legacyUmbrella = value; 
            OnPropertyChanged(nameof(LegacyUmbrella));
        }
    }
    
    private bool _exchangeOnline;
    public bool ExchangeOnline
    {
        get { return _exchangeOnline; }
        set 
        { 
            _exchangeOnline = value; 
            OnPropertyChanged(nameof(ExchangeOnline));
        }
    }
    
    private bool _powerBi;
    public bool PowerBi
    {
        get { return _powerBi; }
        set 
        { 
            _powerBi = value; 
            OnPropertyChanged(nameof(PowerBi));
        }
    }
    
    private bool _inboundMail;
    public bool InboundMail
    {
        get { return _inboundMail; }
        set 
        { 
            _inboundMail = value; 
            OnPropertyChanged(nameof(InboundMail));
        }
    }
    private bool _customersSuiteExists;
    public bool CustomersSuiteExists
    {
        get { return _customersSuiteExists; }
        set
        {
            _customersSuiteExists = value;
            OnPropertyChanged(nameof(CustomersSuiteExists));
        }
    }
    private bool _customersSuiteQuestion;
    /// <summary>
    /// The public setter allows a direct write that breaks the LegacyWorkspace &amp;&amp;
    /// !SuiteCustomers relation until the next real change of either of those two properties.
    /// </summary>
    public bool CustomersSuiteQuestion
    {
        get { return _customersSuiteQuestion; }
        set 
        {
            if( _customersSuiteQuestion != value)
            {
                _customersSuiteQuestion = value;
                OnPropertyChanged(nameof(CustomersSuiteQuestion));
            }
        }
    }

    private bool _entraMigrationWorkspace;
    public bool EntraMigrationWorkspace
    {
        get { return _entraMigrationWorkspace; }
        set
        {
            if(_entraMigrationWorkspace != value)
            {
                _entraMigrationWorkspace = value;
                OnPropertyChanged(nameof(EntraMigrationWorkspace));
            }
        }
    }

    
    private string _deploymentVersion;
    /// <summary>
    /// There is no equality guard, so every assignment, even of the same value, rewrites UrlSuffix
    /// and discards any value set on it directly.
    /// </summary>
    public string DeploymentVersion
    {
        get { return _deploymentVersion; }
        set 
        { 
            _deploymentVersion = value; 
            OnPropertyChanged(nameof(DeploymentVersion));
            
             // The switch reads the property just stored: "Acceptatie" gives "acc" and "Test"
             // gives "test", while "Productie", null and any other text give an empty suffix.
             switch (DeploymentVersion)
                    {
                        case "Acceptatie":
                            this.UrlSuffix = "acc"; 
                            break;
                        case "Test":
                            this.UrlSuffix = "test"; 
                            break;
                        case "Productie":
                            this.UrlSuffix = ""; 
                            break;
                        default:
                            this.UrlSuffix = "";
                            break;
                    }

        }
    }

    public string WorkspaceUrl
    {
        get { return _workspaceUrl; }
        set {
            _workspaceUrl = value;
            OnPropertyChanged(nameof(WorkspaceUrl));
        }
    }

    public string KlantNaam
    {
        get { return _klantNaam; }
        set {
            _klantNaam = value;
            OnPropertyChanged(nameof(KlantNaam));
        }
    }

    /// <summary>
    /// DeploymentVersion writes this property, so a value set here directly lasts only until
    /// DeploymentVersion is next assigned.
    /// </summary>
    public string UrlSuffix
    {
        get { return _urlSuffix; }
        set {
            _urlSuffix = value;
            OnPropertyChanged(nameof(UrlSuffix));
        }
    }

    /// <summary>
    /// Unlike the string fields above, which start as string.Empty, this field and
    /// _deploymentVersion start as null until first assigned.
    /// </summary>
    private string _selectedAzureGroupName;
    public string SelectedAzureGroupName
    {
        get { return _selectedAzureGroupName; }
        set {
            _selectedAzureGroupName = value;
            OnPropertyChanged(nameof(SelectedAzureGroupName));
        }
    }

    public string OutputFilePath
    {
        get { return _outputFilePath; }
        set { _outputFilePath = value; OnPropertyChanged(nameof(OutputFilePath)); }
    }

    public string MailBoxLabel
    {
        get { return _mailBoxLabel; }
        set {
            _mailBoxLabel = value; 
            OnPropertyChanged(nameof(MailBoxLabel));
        }
    }

    /// <summary>
    /// TenantId starts as Guid.Empty until a value is assigned.
    /// </summary>
    public Guid TenantId
    {
        get { return _tenantId; }
        set { _tenantId = value; OnPropertyChanged(nameof(TenantId)); }
    }

    private Guid _selectedAzureGroupId;
    public Guid SelectedAzureGroupId
    {
        get { return _selectedAzureGroupId; }
        set { _selectedAzureGroupId = value; OnPropertyChanged(nameof(SelectedAzureGroupId)); }
    }

    public string AccessToken
    {
        get { return _accessToken; }
        set { _accessToken = value; OnPropertyChanged(nameof(AccessToken)); }
    }

    #endregion
#endregion
}
