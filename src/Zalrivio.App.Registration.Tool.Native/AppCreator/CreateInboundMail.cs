/*
 * Registers an Entra application for the "InboundMail" permission set through Microsoft Graph,
 * limited to the home tenant, and prepares a mailbox for it. DeployInboundMailApp follows the
 * create, addPassword, service principal and consent sequence. It then calls
 * ConfigureMailboxForIMAP with the new client id before recording the tenant id, client id, secret
 * and service principal id in the output file. ConfigureMailboxForIMAP uses its own HttpClient
 * with the same token and logs each of its two requests without stopping on a failed status, so
 * the output block is still written. An exception from the mailbox step is caught and logged by
 * DeployInboundMailApp, and in that case no output is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Zalrivio.App.Registration.Tool.Native.Models;
using static Zalrivio.App.Registration.Tool.Native.Models.BodyModel;
using Zalrivio.App.Registration.Tool.Native.Helper;

/*
 *  This class creates an Inbound Mail application registration within Microsoft Entra.
 */
namespace Zalrivio.App.Registration.Tool.Native.AppCreator
{
    public class CreateInboundMail
    {
        /// <summary>
        /// Besides AccessToken, TenantId and OutputFilePath, this expects MailBoxLabel to name a
        /// user that Graph can resolve in the users/{mailbox} path.
        /// </summary>
        public static async Task DeployInboundMailApp(SettingModel inboundMailModel)
        {
            try
            {
                InboundMailAppRegistrationModel inboundMailInformation = new InboundMailAppRegistrationModel();
                LogService.LogMessage($"Starting to create {inboundMailModel.DeploymentVersion} Inbound mail app registration.");

                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", inboundMailModel.AccessToken);

                    var request = new HttpRequestMessage(HttpMethod.Post, "https://graph.microsoft.com/v1.0/applications");

                    // Only entries whose UseApplications contains exactly "InboundMail" are
                    // picked; string equality here is ordinal and case-sensitive.
                    var requiredPermissionLibraries = PermissionLibrary.AllPermissions
                        .Where(x => x.UseApplications.Any(application => application == "InboundMail"));

                    // Builds one requiredResourceAccess entry per resource API. For example, two
                    // permissions under one ApplicationId and one under another yield two entries,
                    // holding two and one resourceAccess items.
                    var requiredResourceAccesses = requiredPermissionLibraries
                          .GroupBy(x => x.ApplicationId)
                          .Select(x => new RequiredResourceAccessModel
                          {
                              resourceAppId = x.Key.ToString(),
                              resourceAccess = x.Select(y => new ResourceAccessModel
                              {
                                  id = y.PermissionId.ToString(),
                                  type = y.Type,
                              }).ToArray(),
                          });

                    // Unlike the Exchange Online and PowerBi bodies, this one sets signInAudience
                    // to AzureADMyOrg, which restricts sign-in to accounts of the registering
                    // tenant.
                    var bodyModel = new BodyModel
                    {
                        displayName = $"Zalrivio - Inbound mail {inboundMailModel.DeploymentVersion} omgeving {inboundMailModel.KlantNaam}",
                        signInAudience = "AzureADMyOrg",
                        requiredResourceAccess = requiredResourceAccesses.ToArray(),
                    };

                    string jsonBodyContent = JsonConvert.SerializeObject(bodyModel, Formatting.Indented);
                    request.Content = new StringContent(jsonBodyContent, Encoding.UTF8, "application/json");

                    // Unlike the Exchange Online flow, the create response body is not logged;
                    // only the status code is reported on failure.
                    var response = await client.SendAsync(request);

                    if (response.IsSuccessStatusCode)
                    {
                        LogService.LogMessage($"Inbound Mail {inboundMailModel.DeploymentVersion} omgeving {inboundMailModel.KlantNaam} app registration created successfully!");

                        string appRegistrationResponse = await response.Content.ReadAsStringAsync();
                        // ObjectId feeds the addPassword URL; ClientId feeds the service
                        // principal, the mailbox permission and the output file.
                        InboundMailAppRegistrationModel createdAppRegistration = JsonConvert.DeserializeObject<InboundMailAppRegistrationModel>(appRegistrationResponse);

                        string displayName = $"ASR_Zalrivio_InboundMail_{inboundMailModel.DeploymentVersion}";
                        // Expires two years from the current UTC time; the format copies T and Z
                        // literally.
                        StringContent addPasswordToAppRegistration = new StringContent(JsonConvert.SerializeObject(new
                        {
                            passwordCredential = new { displayName = displayName, endDateTime = DateTime.UtcNow.AddYears(2).ToString("yyyy-MM-ddTHH:mm:ssZ") }
                        }), Encoding.UTF8, "application/json");

                        var addPasswordPostResult = await client.PostAsync($"https://graph.microsoft.com/v1.0/applications/{createdAppRegistration.ObjectId}/addPassword", addPasswordToAppRegistration);

                        if (addPasswordPostResult.IsSuccessStatusCode)
                        {
                            appRegistrationResponse = await addPasswordPostResult.Content.ReadAsStringAsync();
                            // The secret text only comes back in this response, so it is taken
                            // from here.
                            var clientSecretInfo = JsonConvert.DeserializeObject<InboundMailAppRegistrationModel>(appRegistrationResponse);

                            LogService.LogMessage($"Client secret is created");

                            //Create a service principal
                            string servicePrincipalId = await AzureActions.CreateServicePrincipal(createdAppRegistration.ClientId.ToString(), inboundMailModel.AccessToken);
                            // Consent targets "Office 365 Exchange Online" rather than Microsoft
                            // Graph and uses the same deferred permission query as the request
                            // body. The mailbox step runs only after this call returns.
                            await AzureActions.GrantAdminPermission(servicePrincipalId, inboundMailModel.AccessToken, inboundMailModel.TenantId, createdAppRegistration.ClientId, "Office 365 Exchange Online", requiredPermissionLibraries);

                            //Create IMAP access
                            await ConfigureMailboxForIMAP(inboundMailModel.MailBoxLabel, createdAppRegistration.ClientId.ToString(), inboundMailModel.AccessToken);

                            // Save for future reference.
                            inboundMailInformation.TenantId = inboundMailModel.TenantId;
                            inboundMailInformation.ClientId = createdAppRegistration.ClientId;
                            inboundMailInformation.ClientSecret = clientSecretInfo.ClientSecret;
                            // Unlike the Exchange Online output, the service principal id is also
                            // kept and written.
                            inboundMailInformation.ServicePrincipalObjectId = servicePrincipalId;
                        }
                        else
                        {
                            LogService.LogMessage($"Error creating client secret: {addPasswordPostResult.StatusCode}");
                            // Returns before the mailbox step, so no mailbox settings change when
                            // the secret cannot be created.
                            return;
                        }

                        // Add content to the output file
                        string titleLine = $"/* Inbound mail {inboundMailModel.DeploymentVersion} */";
                        string asteriskLine = await UserElements.AsteriskOutputAsync(titleLine);

                        LogService.LogMessage($"Inbound mail {inboundMailModel.DeploymentVersion} omgeving {inboundMailModel.KlantNaam} app registration created successfully!");

                        StringBuilder outputContent = new StringBuilder();
                        outputContent.AppendLine(asteriskLine);
                        outputContent.AppendLine(titleLine);
                        outputContent.AppendLine(asteriskLine);
                        outputContent.AppendLine($"TenantId:            {inboundMailInformation.TenantId}");
                        outputContent.AppendLine($"ClientId:            {inboundMailInformation.ClientId}");
                        outputContent.AppendLine($"Client Secret:       {inboundMailInformation.ClientSecret}");
                        outputContent.AppendLine($"ServicePrincipalId:  {inboundMailInformation.ServicePrincipalObjectId}");
                        outputContent.AppendLine();

                        // Appends, creating the file if needed, so this block joins any blocks
                        // already written to the same path by other app creators.
                        await File.AppendAllTextAsync(inboundMailModel.OutputFilePath, outputContent.ToString());
                    }
                    else
                        LogService.LogMessage($"Error creating Inbound mail {inboundMailModel.DeploymentVersion} omgeving {inboundMailModel.KlantNaam} app registration: {response.StatusCode}");
                }
            }
            catch (Exception ex)
            {
                // An exception thrown inside ConfigureMailboxForIMAP also ends here, after the
                // secret exists but before the output block is written.
                LogService.LogMessage($"An error occurred: {ex.Message}");
            }
        }

