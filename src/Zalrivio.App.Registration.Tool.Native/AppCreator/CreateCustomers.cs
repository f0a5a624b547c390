/*
 * Creates a Customers app registration in Azure AD through Microsoft Graph for one environment and
 * customer, then records its connection details. DeployCustomersApp posts the registration, adds a
 * client secret using the returned object id, creates a service principal from the returned client
 * id, grants admin consent on that principal, and makes sure a token lifetime policy named
 * 10HourTLP exists. Once all of these have run, a block with the ids, secret and URLs is appended
 * to the output file. The same access token from the settings is passed to every call, and
 * failures are logged rather than thrown to the caller.
 */
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using Zalrivio.App.Registration.Tool.Native.Models;
using static Zalrivio.App.Registration.Tool.Native.Models.BodyModel;
using Zalrivio.App.Registration.Tool.Native.ViewModels;
using Zalrivio.App.Registration.Tool.Native.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Identity.Client;
using System.Net;

namespace Zalrivio.App.Registration.Tool.Native.AppCreator;

/// <summary>
/// Stateless holder for the deployment routine and its two token lifetime policy helpers; all
/// members are static.
/// </summary>
public class CreateCustomers : ViewModelBase
{
    /// <summary>
    /// customersModel supplies the access token, tenant, customer name, selected group and output
    /// file path, and customerUrl supplies the environment name, API URL and base URL for the web
    /// redirect.
    /// </summary>
    public static async Task DeployCustomersApp(SettingModel customersModel, UrlModel customerUrl)
    {
        try
        {
            // Filled in only after the secret, service principal and consent steps succeed, and
            // then written to the output file.
            UmbrellaAppRegistrationModel customerInformation = new();

            LogService.LogMessage($"Starting to create {customerUrl.Environment} Customers app registration.");
            LogService.LogMessage(customerUrl.ApiUrl);

            using HttpClient client = new();
            client.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Bearer", customersModel.AccessToken);
            HttpRequestMessage createAppRegistrationRequest = new(HttpMethod.Post,
                "https://graph.microsoft.com/v1.0/applications");

            // Keeps only the permission entries whose UseApplications list contains "Customers";
            // the same filtered set is later passed to the admin consent call.
            IEnumerable<PermissionLibrary> requiredPermissionLibraries =
                PermissionLibrary.AllPermissions.Where(x => (from application in x.UseApplications
                                                             where application == "Customers"
                                                             select application).Any());

            // Groups the permissions by the API they belong to, because Graph expects one
            // requiredResourceAccess entry per resource app. For example, two permissions with
            // ApplicationId A and one with B give two entries: A with two resourceAccess items and
            // B with one.
            IEnumerable<RequiredResourceAccessModel> requiredResourceAccessModels = requiredPermissionLibraries.GroupBy(
                x =>
                    x.ApplicationId).Select(x => new RequiredResourceAccessModel()
                    {
                        resourceAppId = x.Key.ToString(),
                        resourceAccess = x.Select(y => new ResourceAccessModel()
                        {
                            id = y.PermissionId.ToString(),
                            type = y.Type
                        }).ToArray()
                    });

            // The redirect URI is the base URL plus "/go", and the API URL doubles as the
            // identifier URI, which is also written out later as WtRealm.
            BodyModel body = new()
            {
                displayName = $"Zalrivio - Customers {customerUrl.Environment} omgeving {customersModel.KlantNaam} ",
                signInAudience = "AzureADMyOrg",
                web = new BodyModel.WebModel
                {
                    implicitGrantSettings = new BodyModel.ImplicitGrantSettingsModel
                    { enableIdTokenIssuance = true },
                    redirectUris = new[] { customerUrl.CustomersBaseUrl + "/go" },
                    homePageUrl = customerUrl.CustomersBaseUrl
                },
                optionalClaims = new BodyModel.OptionalClaimModel
                {
                    accessToken = Array.Empty<AccessTokenClaim>(),
                    idToken = Array.Empty<AccessTokenClaim>()
                },
                requiredResourceAccess = requiredResourceAccessModels.ToArray(),
                identifierUris = new[] { customerUrl.ApiUrl }
            };

            string json = JsonConvert.SerializeObject(body, Formatting.Indented);

            createAppRegistrationRequest.Content = new StringContent(json, Encoding.UTF8, "application/json");

            // The raw Graph response is logged whether or not the request succeeded.
            HttpResponseMessage response = await client.SendAsync(createAppRegistrationRequest);
            LogService.LogMessage(await response.Content.ReadAsStringAsync());

            // A failed creation skips all later steps and only logs the status code.
            if (response.IsSuccessStatusCode)
            {
                LogService.LogMessage($"Basic Customers {customerUrl.Environment} omgeving {customersModel.KlantNaam} app registration created successfully!");

                //creating client secret
                string content =
                    JsonConvert.SerializeObject(new
                    {
                        passwordCredential = new
                        {
                            displayName =
                                $"ASR_Zalrivio_Customers_Legacy_{customerUrl.Environment}",
                            endDateTime =
                                DateTime.UtcNow.AddYears(2).ToString("yyyy-MM-ddTHH:mm:ssZ")
                        }
                    });

                //Add app secreet to created app registration
                string responseContent = await response.Content.ReadAsStringAsync();
                // The created registration's ObjectId addresses the application in the addPassword
                // call below, while its ClientId is used for the service principal and consent.
                UmbrellaAppRegistrationModel createdAppRegistration = JsonConvert.DeserializeObject<UmbrellaAppRegistrationModel>(responseContent);

                StringContent stringContent = new(content, Encoding.UTF8, "application/json");
                // The secret's display name includes the environment, and it expires two years
                // after the current UTC time.
                HttpResponseMessage addPasswordPostResult =
                    await client.PostAsync(
                        $"https://graph.microsoft.com/v1.0/applications/{createdAppRegistration.ObjectId}/addPassword",
                        stringContent);

                // If the secret cannot be added, the registration already exists but nothing is
                // written to the output file.
                if (addPasswordPostResult.IsSuccessStatusCode)
                {
                    responseContent = await addPasswordPostResult.Content.ReadAsStringAsync();
                    UmbrellaAppRegistrationModel clientSecretInfo =
                        JsonConvert.DeserializeObject<UmbrellaAppRegistrationModel>(responseContent);
                    LogService.LogMessage("Client secret is created");

                    // The service principal id returned here is required by the consent call on
                    // the next line and is also written to the output.
                    string servicePrincipalId = await AzureActions.CreateServicePrincipal(createdAppRegistration.ClientId.ToString(), customersModel.AccessToken);

                    // Admin consent is requested on the service principal for the same filtered
                    // permission set that was placed in requiredResourceAccess.
                    await AzureActions.GrantAdminPermission(servicePrincipalId, customersModel.AccessToken, customersModel.TenantId, createdAppRegistration.ClientId, "Microsoft Graph", requiredPermissionLibraries);

                    //Create Token Lifetime
                    if(await CheckTokenLifetimePolicyExistence(customersModel.AccessToken) == null)
                        await CreateTokenLifetimePolicy(customersModel.AccessToken);

                    // A null from the lookup, which also covers a failed lookup, triggers creation
                    // of the policy. An existing policy is reused.
                    customerInformation.TenantId = customersModel.TenantId;
                    customerInformation.ClientId = createdAppRegistration.ClientId;
                    customerInformation.ClientSecret = clientSecretInfo.ClientSecret;
                    customerInformation.GroupId = customersModel.SelectedAzureGroupId;
                    // The federation metadata URL is built only from the tenant id.
                    customerInformation.FederationUrl =
                        $"https://login.microsoftonline.com/{customersModel.TenantId}/federationmetadata/2007-06/federationmetadata.xml";
                    customerInformation.ServicePrincipalObjectId = servicePrincipalId;
                }
                else
                {
                    LogService.LogMessage($"Error creating client secret: {addPasswordPostResult.StatusCode}");
                    // Returning here skips the output block below, so the output file only gets
                    // complete entries.
                    return;
                }

                string titleLine = "/* Customers " + customerUrl.Environment + " */";
                string asteriskLine = await UserElements.AsteriskOutputAsync(titleLine);

                LogService.LogMessage($"Customers {customerUrl.Environment} omgeving {customersModel.KlantNaam} app registration created successfully!");
                StringBuilder builder = new();
                builder.AppendLine(asteriskLine);
                builder.AppendLine(titleLine);
                builder.AppendLine(asteriskLine);

                builder.AppendLine($"TenantId:            {customerInformation.TenantId}");
                builder.AppendLine($"ClientId:            {customerInformation.ClientId}");
                builder.AppendLine($"Client Secret:       {customerInformation.ClientSecret}");
                builder.AppendLine($"GroupId:             {customerInformation.GroupId}");
                builder.AppendLine($"Federation Url:      {customerInformation.FederationUrl}");
                builder.AppendLine($"ServicePrincipalId:  {customerInformation.ServicePrincipalObjectId}");
                builder.AppendLine($"WtRealm:             {customerUrl.ApiUrl}");
                builder.AppendLine();

                // The block is appended, so several environments or customers can accumulate in
                // the same file created by CreateOutputFile.
                await File.AppendAllTextAsync(customersModel.OutputFilePath, builder.ToString());
            }
            else
            {
                LogService.LogMessage($"Error creating Customers {customerUrl.Environment} omgeving {customersModel.KlantNaam} app registration: {response.StatusCode}");
            }
        }
        catch (Exception ex)
        {
            // Any exception, for example from deserializing a response or writing the file, ends
            // the deployment with only a log entry.
            LogService.LogMessage($"An error occurred: {ex.Message}");
        }
    }

