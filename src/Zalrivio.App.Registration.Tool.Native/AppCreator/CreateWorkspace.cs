/*
 * Registers a Workspace / Zalrivio Legacy application through Microsoft Graph and records its
 * credentials. DeployWorkspaceApp turns a comma-separated list of application tags into the
 * permission set, builds redirect URIs from the workspace domain, and posts the application. It
 * then follows the same order as the Suite flow: add a password credential by object id, create a
 * service principal by client id, and grant permissions. Here it grants admin consent for all
 * selected permissions, delegated consent for one fixed resource's scopes, and SharePoint
 * delegated consent when "Connector" is requested. On success it appends ids and the secret to the
 * output file; failures and exceptions are only logged.
 */
using System.IO;
using System.Net.Http.Headers;
using System.Text;
using Zalrivio.App.Registration.Tool.Native.Helper;
using Zalrivio.App.Registration.Tool.Native.Models;
using static Zalrivio.App.Registration.Tool.Native.Models.BodyModel;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;

namespace Zalrivio.App.Registration.Tool.Native.AppCreator;

public class CreateWorkspace
{
    /// <summary>
    /// permissionString holds UseApplications values separated by commas, and decides both which
    /// permissions are requested and whether SharePoint consent is granted.
    /// </summary>
    public static async Task DeployWorkspaceApp(SettingModel workspaceModel, UrlModel workspaceUrl, string permissionString)
    {
        try
        {
            WorkspaceAppRegistrationModel workspaceInformation = new WorkspaceAppRegistrationModel();
            // These stay false and empty unless "Connector" is among the requested entries.
            bool adminConsentSharepoint = false;
            string delegatedSharepoint = string.Empty;

            LogService.LogMessage("Starting to create " + workspaceUrl.Environment + " Workspace / Zalrivio Legacy App registration.");


            string domain = InputValidation.StripUrlPrefix(workspaceUrl.WorkspaceUrl);
            
            using (HttpClient client = new())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer",
                    workspaceModel.AccessToken);

                HttpRequestMessage requestMessage = new (HttpMethod.Post,
                    "https://graph.microsoft.com/v1.0/applications");


                // Entries are not trimmed, so "A, B" yields " B", which matches only a
                // UseApplications value with that leading space.
                string[] requiredPermissions = permissionString.Split(',');
                // A permission is kept if any of its UseApplications values is requested, and it
                // appears once even when several requested entries match it.
                IEnumerable<PermissionLibrary> requiredPermissionLibraries = PermissionLibrary.AllPermissions.Where(x => x.UseApplications.Any(c => requiredPermissions.Contains(c)));
                // Only names under the first fixed application GUID go into this string, which is
                // later granted with the "Microsoft Graph" label and left in its original case.
                string delegatedAccessString = string.Join(" ", requiredPermissionLibraries.Where(x => x.ApplicationId.Equals(new Guid("00000003-0000-0000-c000-000000000000"))).Select(x => x.Name));
                // Connector adds a second delegated grant from names under the second fixed GUID;
                // permissions under that GUID are requested in the body whenever any of their tags
                // matches, with or without Connector.
                if (requiredPermissions.Contains("Connector"))
                {
                    adminConsentSharepoint = true;
                    delegatedSharepoint = string.Join(" ", requiredPermissionLibraries.Where(x => x.ApplicationId.Equals(new Guid("00000003-0000-0ff1-ce00-000000000000"))).Select(x => x.Name));
                }
                
                
                // Grouped per ApplicationId, as in the Suite flow, so each resource application
                // appears once with all its permission ids.
                IEnumerable<RequiredResourceAccessModel> requiredResourceAccessModels = requiredPermissionLibraries.GroupBy(x => x.ApplicationId).Select(x => new RequiredResourceAccessModel()
                {
                    resourceAppId = x.Key.ToString(),
                    resourceAccess = x.Select(y => new ResourceAccessModel { id = y.PermissionId.ToString(), type = y.Type }).ToArray()
                });

                BodyModel body = new BodyModel
                {
                    displayName = "Zalrivio - Social " + workspaceUrl.Environment + " omgeving " +
                                  workspaceModel.KlantNaam,
                    signInAudience = "AzureADMyOrg",
                    web = new WebModel
                    {
                        implicitGrantSettings = new ImplicitGrantSettingsModel
                        {
                            enableIdTokenIssuance = true
                        },
                        redirectUris = new[]
                        {
                            "https://" + domain + "/OAuth/Azure",
                            "https://" + domain
                        },
                        homePageUrl = "https://" + domain
                    },
                    requiredResourceAccess = requiredResourceAccessModels.ToArray()
                };


                string jsonString = JsonConvert.SerializeObject(body, Formatting.Indented);
                // The whole request body is logged before sending.
                LogService.LogMessage(jsonString);
                requestMessage.Content = new StringContent(jsonString, Encoding.UTF8, "application/json");


                HttpResponseMessage response = await client.SendAsync(requestMessage);


                if (response.IsSuccessStatusCode)
                {
                    LogService.LogMessage(
                        $"Basic Workspace / Zalrivio Legacy {workspaceModel.DeploymentVersion} omgeving {workspaceModel.KlantNaam} app registration created successfully!");

                    // Add a client secret for the application
                    string responseContent = await response.Content.ReadAsStringAsync();
                    WorkspaceAppRegistrationModel? createdAppRegistration =
                        JsonConvert.DeserializeObject<WorkspaceAppRegistrationModel>(responseContent);


                    StringContent content = new StringContent(JsonConvert.SerializeObject(new
                    {
                        passwordCredential = new
                        {
                            displayName = "ASR_Zalrivio_Social_"+workspaceModel.DeploymentVersion,
                            endDateTime = DateTime.UtcNow.AddYears(2).ToString("yyyy-MM-ddTHH:mm:ssZ")
                        }
                    }), Encoding.UTF8, "application/json");


                    HttpResponseMessage clientSecretResponse =
                        await client.PostAsync(
                            $"https://graph.microsoft.com/v1.0/applications/{createdAppRegistration.ObjectId}/addPassword",
                            content);

                    if (clientSecretResponse.IsSuccessStatusCode)
                    {
                        responseContent = await clientSecretResponse.Content.ReadAsStringAsync();

                        WorkspaceAppRegistrationModel? clientSecretInfo =
                            JsonConvert.DeserializeObject<WorkspaceAppRegistrationModel>(responseContent);

                        LogService.LogMessage("Client secret is created");

                        // Create a service principal for the application
                        string servicePrincipalId =
                            await
                                AzureActions.
                                    CreateServicePrincipal(createdAppRegistration.ClientId.ToString(),
                                        workspaceModel.AccessToken);

                        // The admin grant receives every selected permission object, while the
                        // delegated grant below receives only the string built from the first
                        // fixed GUID.
                        await AzureActions.GrantAdminPermission(servicePrincipalId, workspaceModel.AccessToken,
                            workspaceModel.TenantId, createdAppRegistration.ClientId,
                            "Microsoft Graph", requiredPermissionLibraries);
                        
                        await AzureActions.GrantDelegatedPermission(servicePrincipalId, workspaceModel.AccessToken,
                            workspaceModel.TenantId, createdAppRegistration.ClientId,
                            "Microsoft Graph", delegatedAccessString);

                        if (adminConsentSharepoint)
                        {
                            // Runs only when Connector was requested, with names under the second
                            // fixed GUID.
                            await AzureActions.GrantDelegatedPermissionSharePoint(servicePrincipalId, workspaceModel.AccessToken,
                                workspaceModel.TenantId, createdAppRegistration.ClientId,
                                "Office 365 SharePoint Online", delegatedSharepoint);
                        }
                        
                   
                        workspaceInformation.TenantId = workspaceModel.TenantId;
                        workspaceInformation.ClientId = createdAppRegistration.ClientId;
                        workspaceInformation.ClientSecret = clientSecretInfo.ClientSecret;
                        workspaceInformation.ServicePrincipalObjectId = servicePrincipalId;
                    }
                    else
                    {
                        LogService.LogMessage($"Error creating client secret: {clientSecretResponse.StatusCode}");
                        // Returning here skips the output file, although the application already
                        // exists in the tenant.
                        return;
                    }

                    // The header uses DeploymentVersion, so runs for different environments with
                    // the same version produce identical headers.
                    string titleLine = "/* Social " + workspaceModel.DeploymentVersion + " */";
                    string asteriskOutput = await UserElements.AsteriskOutputAsync(titleLine);
                    
                    LogService.LogMessage(
                        $"Workspace {workspaceModel.DeploymentVersion} omgeving {workspaceModel.KlantNaam} app registration created successfully!");
                    var appendString = new StringBuilder();
                    appendString.AppendLine(asteriskOutput);
                    appendString.AppendLine(titleLine);
                    appendString.AppendLine(asteriskOutput);
                    appendString.AppendLine($"TenantId:            {workspaceInformation.TenantId}");
                    appendString.AppendLine($"ClientId:            {workspaceInformation.ClientId}");
                    appendString.AppendLine($"Client Secret:       {workspaceInformation.ClientSecret}");
                    appendString.AppendLine($"ServicePrincipalId:  {workspaceInformation.ServicePrincipalObjectId}");
                    // Unlike the Suite block, no TenantName line is written.
                    appendString.AppendLine();

                    // Appends, so repeated runs accumulate blocks in the same file.
                    await File.AppendAllTextAsync(workspaceModel.OutputFilePath, appendString.ToString());
                }
                else
                {
                    LogService.LogMessage(
                        $"Error creating Workspace {workspaceModel.DeploymentVersion} omgeving {workspaceModel.KlantNaam} app registration: {response.StatusCode}");
                }
            }
        }
        catch (Exception exception)
        {
            // Any exception ends here as a log entry without rethrowing, and anything already
            // created in the tenant is left in place.
            LogService.LogMessage("An error occurred: " + exception.Message);
        }
    }
}
