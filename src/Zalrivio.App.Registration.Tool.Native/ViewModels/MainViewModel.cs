/*
 * Drives the main window: it keeps a preview of the customer URLs rebuilt from the settings,
 * checks the input, and creates the ticked app registrations one after another. Every change on
 * SettingModel raises PropertyChanged, which rebuilds UrlModel and the URL visibility flags.
 * CreateApps gets a token and an output file, then opens the popups the ticked apps need. It
 * awaits each popup through a TaskCompletionSource that the save and skip commands complete. Only
 * after every popup is closed does it deploy each app in AppChoices order and update the progress
 * fields as it goes.
 */
using System.Windows;
using System.Windows.Input;
using Zalrivio.App.Registration.Tool.Native.AppCreator;
using Zalrivio.App.Registration.Tool.Native.Helper;
using Zalrivio.App.Registration.Tool.Native.Models;

namespace Zalrivio.App.Registration.Tool.Native.ViewModels;

public class MainViewModel : ViewModelBase
{
    /// <summary>
    /// Completed by ClosePopup so the awaiting CreateApps can continue; OpenPopup replaces it for
    /// each popup, so only one popup can be awaited at a time.
    /// </summary>
    private TaskCompletionSource? _popupClosed;

    public MainViewModel()
    {
        // Any setting change, whatever the property, rebuilds the URL preview; the direct call
        // after it fills the preview before the first change happens.
        SettingModel.PropertyChanged += (sender, e) => UpdateUrls();
        UpdateUrls();

        CreateAppCommand = new RelayCommand(async () => await CreateApps());
        CloseCommand = new RelayCommand(() => Application.Current.Shutdown());
        OpslaanAzureObjectIdCommand = new RelayCommand(OpslaanAzureObjectId);
        // Skip closes the group popup without storing a group, so any earlier SelectedAzureGroupId
        // stays as it was.
        SkipCommand = new RelayCommand(() => ClosePopup(() => MiscellaneousModel.AzureGroupPopup = false));
        OpslaanMailboxCommand = new RelayCommand(OpslaanMailbox);
        OpslaanMigratieUrlCommand = new RelayCommand(OpslaanMigratieUrl);
    }

    #region models
    public SettingModel SettingModel { get; } = new();
    public MiscellaneousModel MiscellaneousModel { get; } = new();
    public ShowUrlModel ShowUrlModel { get; } = new();
    public WorkspaceAppPermissionsModel WorkspaceAppPermissionsModel { get; } = new();

    private UrlModel _urlModel = new();
    public UrlModel UrlModel
    {
        get { return _urlModel; }
        set { _urlModel = value; OnPropertyChanged(nameof(UrlModel)); }
    }

    private List<GroupModel>? _groups;
    public List<GroupModel>? Groups
    {
        get { return _groups; }
        set { _groups = value; OnPropertyChanged(nameof(Groups)); }
    }

    private GroupModel? _selectedGroup;
    public GroupModel? SelectedGroup
    {
        get { return _selectedGroup; }
        set { _selectedGroup = value; OnPropertyChanged(nameof(SelectedGroup)); }
    }
    #endregion

    #region commands
    public ICommand CreateAppCommand { get; }
    public ICommand CloseCommand { get; }
    public ICommand OpslaanAzureObjectIdCommand { get; }
    public ICommand SkipCommand { get; }
    public ICommand OpslaanMailboxCommand { get; }
    public ICommand OpslaanMigratieUrlCommand { get; }
    #endregion

    // The Workspace permissions as the PermissionLibrary tags that CreateWorkspace asks for.
    public string WorkspacePermissionString
    {
        get
        {
            WorkspaceAppPermissionsModel permissions = WorkspaceAppPermissionsModel;
            (bool Checked, string Tag)[] choices =
            [
                (permissions.Auth, "Auth"),
                (permissions.M365Widget, "Widget"),
                (permissions.M365Teams, "Teams"),
                (permissions.LinkFilesAndFolder, "Link"),
                (permissions.M365Connector, "Connector"),
                (permissions.GuestUser, "Gast"),
                (permissions.M365Migration, "Migration")
            ];
            // Tags follow the fixed order of the array and are joined by commas without spaces;
            // with nothing ticked the result is an empty string.
            return string.Join(",", choices.Where(x => x.Checked).Select(x => x.Tag));
        }
    }

    public IEnumerable<string> TickedApps()
    {
        // Keeps, in AppChoices order, the names whose flag is set; the separator is a comma plus a
        // space, and any name not listed falls to the last arm, so it is kept whenever
        // EntraMigrationWorkspace is ticked.
        return SettingModel.AppChoices.Split(", ").Where(app => app switch
        {
            "SuiteCustomers" => SettingModel.SuiteCustomers,
            "LegacyWorkspace" => SettingModel.LegacyWorkspace,
            "LegacyUmbrella" => SettingModel.LegacyUmbrella,
            "ExchangeOnline" => SettingModel.ExchangeOnline,
            "PowerBi" => SettingModel.PowerBi,
            "InboundMail" => SettingModel.InboundMail,
            _ => SettingModel.EntraMigrationWorkspace
        });
    }

