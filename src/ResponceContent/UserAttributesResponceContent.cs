/*
 * Response body for user attributes, carrying an array of AttributeValue entries read from the
 * attributes field.
 */
using Clients.SailPlay.Base;
using Clients.SailPlay.Models;
using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    public class UserAttributesResponceContent : BaseSailPlayResponceContent
    {
        [JsonProperty("attributes")]
        public AttributeValue[] Attributes { get; set; }
    }
}
