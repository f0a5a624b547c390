/*
 * Describes the JSON body of an application request: the top-level object carries display name,
 * identifier URIs, sign-in audience, web settings, optional claims and required resource access,
 * each group as a nested type. Lowercase property names match the JSON keys when a serializer
 * writes names as declared, and AccessTokenClaim serves both the accessToken and idToken claim
 * lists.
 */
namespace Zalrivio.App.Registration.Tool.Native.Models
{
    public class BodyModel
    {
        public string displayName { get; set; }
        /// <summary>
        /// Starts as an empty array, so a body built without URIs serializes as [] instead of null.
        /// </summary>
        public string[] identifierUris { get; set; } = new string[0];
        public string signInAudience { get; set; }

        public WebModel web { get; set; }

        public class ImplicitGrantSettingsModel
        {
            public bool enableIdTokenIssuance { get; set; }
            public bool enableAccessTokenIssuance { get; set; }
        }

        public class WebModel
        {
            public ImplicitGrantSettingsModel implicitGrantSettings { get; set; }
            public string[] redirectUris { get; set; }
            public string homePageUrl { get; set; }
        }

        public OptionalClaimModel optionalClaims { get; set; }

        public class OptionalClaimModel
        {
            public AccessTokenClaim[] accessToken { get; set; }
            public AccessTokenClaim[] idToken { get; set; }
        }

        public class ResourceAccessModel
        {
            public string id { get; set; }
            public string type { get; set; }
        }

        public class RequiredResourceAccessModel
        {
            public string resourceAppId { get; set; }
            public ResourceAccessModel[] resourceAccess { get; set; }
        }

        public RequiredResourceAccessModel[] requiredResourceAccess { get; set; }
    }

    public class AccessTokenClaim
    {
        public string name { get; set; }
        public string[] additionalProperties { get; set; } = new string[0];
    }
}
