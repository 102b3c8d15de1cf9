/*
 * Response body for a created purchase, which holds the Purchase record that the service returned.
 */
using Clients.SailPlay.Base;
using Clients.SailPlay.Models;
using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    public class PurchaseResponceContent : BaseSailPlayResponceContent
    {
        [JsonProperty("purchase")]
        public Purchase Purchase { get; set; }
    }
}
