/*
 * Registers a new application in Microsoft Entra through Microsoft Graph with the permissions
 * tagged "ExchangeOnline". It then adds a client secret, a service principal and admin consent,
 * and appends the resulting ids and secret to a text file. Data moves in one pass:
 * PermissionLibrary entries become the create request body, the create response supplies ObjectId
 * and ClientId, and the addPassword response supplies the secret. Failures are logged and end the
 * run without throwing.
 */
using System;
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
 * This class creates a basic Exchange Online application registration within Microsoft Entra.
 */
namespace Zalrivio.App.Registration.Tool.Native.AppCreator
{
    public class CreateExchangeOnline
    {
        /// <summary>
        /// Needs AccessToken to be a Graph bearer token allowed to create applications and
        /// OutputFilePath to name a writable file; DeploymentVersion and KlantNaam only shape the
        /// display names and log text.
        /// </summary>
        public static async Task DeployExchangeOnlineApp(SettingModel exchangeOnlineModel)
        {
            try
            {
                ExchangeOnlineAppRegistrationModel exchangeOnlineInformation = new ExchangeOnlineAppRegistrationModel();
                LogService.LogMessage($"Starting to create {exchangeOnlineModel.DeploymentVersion} ExchangeOnline App registration.");

                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", exchangeOnlineModel.AccessToken);

                    var request = new HttpRequestMessage(HttpMethod.Post, "https://graph.microsoft.com/v1.0/applications");

                    // This is a deferred query, so it is evaluated each time it is enumerated:
                    // once by ToArray for the body and again if GrantAdminPermission enumerates
                    // it. Both see the same set only while AllPermissions stays unchanged.
                    var requiredPermissionLibraries = PermissionLibrary.AllPermissions
                        .Where(x => x.UseApplications.Any(application => application == "ExchangeOnline"));

                    // Graph expects one requiredResourceAccess entry per resource API, so
                    // permissions are grouped by ApplicationId. For example, three matches, two
                    // with ApplicationId A and one with B, give two entries: A listing two
                    // resourceAccess items and B one.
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

                    var bodyModel = new BodyModel
                    {
                        displayName = $"Zalrivio - Exchange Online {exchangeOnlineModel.DeploymentVersion} omgeving {exchangeOnlineModel.KlantNaam}",
                        requiredResourceAccess = requiredResourceAccesses.ToArray(),
                    };

                    string jsonBodyContent = JsonConvert.SerializeObject(bodyModel, Formatting.Indented);
                    request.Content = new StringContent(jsonBodyContent, Encoding.UTF8, "application/json");

                    var response = await client.SendAsync(request);
                    string responseContent = await response.Content.ReadAsStringAsync();

                    // Logged before the status check, so Graph's error body is in the log when
                    // creation fails.
                    LogService.LogMessage(responseContent);

                    if (response.IsSuccessStatusCode)
                    {
                        LogService.LogMessage($"Basic Exchange Online {exchangeOnlineModel.DeploymentVersion} omgeving {exchangeOnlineModel.KlantNaam} app registration created successfully!");

                        string appRegistrationResponse = await response.Content.ReadAsStringAsync();
                        // ObjectId identifies the application object and goes into the addPassword
                        // URL; ClientId is the app id used for the service principal and the
                        // output file.
                        ExchangeOnlineAppRegistrationModel createdAppRegistration = JsonConvert.DeserializeObject<ExchangeOnlineAppRegistrationModel>(appRegistrationResponse);

                        string displayName = $"ASR_Zalrivio_ExchangeOnline_{exchangeOnlineModel.DeploymentVersion}";
                        // The secret expires two years after the current UTC time; the format
                        // string copies T and Z literally, giving an ISO 8601 UTC timestamp.
                        StringContent addPasswordToAppRegistration = new StringContent(JsonConvert.SerializeObject(new
                        {
                            passwordCredential = new { displayName = displayName, endDateTime = DateTime.UtcNow.AddYears(2).ToString("yyyy-MM-ddTHH:mm:ssZ") }
                        }), Encoding.UTF8, "application/json");

                        var addPasswordPostResult = await client.PostAsync($"https://graph.microsoft.com/v1.0/applications/{createdAppRegistration.ObjectId}/addPassword", addPasswordToAppRegistration);

                        if (addPasswordPostResult.IsSuccessStatusCode)
                        {
                            appRegistrationResponse = await addPasswordPostResult.Content.ReadAsStringAsync();
                            // Graph returns the secret text only in this response, so it is
                            // captured here through the model's ClientSecret property.
                            var clientSecretInfo = JsonConvert.DeserializeObject<ExchangeOnlineAppRegistrationModel>(appRegistrationResponse);

                            LogService.LogMessage($"Client secret is created");

                            //Create a service principal
                            string servicePrincipalObjectId = await AzureActions.CreateServicePrincipal(createdAppRegistration.ClientId.ToString(), exchangeOnlineModel.AccessToken);
                            await AzureActions.GrantAdminPermission(servicePrincipalObjectId, exchangeOnlineModel.AccessToken, exchangeOnlineModel.TenantId, createdAppRegistration.ClientId, "Microsoft Graph", requiredPermissionLibraries);

                            // Save for future reference
                            exchangeOnlineInformation.TenantId = exchangeOnlineModel.TenantId;
                            exchangeOnlineInformation.ClientId = createdAppRegistration.ClientId;
                            exchangeOnlineInformation.ClientSecret = clientSecretInfo.ClientSecret;
                        }
                        else
                        {
                            LogService.LogMessage($"Error creating client secret: {addPasswordPostResult.StatusCode}");
                            // The application stays registered in Entra, but nothing is written to
                            // the output file.
                            return;
                        }

                        // Add content to the output file
                        string titleLine = $"/* Exchange Online {exchangeOnlineModel.DeploymentVersion} */";
                        string asteriskLine = await UserElements.AsteriskOutputAsync(titleLine);

                        LogService.LogMessage($"Exchange Online {exchangeOnlineModel.DeploymentVersion} omgeving {exchangeOnlineModel.KlantNaam} app registration created successfully!");

                        StringBuilder outputContent = new StringBuilder();
                        outputContent.AppendLine(asteriskLine);
                        outputContent.AppendLine(titleLine);
                        outputContent.AppendLine(asteriskLine);
                        outputContent.AppendLine($"TenantId:            {exchangeOnlineInformation.TenantId}");
                        outputContent.AppendLine($"ClientId:            {exchangeOnlineInformation.ClientId}");
                        outputContent.AppendLine($"Client Secret:       {exchangeOnlineInformation.ClientSecret}");
                        outputContent.AppendLine();

                        // AppendAllTextAsync creates the file when it is absent and otherwise
                        // appends, so blocks from several runs and app types build up in one file,
                        // with the secret in plain text.
                        await File.AppendAllTextAsync(exchangeOnlineModel.OutputFilePath, outputContent.ToString());
                    }
                    else
                        LogService.LogMessage($"Error creating Exchange Online {exchangeOnlineModel.DeploymentVersion} omgeving {exchangeOnlineModel.KlantNaam} app registration: {response.StatusCode}");
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; objects already created in Entra are left in place.
                LogService.LogMessage($"An error occurred: {ex.Message}");
            }
        }
    }
}
