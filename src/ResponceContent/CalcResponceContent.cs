/*
 * Response body for a cart calculation. Its Cart holds the id that a purchase is then created
 * against.
 */
using Clients.SailPlay.Base;
using Clients.SailPlay.Models;
using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    public class CalcResponceContent : BaseSailPlayResponceContent
    {
        [JsonProperty("cart")]
        public Cart Cart { get; set; }
    }
}
