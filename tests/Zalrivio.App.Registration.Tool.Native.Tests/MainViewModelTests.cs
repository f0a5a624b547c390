/*
 * Checks MainViewModel through its public members: the URL preview and visibility flags after
 * setting changes, the Workspace permission string, and the missing-input message and app order.
 * It also checks the input rules and permission tags the view model relies on. Each test builds
 * its own view model and sets SettingModel properties directly, relying on the PropertyChanged
 * subscription to refresh the derived values.
 */
using Zalrivio.App.Registration.Tool.Native.Helper;
using Zalrivio.App.Registration.Tool.Native.Models;
using Zalrivio.App.Registration.Tool.Native.ViewModels;

namespace Zalrivio.App.Registration.Tool.Native.Tests;

public class MainViewModelTests
{
    [Fact]
    public void UrlPreviewIsRebuiltWhenTheSettingsChange()
    {
        MainViewModel model = new();
        // A name beginning with a digit makes only SuiteTenantName use the spelled-out number; the
        // Acceptatie deployment adds the acc suffix.
        model.SettingModel.KlantNaam = "3Dent";
        model.SettingModel.DeploymentVersion = "Acceptatie";
        model.SettingModel.SuiteCustomers = true;

        UrlModel urls = model.UrlModel;
        Assert.Equal("Acceptatie", urls.Environment);
        Assert.Equal("https://3dentacc.customers.zalrivio.example/go", urls.CustomersUrl);
        Assert.Equal("api://3dentacc.customers.zalrivio.example", urls.ApiUrl);
        Assert.Equal("driedentacc", urls.SuiteTenantName);
        Assert.Equal("https://driedentacc.suite.zalrivio.example", urls.SuiteUrl);
        Assert.Equal("https://3dentacc.social.zalrivio.example", urls.WorkspaceUrl);

        // Changing one setting is enough to rebuild the preview; Productie leaves out the suffix.
        model.SettingModel.DeploymentVersion = "Productie";
        Assert.Equal("https://3dent.customers.zalrivio.example", model.UrlModel.CustomersBaseUrl);
        Assert.Equal("https://driedent.suite.zalrivio.example", model.UrlModel.SuiteUrl);
    }

    [Fact]
    public void CustomersSuiteQuestionDecidesTheWorkspaceUrls()
    {
        MainViewModel model = new();
        model.SettingModel.KlantNaam = "klant";
        model.SettingModel.DeploymentVersion = "Test";
        model.SettingModel.LegacyWorkspace = true;

        // With a legacy workspace and no suite ticked, the settings ask whether a customers suite
        // exists; until it does, URLs use the workspace subdomain and the suite URL stays hidden.
        Assert.True(model.SettingModel.CustomersSuiteQuestion);
        Assert.True(model.ShowUrlModel.ShowZalrivioUrl);
        Assert.False(model.ShowUrlModel.ShowSuiteUrl);
        Assert.Equal("https://klanttest.workspace.zalrivio.example", model.UrlModel.WorkspaceUrl);

        model.SettingModel.CustomersSuiteExists = true;
        Assert.True(model.ShowUrlModel.ShowSuiteUrl);
        Assert.Equal("https://klanttest.social.zalrivio.example", model.UrlModel.WorkspaceUrl);

        // Ticking the suite removes the question.
        model.SettingModel.SuiteCustomers = true;
        Assert.False(model.SettingModel.CustomersSuiteQuestion);
        Assert.False(model.ShowUrlModel.ShowCustomersUrl);
    }

    [Fact]
    public void PermissionStringFollowsTheTickedBoxesAndTheGuestRule()
    {
        MainViewModel model = new();
        WorkspaceAppPermissionsModel permissions = model.WorkspaceAppPermissionsModel;
        Assert.Equal("Auth", model.WorkspacePermissionString);

        // Ticking GuestUser forces Connector on and locks it; unticking releases both.
        permissions.GuestUser = true;
        Assert.True(permissions.M365Connector);
        Assert.False(permissions.M365ConnectorEnabled);
        Assert.Equal("Auth,Connector,Gast", model.WorkspacePermissionString);

        permissions.GuestUser = false;
        Assert.False(permissions.M365Connector);
        Assert.True(permissions.M365ConnectorEnabled);

        // Tags come out in the order WorkspacePermissionString lists them, not in the order they
        // were ticked.
        permissions.M365Widget = permissions.M365Teams = permissions.LinkFilesAndFolder = permissions.M365Migration = true;
        Assert.Equal("Auth,Widget,Teams,Link,Migration", model.WorkspacePermissionString);
    }

    [Fact]
    public void CreateNamesWhatIsMissingAndDeploysInTheOrderOfAppChoices()
    {
        MainViewModel model = new();
        // A fresh model lacks all four inputs, named in the order the checks run.
        Assert.Equal("Vul nog in: Azure tenant id, klantnaam, deployment type, minimaal één app.", model.MissingInput());

        model.SettingModel.TenantId = Guid.NewGuid();
        model.SettingModel.KlantNaam = "klant";
        model.SettingModel.DeploymentVersion = "Productie";
        model.SettingModel.InboundMail = true;
        model.SettingModel.EntraMigrationWorkspace = true;
        model.SettingModel.SuiteCustomers = true;

        Assert.Null(model.MissingInput());
        // The result follows AppChoices order, not the order the flags were set above.
        Assert.Equal(["SuiteCustomers", "InboundMail", "EntraMigrationWorkspace"], model.TickedApps());
    }

    [Fact]
    public void MailboxAndMigratieUrlChecksRefuseIncompleteInput()
    {
        Assert.True(InputValidation.IsValidEmail("postvak@klant.nl"));
        Assert.False(InputValidation.IsValidEmail("postvak@klant"));

        // A full URL with scheme and trailing slash passes once stripped, while a bare two-part
        // domain fails.
        Assert.True(InputValidation.IsValidSubdomain(InputValidation.StripUrlPrefix("https://www.klant.workspace.nl/")));
        Assert.False(InputValidation.IsValidSubdomain(InputValidation.StripUrlPrefix("https://klant.nl")));
    }

    [Fact]
    public void AppsAskForThePermissionsTaggedForThem()
    {
        // Picks the permissions whose UseApplications share a tag with the comma-separated list,
        // rendered as name and type.
        string[] Permissions(string tags) => PermissionLibrary.AllPermissions
            .Where(x => x.UseApplications.Any(tags.Split(',').Contains))
            .Select(x => $"{x.Name} {x.Type}").ToArray();

        Assert.Equal(["User.Read.All Role", "GroupMember.Read.All Role", "User.Read Scope"], Permissions("Customers"));
        // The default permission string, Auth alone, maps to the Email and Profile scopes.
        Assert.Equal(["Email Scope", "Profile Scope"], Permissions(new MainViewModel().WorkspacePermissionString));
        Assert.Equal(["IMAP.AccessAsApp Role", "SMTPSendAsapp Role"], Permissions("InboundMail"));
    }
}
