/*
 * Generic envelope for an OData list reply: @odata.context binds to Context and the value array to
 * Value, one T per item.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zalrivio.App.Registration.Tool.Native.Models
{
    public class GraphApiResponse<T>
    {
        [JsonProperty("@odata.context")]
        public string Context { get; set; } = null!;

        [JsonProperty("value")]
        public List<T> Value { get; set; } = null!;
    }
}
