/*
 * Holds a single attribute value, read as text from the JSON value field, alongside the inherited
 * base model members.
 */
using Clients.SailPlay.Base;
using Newtonsoft.Json;

namespace Clients.SailPlay.Models
{
    public class AttributeValue : BaseSailPlayModel
    {
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