    // Names what the user still has to fill in before apps can be created, or null when nothing is missing.
    public string? MissingInput()
    {
        List<string> missing = [];
        if (SettingModel.TenantId == Guid.Empty) missing.Add("Azure tenant id");
        if (string.IsNullOrEmpty(SettingModel.KlantNaam)) missing.Add("klantnaam");
        if (string.IsNullOrEmpty(SettingModel.DeploymentVersion)) missing.Add("deployment type");
        if (!TickedApps().Any()) missing.Add("minimaal één app");

        // With only the tenant id and klantnaam missing this gives "Vul nog in: Azure tenant id,
        // klantnaam.".
        return missing.Count == 0 ? null : "Vul nog in: " + string.Join(", ", missing) + ".";
    }

    public UrlModel BuildUrlModel()
    {
        string klantNaam = SettingModel.KlantNaam.ToLower();
        string suffix = SettingModel.UrlSuffix;
        string tenantName = klantNaam.Length > 0 && char.IsAsciiDigit(klantNaam[0])
            ? NumberToWordConverter.ConvertFirstNumberToWord(klantNaam)
            : klantNaam;
        // When a customers suite is ticked or already exists, the workspace URL uses the social
        // subdomain instead of workspace.
        bool customersSuiteInUse = SettingModel.SuiteCustomers || SettingModel.CustomersSuiteExists;

        UrlModel urls = new()
        {
            Environment = SettingModel.DeploymentVersion,
            CustomersBaseUrl = $"https://{klantNaam}{suffix}.customers.zalrivio.example",
            ApiUrl = $"api://{klantNaam}{suffix}.customers.zalrivio.example",
            SuiteTenantName = tenantName + suffix,
            SocialSuffix = customersSuiteInUse ? "social" : "workspace"
        };
        // Set after the initializer because they are built from values the initializer has just
        // assigned.
        urls.CustomersUrl = urls.CustomersBaseUrl + "/go";
        urls.SuiteUrl = $"https://{urls.SuiteTenantName}.suite.zalrivio.example";
        urls.WorkspaceUrl = $"https://{klantNaam}{suffix}.{urls.SocialSuffix}.zalrivio.example";
        return urls;
    }

    private void UpdateUrls()
    {
        // Assigning through the property raises PropertyChanged, so bindings pick up the new
        // object.
        UrlModel = BuildUrlModel();
        ShowUrlModel.ShowCustomersUrl = SettingModel.LegacyUmbrella;
        // The suite URL shows for a new suite, or for a legacy workspace paired with an existing
        // customers suite.
        ShowUrlModel.ShowSuiteUrl = SettingModel.SuiteCustomers || (SettingModel.LegacyWorkspace && SettingModel.CustomersSuiteExists);
        ShowUrlModel.ShowZalrivioUrl = SettingModel.LegacyWorkspace;
    }

    private Task OpenPopup(Action open)
    {
        // A fresh source for each popup, stored before the open action runs, so closing the popup
        // completes this task and not an older one.
        _popupClosed = new TaskCompletionSource();
        open();
        return _popupClosed.Task;
    }

    private void ClosePopup(Action close)
    {
        close();
        // TrySetResult ignores a second close of an already completed task instead of throwing.
        _popupClosed?.TrySetResult();
    }

    private void OpslaanAzureObjectId()
    {
        // With no group selected the popup still closes and the stored group stays unchanged.
        if (SelectedGroup != null)
        {
            SettingModel.SelectedAzureGroupId = Guid.Parse(SelectedGroup.ObjectId);
            SettingModel.SelectedAzureGroupName = SelectedGroup.DisplayName;
        }
        ClosePopup(() => MiscellaneousModel.AzureGroupPopup = false);
    }

    private void OpslaanMailbox()
    {
        // On invalid input the popup stays open and its task stays pending, so CreateApps waits
        // until a valid address is saved.
        if (!InputValidation.IsValidEmail(SettingModel.MailBoxLabel))
        {
            UserElements.ShowErrorAndStop("Vul een geldig e-mailadres in voor de mailbox.", "Ongeldige mailbox");
            return;
        }
        ClosePopup(() => MiscellaneousModel.MailBoxPopup = false);
    }

    private void OpslaanMigratieUrl()
    {
        // The stripped form is written back before validation, so the field shows it even when
        // validation fails.
        SettingModel.WorkspaceUrl = InputValidation.StripUrlPrefix(SettingModel.WorkspaceUrl);
        if (!InputValidation.IsValidSubdomain(SettingModel.WorkspaceUrl))
        {
            UserElements.ShowErrorAndStop("Vul een geldige migratie URL in, zoals klant.workspace.nl.", "Ongeldige migratie URL");
            return;
        }
        ClosePopup(() => MiscellaneousModel.MigratieUrlPopup = false);
    }

