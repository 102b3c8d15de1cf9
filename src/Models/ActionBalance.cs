/*
 * Holds the balance of a single action, read from the JSON balance field, alongside the members it
 * inherits from BaseSailPlayModel.
 */
using Clients.SailPlay.Base;
using Newtonsoft.Json;

namespace Clients.SailPlay.Models
{
    public class ActionBalance : BaseSailPlayModel
    {
        [JsonProperty("balance")]
        public decimal Balance { get; set; }
    }
}
