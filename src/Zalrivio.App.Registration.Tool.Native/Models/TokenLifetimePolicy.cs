/*
 * Maps a token lifetime policy read from JSON: id and displayName at the top level, and a
 * definition object holding Version and AccessTokenLifetime.
 */
using Newtonsoft.Json;

namespace Zalrivio.App.Registration.Tool.Native.Models
{
    public class TokenLifetimePolicy
    {
        [JsonProperty("id")]
        public string? Id { get; set; }

        [JsonProperty("displayName")]
        public string? DisplayName { get; set; }

        [JsonProperty("definition")]
        public TokenLifetimePolicyDefinition? Definition { get; set; } = null!;
    }

    public class TokenLifetimePolicyDefinition
    {
        /// <summary>
        /// The nested key is capitalised exactly as written here, unlike the camelCase top-level
        /// keys.
        /// </summary>
        [JsonProperty("TokenLifetimePolicy")]
        public TokenLifetimePolicyAttributes TokenLifetimePolicy { get; set; } = null!;
    }

    public class TokenLifetimePolicyAttributes
    {
        [JsonProperty("Version")]
        public int Version { get; set; }

        /// <summary>
        /// Kept as text; nothing here parses the lifetime value.
        /// </summary>
        [JsonProperty("AccessTokenLifetime")]
        public string AccessTokenLifetime { get; set; } = null!;
    }
}