    private Task Deploy(string app)
    {
        switch (app)
        {
            case "SuiteCustomers": return CreateSuite.DeploySuiteApp(SettingModel, UrlModel);
            case "LegacyWorkspace": return CreateWorkspace.DeployWorkspaceApp(SettingModel, UrlModel, WorkspacePermissionString);
            case "LegacyUmbrella": return CreateCustomers.DeployCustomersApp(SettingModel, UrlModel);
            case "ExchangeOnline": return CreateExchangeOnline.DeployExchangeOnlineApp(SettingModel);
            case "PowerBi": return CreatePowerBi.DeployPowerBiApp(SettingModel);
            case "InboundMail": return CreateInboundMail.DeployInboundMailApp(SettingModel);
            // Every other name is the Entra migration workspace: it uses a fresh URL set carrying
            // the entered migration URL, leaving the shared preview untouched, and asks only for
            // the Migration permission tag.
            default:
                UrlModel migratieUrls = BuildUrlModel();
                migratieUrls.WorkspaceUrl = SettingModel.WorkspaceUrl;
                return CreateWorkspace.DeployWorkspaceApp(SettingModel, migratieUrls, "Migration");
        }
    }

    private async Task CreateApps()
    {
        string? missing = MissingInput();
        if (missing != null)
        {
            UserElements.ShowErrorAndStop(missing, "Gegevens ontbreken");
            return;
        }

        // The button stays disabled for the whole run, popups included; finally turns it back on
        // at every exit, whether an early return or an exception.
        MiscellaneousModel.CreateButton = false;
        try
        {
            string? accessToken = await AzureActions.AcquireAccessToken(SettingModel.TenantId);
            if (accessToken == null)
            {
                UserElements.ShowErrorAndExit("Aanmelden bij de tenant is mislukt, het programma wordt afgesloten.", "Geen access token");
                return;
            }
            SettingModel.AccessToken = accessToken;
            // A null path stops the run here, before any popup opens or any app is deployed.
            SettingModel.OutputFilePath = InputValidation.CreateOutputFile();
            if (SettingModel.OutputFilePath == null)
            {
                UserElements.ShowErrorAndStop("Het uitvoerbestand kon niet worden aangemaakt, er zijn geen apps aangemaakt.", "Geen uitvoerbestand");
                return;
            }

            // Popups open one by one in this fixed order, each awaited until a save or skip
            // command completes it; the group list is loaded first so its popup has entries to
            // choose from.
            if (SettingModel.LegacyUmbrella)
            {
                Groups = await AzureActions.RetrieveGroups(SettingModel.AccessToken);
                await OpenPopup(() => MiscellaneousModel.AzureGroupPopup = true);
            }
            if (SettingModel.InboundMail)
                await OpenPopup(() => MiscellaneousModel.MailBoxPopup = true);
            if (SettingModel.EntraMigrationWorkspace)
                await OpenPopup(() => MiscellaneousModel.MigratieUrlPopup = true);
            // ShowDialog blocks until the window closes, so the permission choices are settled
            // before any deployment starts.
            if (SettingModel.LegacyWorkspace)
                new SocialPermissions(this).ShowDialog();

            // Taken after the popups, so the count and the order reflect the final ticked apps.
            List<string> apps = TickedApps().ToList();
            MiscellaneousModel.AppsToCreate = apps.Count;
            MiscellaneousModel.AppsCreated = MiscellaneousModel.ProgressBarValue = 0;
            MiscellaneousModel.ProgressBarMaximumValue = apps.Count;
            MiscellaneousModel.ProgressBarVisible = true;
            foreach (string app in apps)
            {
                // The shown number is one-based: the first of three apps reads "SuiteCustomers
                // aanmaken (1 van 3)".
                MiscellaneousModel.ProgressBarText = $"{app} aanmaken ({MiscellaneousModel.AppsCreated + 1} van {apps.Count})";
                // Apps deploy one at a time; an exception from Deploy leaves the remaining apps
                // undeployed and skips the log move.
                await Deploy(app);
                // Pre-increment stores the new count in both fields, so after the first app both
                // are 1.
                MiscellaneousModel.ProgressBarValue = ++MiscellaneousModel.AppsCreated;
            }
            MiscellaneousModel.ProgressBarText = $"{MiscellaneousModel.AppsCreated} van {apps.Count} apps aangemaakt";

            LogService.MoveLogFile(SettingModel.OutputFilePath);
            UserElements.ShowInformation($"De app registraties zijn aangemaakt. De gegevens staan in {SettingModel.OutputFilePath}", "Klaar");
        }
        finally
        {
            MiscellaneousModel.CreateButton = true;
        }
    }
}
