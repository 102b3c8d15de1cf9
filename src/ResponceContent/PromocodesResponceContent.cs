/*
 * Response body shared by all three promocode lookups, carrying the matching Promocode entries as
 * an array.
 */
using Clients.SailPlay.Base;
using Clients.SailPlay.Models;
using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    public class PromocodesResponceContent : BaseSailPlayResponceContent
    {
        [JsonProperty("promocodes")]
        public Promocode[] Promocodes { get; set; }
    }
}