    /// <summary>
    /// Returns the first matching policy as JSON text, or null when none exists, the request fails
    /// or an exception occurs. The caller treats every null the same way.
    /// </summary>
    private static async Task<string?> CheckTokenLifetimePolicyExistence(string accessToken)
    {
        try
        {
            using HttpClient httpClient = new();
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            // The Graph filter matches the exact display name used by CreateTokenLifetimePolicy,
            // and $top=1 limits the result to one policy.
            HttpResponseMessage getResponse = await httpClient.GetAsync("https://graph.microsoft.com/v1.0/policies/tokenLifetimePolicies?$filter=displayName eq '10HourTLP'&$top=1");

            if (getResponse.IsSuccessStatusCode)
            {
                var responseContent = await getResponse.Content.ReadAsStringAsync();
                JObject result = JObject.Parse(responseContent);
                // Graph returns matches in a "value" array. A missing or empty array means no
                // policy exists.
                if (result["value"] is JArray policies && policies.Count > 0)
                {
                    LogService.LogMessage($"Existing lifetime policy found: {policies[0]["id"]} ,skipping the creation step");
                    return policies[0].ToString();
                }
                else
                {
                    LogService.LogMessage($"No lifetime policy found, calling the creation step");
                    return null;
                }


            }
            else
            {
                LogService.LogMessage($"Error checking token lifetime policy existence: {getResponse.StatusCode} \r\n Keep going, cause this isn't critical...");
                return null;
            }
        }
        catch (Exception ex)
        {
            LogService.LogMessage($"Error checking token lifetime policy existence: {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Posts a policy named 10HourTLP that sets access token lifetime to ten hours, without making
    /// it the organization default. It returns the new policy id, or null on failure.
    /// </summary>
    private static async Task<string?> CreateTokenLifetimePolicy(string accessToken)
    {
        try
        {
            using HttpClient httpClient = new();
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

            // Graph takes the definition as an array of JSON strings, so the policy JSON is
            // embedded as escaped text rather than as a nested object.
            var tokenLifetimePolicy = new
            {
                definition = new string[]
                {
                    $"{{\"TokenLifetimePolicy\":{{\"Version\":1,\"AccessTokenLifetime\":\"10:00:00\"}}}}"
                },
                displayName = "10HourTLP",
                isOrganizationDefault = false
            };

            HttpRequestMessage createPolicyRequest = new(HttpMethod.Post, "https://graph.microsoft.com/v1.0/policies/tokenLifetimePolicies")
            {
                Content = new StringContent(JsonConvert.SerializeObject(tokenLifetimePolicy), Encoding.UTF8, "application/json")
            };

            HttpResponseMessage response = await httpClient.SendAsync(createPolicyRequest);
            string responseContent = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                // Parse JSON response
                JsonDocument jsonResponse = JsonDocument.Parse(responseContent);
                JsonElement rootElement = jsonResponse.RootElement;
                // The id from the created policy is returned, but DeployCustomersApp does not use
                // the return value.
                string id = rootElement.GetProperty("id").GetString();

                LogService.LogMessage("Token lifetime policy created successfully!, with id " + id);
                return id;
            }
            else
            {
                LogService.LogMessage($"Error creating token lifetime policy: {response.StatusCode}");
                return null;
            }
        }
        catch (Exception ex)
        {
            LogService.LogMessage($"Error creating token lifetime policy: {ex.Message}");
            return null;
        }
    }
}
