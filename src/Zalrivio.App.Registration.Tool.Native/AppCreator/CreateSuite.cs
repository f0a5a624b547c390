/*
 * Registers a Suite application in the tenant through Microsoft Graph and records its credentials.
 * DeploySuiteApp posts an application with a redirect URI, optional claims and every permission
 * tagged for "Suite". It then uses the returned object id to add a password credential, and the
 * returned client id to create a service principal and grant the delegated scopes. Finally it
 * appends a block of ids and the secret to the output file. The secret is added only after the
 * application post succeeds, and the later steps run only after the secret is added; failures and
 * exceptions end as log messages rather than thrown errors.
 */
using System.IO;
using System.Net.Http.Headers;
using System.Text;
using Zalrivio.App.Registration.Tool.Native.Helper;
using Zalrivio.App.Registration.Tool.Native.Models;
using static Zalrivio.App.Registration.Tool.Native.Models.BodyModel;
using Zalrivio.App.Registration.Tool.Native.ViewModels;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;

namespace Zalrivio.App.Registration.Tool.Native.AppCreator;

public class CreateSuite : ViewModelBase
{
    /// <summary>
    /// Reads the access token, tenant id, KlantNaam and output path from suiteModel, and the
    /// environment and tenant name from suiteUrl; callers learn the outcome only through the log
    /// and the output file.
    /// </summary>
    public static async Task DeploySuiteApp(SettingModel suiteModel, UrlModel suiteUrl)
    {
        try
        {
            // Filled only on the full success path, then read when the output block is built.
            SuiteAppRegistrationModel suiteInformation = new SuiteAppRegistrationModel();
            LogService.LogMessage("Starting to create " + suiteUrl.Environment + " Suite App registration.");

            // This client carries the bearer token for the two Graph calls made here; the
            // AzureActions helpers receive the token separately.
            using (HttpClient client = new())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer",
                    suiteModel.AccessToken);

                HttpRequestMessage requestMessage = new (HttpMethod.Post,
                    "https://graph.microsoft.com/v1.0/applications");


                // Keeps permissions whose UseApplications lists "Suite"; the query is lazy, so it
                // is evaluated again on each use below.
                IEnumerable<PermissionLibrary> permissions = PermissionLibrary.AllPermissions.Where(x => x.UseApplications.Any(application => application == "Suite"));
                // All selected names, across every resource application, joined by spaces, form
                // the delegated scope string granted later.
                string delegatedAccessString = string.Join(" ", permissions.Select(x => x.Name));
                // Grouping by ApplicationId gives one entry per resource application: two
                // permissions of one application and one of another yield two entries holding two
                // and one ResourceAccessModel.
                IEnumerable<RequiredResourceAccessModel> requiredPermissions = permissions.GroupBy(x => x.ApplicationId).Select(x => new RequiredResourceAccessModel()
                {
                    resourceAppId = x.Key.ToString(),
                    resourceAccess = x.Select(y => new ResourceAccessModel { id = y.PermissionId.ToString(), type = y.Type }).ToArray()
                });

                // Only the exact value "Productie" selects the production host; any other
                // environment gets the beta host. With tenant name acme the appended path is
                // /auth/realms/acme/broker/employees/endpoint.
                String callback = suiteUrl.Environment == "Productie" ? "https://auth.identityportal.example" : "https://auth.beta.identityportal.example";
                callback += "/auth/realms/"+suiteUrl.SuiteTenantName+"/broker/employees/endpoint";

                LogService.LogMessage(suiteUrl.Environment + " callbackUrl will be: "+callback);
                
                BodyModel body = new BodyModel
                {
                    displayName = "Zalrivio - Zalrivio Suite " + suiteUrl.Environment + " omgeving " +
                                  suiteModel.KlantNaam,
                    signInAudience = "AzureADMyOrg",
                    web = new WebModel
                    {
                        implicitGrantSettings = new ImplicitGrantSettingsModel
                        {
                            enableIdTokenIssuance = true
                        },
                        redirectUris = new[]
                        {
                            callback
                        }
                    },
                    optionalClaims = new OptionalClaimModel
                    {
                        accessToken = new[]
                        {
                            new AccessTokenClaim
                            {
                                // upn carries the include_externally_authenticated_upn property in
                                // both access and ID tokens, while email is requested without
                                // extra properties.
                                additionalProperties = new[] { "include_externally_authenticated_upn" }, name = "upn"
                            },
                            new AccessTokenClaim
                            {
                                name = "email"
                            }
                        },
                        idToken = new[]
                        {
                            new AccessTokenClaim
                            {
                                additionalProperties = new[] { "include_externally_authenticated_upn" },
                                name = "upn"
                            },
                            new AccessTokenClaim
                            {
                                name = "email"

                            }
                        }
                    },
                    requiredResourceAccess = requiredPermissions.ToArray()
                };

                string jsonString = JsonConvert.SerializeObject(body, Formatting.Indented);
                requestMessage.Content = new StringContent(jsonString, Encoding.UTF8, "application/json");


                // SendAsync buffers the response body by default, which is why it can be read here
                // for the log and again below for parsing.
                HttpResponseMessage response = await client.SendAsync(requestMessage);
                LogService.LogMessage(await response.Content.ReadAsStringAsync());


                if (response.IsSuccessStatusCode)
                {
                    LogService.LogMessage(
                        $"Basic Suite {suiteUrl.Environment} omgeving {suiteModel.KlantNaam} app registration created successfully!");


                    // Add a client secret for the application
                    string responseContent = await response.Content.ReadAsStringAsync();
                    // ObjectId addresses the application in the addPassword URL, while ClientId is
                    // what the service principal and the grant need.
                    SuiteAppRegistrationModel? createdAppRegistration =
                        JsonConvert.DeserializeObject<SuiteAppRegistrationModel>(responseContent);

                    // The credential expires two years after the current UTC time; in the format
                    // string T and Z are emitted as literal characters.
                    StringContent content = new StringContent(JsonConvert.SerializeObject(new
                    {
                        passwordCredential = new
                        {
                            displayName = "ASR_Zalrivio_Suite_" + suiteUrl.Environment,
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

                        // The addPassword response is parsed into the same model type, and only
                        // its ClientSecret is used.
                        SuiteAppRegistrationModel? clientSecretInfo =
                            JsonConvert.DeserializeObject<SuiteAppRegistrationModel>(responseContent);

                        LogService.LogMessage("Client secret is created");

                        // Create a service principal for the application
                        string servicePrincipalId =
                            await
                                AzureActions.
                                    CreateServicePrincipal(createdAppRegistration.ClientId.ToString(),
                                        suiteModel.AccessToken);



                        // Scope names are lower-cased before the grant.
                        await AzureActions.GrantDelegatedPermission(servicePrincipalId, suiteModel.AccessToken,
                            suiteModel.TenantId, createdAppRegistration.ClientId,
                            "Microsoft Graph", delegatedAccessString.ToLower());


                        suiteInformation.TenantId = suiteModel.TenantId;
                        suiteInformation.ClientId = createdAppRegistration.ClientId;
                        suiteInformation.ClientSecret = clientSecretInfo.ClientSecret;
                        suiteInformation.ServicePrincipalObjectId = servicePrincipalId;

                    }
                    else
                    {
                        LogService.LogMessage($"Error creating client secret: {clientSecretResponse.StatusCode}");
                        // Returning here skips the output file, although the application already
                        // exists in the tenant.
                        return;
                    }

                    // The title line is written between two copies of the line that
                    // UserElements.AsteriskOutputAsync builds from it.
                    string titleLine = "/* Suite " + suiteUrl.Environment + " */";
                    string asteriskOutput = await UserElements.AsteriskOutputAsync(titleLine);

                    LogService.LogMessage(
                        $"Suite {suiteUrl.Environment} omgeving {suiteModel.KlantNaam} app registration created successfully!");
                    var appendString = new StringBuilder();
                    appendString.AppendLine(asteriskOutput);
                    appendString.AppendLine(titleLine);
                    appendString.AppendLine(asteriskOutput);
                    appendString.AppendLine($"TenantId:            {suiteInformation.TenantId}");
                    appendString.AppendLine($"ClientId:            {suiteInformation.ClientId}");
                    appendString.AppendLine($"Client Secret:       {suiteInformation.ClientSecret}");
                    appendString.AppendLine($"ServicePrincipalId:  {suiteInformation.ServicePrincipalObjectId}");
                    appendString.AppendLine($"TenantName:          {suiteUrl.SuiteTenantName}");
                    appendString.AppendLine();

                    // Appends rather than overwrites, so every successful run adds another block
                    // to the same file.
                    await File.AppendAllTextAsync(suiteModel.OutputFilePath, appendString.ToString());
                }
                else
                {
                    // Only the status code is logged here, because the response body was already
                    // logged above.
                    LogService.LogMessage(
                        $"Error creating Suite {suiteUrl.Environment} omgeving {suiteModel.KlantNaam} app registration: {response.StatusCode}");
                }
            }
        }
        catch (Exception exception)
        {
            // Any exception, such as a network or deserialisation failure, ends here as a log
            // entry; nothing is rethrown, and objects already created in the tenant are left as
            // they are.
            LogService.LogMessage("An error occurred: " + exception.Message);
        }
    }
}
