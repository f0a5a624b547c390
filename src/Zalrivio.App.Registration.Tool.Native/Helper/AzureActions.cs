/*
 * Registers an application's service principal in Microsoft Graph, grants it delegated or
 * application permissions on another API's service principal, and falls back to the browser
 * admin-consent page when a grant fails. AcquireAccessToken gets the Graph bearer token that every
 * other Graph method takes. CreateServicePrincipal turns an appId into a service principal id,
 * which the grant methods need as their servicePrincipalId. Each grant method first resolves the
 * target API's service principal by display name, then posts either one tenant-wide
 * oauth2PermissionGrant or one appRoleAssignment per role. RetrieveGroups pages through all tenant
 * groups. No state is shared: each call builds its own HttpClient.
 */
using Zalrivio.App.Registration.Tool.Native.Models;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace Zalrivio.App.Registration.Tool.Native.Helper
{
    public class AzureActions
    {
        /// <summary>
        /// Posts a body such as {"appId": "..."} to /servicePrincipals and returns the new object's
        /// Id as a string on a 2xx response, or null otherwise; network errors are not caught and
        /// reach the caller.
        /// </summary>
        public static async Task<String> CreateServicePrincipal(String appId, String accessToken)
        { 
            using var httpClient = new HttpClient();

            try
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                var requestUrl = "https://graph.microsoft.com/v1.0/servicePrincipals";
                var requestBody = new { appId = appId };
                var jsonBody = JsonConvert.SerializeObject(requestBody, Formatting.Indented);
                var request = new HttpRequestMessage(HttpMethod.Post, requestUrl) { Content = new StringContent(jsonBody, Encoding.UTF8, "application/json") };
                var response = await httpClient.SendAsync(request);

                // The body is read and logged before the status check, so Graph's error details
                // end up in the log on failure too.
                var content = await response.Content.ReadAsStringAsync();
                LogService.LogMessage(content);
                if (response.IsSuccessStatusCode)
                {
                    LogService.LogMessage("Successfully created a service principal");
                    // The content is read a second time here and mapped onto
                    // ServicePrincipalModel; only its Id is returned.
                    var createdServicePrincipal = JsonConvert.DeserializeObject<ServicePrincipalModel>(await response.Content.ReadAsStringAsync());
                    return createdServicePrincipal.Id.ToString();
                }
                else
                {
                    LogService.LogMessage($"Error creating service principal: {response.StatusCode}");
                    return null;
                }
            }
            finally
            {
                httpClient?.Dispose();
            }
        }

        /// <summary>
        /// Resolves the resource service principal, confirms the signed-in user through /me, then
        /// posts one grant carrying the whole delegatedAccessString as its scope. A failed lookup
        /// just returns after logging; only a rejected grant POST leads to PromptManualConsent.
        /// </summary>
        public static async Task GrantDelegatedPermissionSharePoint(string servicePrincipalId, string accessToken, Guid tenantId, Guid clientId, String microsoftDisplayName, String delegatedAccessString)
        {
            using var httpClient = new HttpClient();

            try
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                // $select=id keeps the response to the id field. The display name is quoted and
                // encoded by EscapeFilterValue so it can sit inside the OData string literal.
                var microsoftSpResponse = await httpClient.GetAsync($"https://graph.microsoft.com/v1.0/servicePrincipals?$filter=displayName eq '{EscapeFilterValue(microsoftDisplayName)}'&$select=id");

                if (!microsoftSpResponse.IsSuccessStatusCode)
                {
                    LogService.LogMessage($"Failed to get {microsoftDisplayName} service principal ID");
                    return;
                }

                dynamic microsoftSp = JsonConvert.DeserializeObject(await microsoftSpResponse.Content.ReadAsStringAsync());
                // A successful response with an empty value array means no service principal has
                // that display name; when several match, the first is used.
                if (microsoftSp.value.Count == 0)
                {
                    LogService.LogMessage($"Failed to get {microsoftDisplayName} service principal ID");
                    return;
                }
                var resourceId = (string)microsoftSp.value[0].id;

                // /me only answers for a token issued to a signed-in user; if it fails, the method
                // returns without attempting the grant. The id it yields is only logged.
                var currentUserResponse = await httpClient.GetAsync("https://graph.microsoft.com/v1.0/me");

                if (!currentUserResponse.IsSuccessStatusCode)
                {
                    LogService.LogMessage("Failed to get current user ID");
                    return;
                }

                dynamic currentUser = JsonConvert.DeserializeObject(await currentUserResponse.Content.ReadAsStringAsync());
                var adminUserId = (string)currentUser.id;
                LogService.LogMessage("Admin User Id found: " + adminUserId);

                var grantRequestUrl = "https://graph.microsoft.com/v1.0/oauth2PermissionGrants";
                // consentType AllPrincipals grants consent for every user in the tenant, so no
                // principalId is sent; Graph reads scope as space-separated permission names, for
                // example "User.Read Sites.Read.All".
                var grantRequestBody = new
                {
                    clientId = servicePrincipalId,
                    consentType = "AllPrincipals",
                    resourceId = resourceId,
                    scope = delegatedAccessString,
                };

                var jsonGrantBody = JsonConvert.SerializeObject(grantRequestBody, Formatting.Indented);
                var grantRequest = new HttpRequestMessage(HttpMethod.Post, grantRequestUrl) { Content = new StringContent(jsonGrantBody, Encoding.UTF8, "application/json") };
                var grantResponse = await httpClient.SendAsync(grantRequest);

                LogService.LogMessage(await grantResponse.Content.ReadAsStringAsync());

                if (grantResponse.IsSuccessStatusCode)
                {
                    LogService.LogMessage($"Successfully granted delegated consent: {grantResponse.StatusCode}");
                    return;
                }

                // Reached only when the grant POST returned a non-success status.
                AzureActions.PromptManualConsent(tenantId, clientId);
            }
            finally
            {
                httpClient?.Dispose();
            }
        }

        /// <summary>
        /// Takes the same parameters and runs the same lookup, /me check, grant POST and consent
        /// fallback as GrantDelegatedPermissionSharePoint.
        /// </summary>
        public static async Task GrantDelegatedPermission(string servicePrincipalId, string accessToken, Guid tenantId, Guid clientId, String microsoftDisplayName, String delegatedAccessString)
        {
            using var httpClient = new HttpClient();

            try
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                var microsoftSpResponse = await httpClient.GetAsync($"https://graph.microsoft.com/v1.0/servicePrincipals?$filter=displayName eq '{EscapeFilterValue(microsoftDisplayName)}'&$select=id");

                if (!microsoftSpResponse.IsSuccessStatusCode)
                {
                    LogService.LogMessage($"Failed to get {microsoftDisplayName} service principal ID");
                    return;
                }

                dynamic microsoftSp = JsonConvert.DeserializeObject(await microsoftSpResponse.Content.ReadAsStringAsync());
                if (microsoftSp.value.Count == 0)
                {
                    LogService.LogMessage($"Failed to get {microsoftDisplayName} service principal ID");
                    return;
                }
                var resourceId = (string)microsoftSp.value[0].id;

                var currentUserResponse = await httpClient.GetAsync("https://graph.microsoft.com/v1.0/me");

                if (!currentUserResponse.IsSuccessStatusCode)
                {
                    LogService.LogMessage("Failed to get current user ID");
                    return;
                }

                dynamic currentUser = JsonConvert.DeserializeObject(await currentUserResponse.Content.ReadAsStringAsync());
                var adminUserId = (string)currentUser.id;
                LogService.LogMessage("Admin User Id found: " + adminUserId);

                var grantRequestUrl = "https://graph.microsoft.com/v1.0/oauth2PermissionGrants";
                var grantRequestBody = new
                {
                    clientId = servicePrincipalId,
                    consentType = "AllPrincipals",
                    resourceId = resourceId,
                    scope = delegatedAccessString,
                };

                var jsonGrantBody = JsonConvert.SerializeObject(grantRequestBody, Formatting.Indented);
                var grantRequest = new HttpRequestMessage(HttpMethod.Post, grantRequestUrl) { Content = new StringContent(jsonGrantBody, Encoding.UTF8, "application/json") };
                var grantResponse = await httpClient.SendAsync(grantRequest);

                LogService.LogMessage(await grantResponse.Content.ReadAsStringAsync());

                if (grantResponse.IsSuccessStatusCode)
                {
                    LogService.LogMessage($"Successfully granted delegated consent: {grantResponse.StatusCode}");
                    return;
                }

                AzureActions.PromptManualConsent(tenantId, clientId);
            }
            finally
            {
                httpClient?.Dispose();
            }
        }

        /// <summary>
        /// Grants application permissions: for each permission of type Role, it assigns that app
        /// role on the resource service principal to the client's own service principal. Unlike the
        /// delegated methods, it does not call /me.
        /// </summary>
        public static async Task GrantAdminPermission(string servicePrincipalId, string accessToken, Guid tenantId, Guid clientId, String microsoftDisplayName, IEnumerable<PermissionLibrary> permissionLibraries)
        {
            // Collects failures across the loop so the manual-consent prompt appears at most once,
            // after every role has been tried.
            var failedConsent = false;
            using var httpClient = new HttpClient();

            try
            {
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                var microsoftSpResponse = await httpClient.GetAsync($"https://graph.microsoft.com/v1.0/servicePrincipals?$filter=displayName eq '{EscapeFilterValue(microsoftDisplayName)}'&$select=id");

                if (!microsoftSpResponse.IsSuccessStatusCode)
                {
                    LogService.LogMessage($"Failed to get {microsoftDisplayName} service principal ID");
                    return;
                }

                dynamic microsoftSp = JsonConvert.DeserializeObject(await microsoftSpResponse.Content.ReadAsStringAsync());
                if (microsoftSp.value.Count == 0)
                {
                    LogService.LogMessage($"Failed to get {microsoftDisplayName} service principal ID");
                    return;
                }
                var resourceId = (string)microsoftSp.value[0].id;

                // Only entries whose Type is exactly "Role" are kept; if there are none, the loop
                // posts nothing and no prompt is shown.
                var appPermissions = permissionLibraries.Where(x => x.Type == "Role").Select(x => new { Name = x.Name, AppRoleId = x.PermissionId }).ToArray();

                foreach (var permission in appPermissions)
                {
                    // The client's service principal is both the URL target and the principalId,
                    // so the role is assigned to the application itself, with resourceId naming
                    // the API that defines the role.
                    var requestUrl = $"https://graph.microsoft.com/v1.0/servicePrincipals/{servicePrincipalId}/appRoleAssignments";
                    var requestBody = new
                    {
                        principalId = servicePrincipalId,
                        resourceId = resourceId,
                        appRoleId = permission.AppRoleId
                    };

                    var jsonBody = JsonConvert.SerializeObject(requestBody, Formatting.Indented);
                    var request = new HttpRequestMessage(HttpMethod.Post, requestUrl) { Content = new StringContent(jsonBody, Encoding.UTF8, "application/json") };
                    var response = await httpClient.SendAsync(request);

                    LogService.LogMessage(await response.Content.ReadAsStringAsync());

                    if (response.IsSuccessStatusCode)
                    {
                        LogService.LogMessage($"Successfully granted admin consent: {response.StatusCode}");
                    }
                    else
                    {
                        // The loop does not stop on failure, so the remaining roles are still
                        // posted; for example, with three roles where the second fails, the third
                        // is still attempted and one prompt follows.
                        failedConsent = true;
                        LogService.LogMessage($"Failed to automatically grant admin consent: {response.StatusCode}");
                    }
                }

                if (failedConsent)
                    AzureActions.PromptManualConsent(tenantId, clientId);
            }
            finally
            {
                httpClient?.Dispose();
            }
        }

        public static void PromptManualConsent(Guid tenantId, Guid clientId)
        {
            if (MessageBox.Show("Het is niet gelukt automatisch consent te geven. \r\nWil je de browser openen en handmatig consent geven?", "Consent mislukt", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                var consentUrl = $"https://login.microsoftonline.com/{tenantId}/adminconsent?client_id={clientId}";
                try
                {
                    // UseShellExecute is needed for a URL to open in the default browser, because
                    // Process.Start cannot run a URL as an executable. Any failure to launch is
                    // logged and not rethrown.
                    Process.Start(new ProcessStartInfo(consentUrl) { UseShellExecute = true });
                }
                catch (Exception ex)
                {
                    LogService.LogMessage("An error occurred: " + ex.Message);
                }
            }
            else
            {
                LogService.LogMessage("Admin consent niet gegeven voor Customers Suite. \r\nAutomatisch is gefaald, gebruiker heeft geen gebruik gemaakt van webpagina interactie.");
            }
        }

        /// <summary>
        /// Collects every group by following nextLink pages until none is returned, then sorts them
        /// by display name. Any failure, including a non-2xx page, discards the pages already read
        /// and returns null.
        /// </summary>
        public static async Task<List<GroupModel>> RetrieveGroups(string accessToken)
        {
            try
            {
                LogService.LogMessage("Retrieving groups.");

                using (var httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);

                    var allGroups = new List<GroupModel>();
                    var nextLink = "https://graph.microsoft.com/v1.0/groups";

                    while (!string.IsNullOrEmpty(nextLink))
                    {
                        HttpResponseMessage response = await httpClient.GetAsync(nextLink);
                        // Throws on a non-success status so the catch below turns it into a null
                        // result.
                        response.EnsureSuccessStatusCode();
                        var groupResponse = JsonConvert.DeserializeObject<GroupResponse>(await response.Content.ReadAsStringAsync());
                        if (groupResponse?.Value != null)
                        { 
                            // Both Name and ObjectId receive the group id; DisplayName is the only
                            // readable name carried over.
                            allGroups.AddRange(groupResponse.Value.ConvertAll(g => new GroupModel
                            {
                                Name = g.Id,
                                ObjectId = g.Id,
                                DisplayName = g.DisplayName
                            }));
                        }

                        // A missing NextLink, or a null response body, sets nextLink to null and
                        // ends the loop.
                        nextLink = groupResponse?.NextLink;
                    }

                    // The comparison ignores case, so "alpha" sorts before "Beta"; a null
                    // DisplayName sorts before any non-null one.
                    allGroups.Sort((x, y) => string.Compare(x.DisplayName, y.DisplayName, StringComparison.OrdinalIgnoreCase));

                    return allGroups;
                }
            }
            catch (Exception ex)
            {
                LogService.LogMessage("Error retrieving groups: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Runs an interactive sign-in against the given tenant's authority and returns the raw
        /// access token string, or null on any failure, including a cancelled sign-in. The .default
        /// scope asks for the Graph permissions already configured for the client, and
        /// SelectAccount makes the account picker appear even if a session exists.
        /// </summary>
        public static async Task<String> AcquireAccessToken(Guid tenantId)
        {
            try
            {
                LogService.LogMessage("Trying to acquire the access token.");

                // A new client application is built on each call, so tokens are not reused between
                // calls.
                var accessToken = await PublicClientApplicationBuilder.Create("1950a258-227b-4e31-a9cf-717495945fc2").
                WithAuthority(new Uri($"https://login.microsoftonline.com/{tenantId}"))
                .WithDefaultRedirectUri()
                .Build()
                .AcquireTokenInteractive(
                new string[] { "https://graph.microsoft.com/.default" })
                .WithPrompt(Prompt.SelectAccount)
                .ExecuteAsync();

                return accessToken.AccessToken;
            }
            catch (Exception ex)
            {
                LogService.LogMessage("Error acquiring access token: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Makes a value fit inside a quoted OData filter literal placed in a URL: null becomes
        /// empty, each single quote is doubled, and the result is percent-encoded, so O'Neil
        /// becomes O''Neil and then O%27%27Neil.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return Uri.EscapeDataString((value ?? string.Empty).Replace("'", "''"));
        }
    }
}
