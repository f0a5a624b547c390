/*
 * Registers an Entra application for the "PowerBI" permission set through Microsoft Graph and
 * gives it a client secret. It then creates the service principal, grants admin consent against
 * "Power BI Service", and appends the tenant id, client id, secret and service principal id to the
 * output file. The create response provides ObjectId for addPassword and ClientId for the later
 * steps. Each failure is logged and ends the run; no exception leaves the method.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Zalrivio.App.Registration.Tool.Native.Helper;
using Zalrivio.App.Registration.Tool.Native.Models;
using static Zalrivio.App.Registration.Tool.Native.Models.BodyModel;

/*
 *This class creates a PowerBi application registration within Microsoft Entra.
 */
namespace Zalrivio.App.Registration.Tool.Native.AppCreator
{
    public class CreatePowerBi
    {
        /// <summary>
        /// Needs AccessToken, TenantId and OutputFilePath set; DeploymentVersion and KlantNaam only
        /// shape display names and log text.
        /// </summary>
        public static async Task DeployPowerBiApp(SettingModel powerBiModel)
        {
            try
            {
                PowerBiAppRegistrationModel powerBiInformation = new PowerBiAppRegistrationModel();
                LogService.LogMessage($"Starting to create {powerBiModel.DeploymentVersion} PowerBi app registration.");

                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", powerBiModel.AccessToken);

                    var request = new HttpRequestMessage(HttpMethod.Post, "https://graph.microsoft.com/v1.0/applications");

                    // The tag is "PowerBI" with a capital BI, compared case-sensitively, while the
                    // display name and log text spell the app PowerBi.
                    var requiredPermissionLibraries = PermissionLibrary.AllPermissions
                        .Where(x => x.UseApplications.Any(application => application == "PowerBI"));

                    // Builds one requiredResourceAccess entry per ApplicationId, copying each
                    // permission's Type unchanged. For example, permissions P1 and P2 under API A
                    // and P3 under API B give entry A with P1 and P2 and entry B with P3.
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
                        displayName = $"Zalrivio - PowerBi {powerBiModel.DeploymentVersion} omgeving {powerBiModel.KlantNaam}",
                        requiredResourceAccess = requiredResourceAccesses.ToArray(),
                    };

                    string jsonBodyContent = JsonConvert.SerializeObject(bodyModel, Formatting.Indented);
                    request.Content = new StringContent(jsonBodyContent, Encoding.UTF8, "application/json");

                    // On failure only the status code is used; the response body is not logged.
                    var response = await client.SendAsync(request);

                    if (response.IsSuccessStatusCode)
                    {
                        LogService.LogMessage($"PowerBi {powerBiModel.DeploymentVersion} omgeving {powerBiModel.KlantNaam} app registration created successfully!");

                        string appRegistrationResponse = await response.Content.ReadAsStringAsync();
                        // ObjectId addresses the addPassword call; ClientId goes to the service
                        // principal, the consent call and the output.
                        PowerBiAppRegistrationModel createdAppRegistration = JsonConvert.DeserializeObject<PowerBiAppRegistrationModel>(appRegistrationResponse);

                        string displayName = $"ASR_Zalrivio_PowerBI_{powerBiModel.DeploymentVersion}";
                        // The secret expires two years after the current UTC time, written with a
                        // literal T and Z.
                        StringContent addPasswordToAppRegistration = new StringContent(JsonConvert.SerializeObject(new
                        {
                            passwordCredential = new { displayName = displayName, endDateTime = DateTime.UtcNow.AddYears(2).ToString("yyyy-MM-ddTHH:mm:ssZ") }
                        }), Encoding.UTF8, "application/json");

                        var addPasswordPostResult = await client.PostAsync($"https://graph.microsoft.com/v1.0/applications/{createdAppRegistration.ObjectId}/addPassword", addPasswordToAppRegistration);

                        if (addPasswordPostResult.IsSuccessStatusCode)
                        {
                            appRegistrationResponse = await addPasswordPostResult.Content.ReadAsStringAsync();
                            // The secret text is returned only here, so it is captured from this
                            // response.
                            var clientSecretInfo = JsonConvert.DeserializeObject<PowerBiAppRegistrationModel>(appRegistrationResponse);

                            LogService.LogMessage($"Client secret is created");

                            //Create a service principal.
                            string servicePrincipalObjectId = await AzureActions.CreateServicePrincipal(createdAppRegistration.ClientId.ToString(), powerBiModel.AccessToken);
                            // Consent is granted against "Power BI Service" with the same deferred
                            // permission query used for the request body, which is evaluated again
                            // if enumerated here.
                            await AzureActions.GrantAdminPermission(servicePrincipalObjectId, powerBiModel.AccessToken, powerBiModel.TenantId, createdAppRegistration.ClientId, "Power BI Service", requiredPermissionLibraries);

                            // Save for future reference.
                            powerBiInformation.TenantId = powerBiModel.TenantId;
                            powerBiInformation.ClientId = createdAppRegistration.ClientId;
                            powerBiInformation.ClientSecret = clientSecretInfo.ClientSecret;
                            powerBiInformation.ServicePrincipalObjectId = servicePrincipalObjectId;
                        }
                        else
                        {
                            LogService.LogMessage($"Error creating client secret: {addPasswordPostResult.StatusCode}");
                            // Leaves the registration in Entra with no service principal and no
                            // output block.
                            return;
                        }

                        // Add content to the output file
                        string titleLine = $"/* PowerBI {powerBiModel.DeploymentVersion} */";
                        string asteriskLine = await UserElements.AsteriskOutputAsync(titleLine);

                        LogService.LogMessage($"PowerBI {powerBiModel.DeploymentVersion} omgeving {powerBiModel.KlantNaam} app registration created successfully!");

                        StringBuilder outputContent = new StringBuilder();
                        outputContent.AppendLine(asteriskLine);
                        outputContent.AppendLine(titleLine);
                        outputContent.AppendLine(asteriskLine);
                        outputContent.AppendLine($"TenantId:            {powerBiInformation.TenantId}");
                        outputContent.AppendLine($"ClientId:            {powerBiInformation.ClientId}");
                        outputContent.AppendLine($"Client Secret:       {powerBiInformation.ClientSecret}");
                        outputContent.AppendLine($"ServicePrincipalId:  {powerBiInformation.ServicePrincipalObjectId}");
                        outputContent.AppendLine();

                        // Appends to the output path, creating the file if absent, after any
                        // blocks already written there by other app creators.
                        await File.AppendAllTextAsync(powerBiModel.OutputFilePath, outputContent.ToString());
                    }
                    else
                        LogService.LogMessage($"Error creating PowerBI {powerBiModel.DeploymentVersion} omgeving {powerBiModel.KlantNaam} app registration: {response.StatusCode}");
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; anything already created in Entra stays.
                LogService.LogMessage($"An error occurred: {ex.Message}");
            }
        }
    }
}