        /// <summary>
        /// Sends two independent Graph requests for the given mailbox: first a POST asking for
        /// FullAccess for appId, then a PATCH on the user that sets
        /// SmtpClientAuthenticationDisabled to false. A non-success status is logged and the method
        /// continues; exceptions propagate to the caller after the client is disposed.
        /// </summary>
        public static async Task ConfigureMailboxForIMAP(string mailbox, string appId, string accessToken)
        {
            // This client is separate from the caller's, so its bearer header is set here from
            // accessToken, and the finally block disposes it.
            HttpClient client = new HttpClient();
            try
            {
                // Configure the headers for graph API
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", accessToken);

                // Give the app registration mailbox permissions
                string mailboxPermissionUrl = $"https://graph.microsoft.com/v1.0/users/{mailbox}/mailboxSettings/mailboxPermissions";
                // id carries the application's client id, not its object id or the service
                // principal id.
                var body = new { id = appId, permissions = new List<string> { "FullAccess" } };
                var jsonBody = new StringContent(JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json");

                var request = new HttpRequestMessage(HttpMethod.Post, mailboxPermissionUrl)
                {
                    Content = jsonBody
                };

                // Execute the Graph API request to update the mailbox permission
                var mailboxPermissionResponse = await client.SendAsync(request);

                if (mailboxPermissionResponse.IsSuccessStatusCode)
                {
                    LogService.LogMessage($"Mailbox permission granted successfully");
                }
                else
                {
                    LogService.LogMessage($"Error granting mailbox permission: {mailboxPermissionResponse.StatusCode}");
                }

                // Configure the body message to enable SmtpClientAuthentication
                var enableSmtpAuthentication = new { SmtpClientAuthenticationDisabled = false };
                // Sent even when the permission request failed, since the first response only
                // decides which message is logged.
                var enableSmtpAuthenticationRequest = new HttpRequestMessage(HttpMethod.Patch, $"https://graph.microsoft.com/v1.0/users/{mailbox}")
                {
                    Content = new StringContent(JsonConvert.SerializeObject(enableSmtpAuthentication), Encoding.UTF8, "application/json")
                };

                // Execute the Graph API request to update the SmtpClientAuthentication
                var enableSmtpAuthenticationResponse = await client.SendAsync(enableSmtpAuthenticationRequest);

                if (enableSmtpAuthenticationResponse.IsSuccessStatusCode)
                    LogService.LogMessage($"SmtpClientAuthentication enabled successfully");
                else
                    LogService.LogMessage($"Error enabling SmtpClientAuthentication: {enableSmtpAuthenticationResponse.StatusCode}");
            }
            finally
            {
                // Runs whether or not either request threw, releasing the client.
                client?.Dispose();
            }
        }
    }
}
