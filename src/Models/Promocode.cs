/*
 * Describes a promocode as returned by the promocode lookups. Group and IssuedTo are read as base
 * model objects, and DateOfUse stays an unparsed string.
 */
using Clients.SailPlay.Base;
using Newtonsoft.Json;

namespace Clients.SailPlay.Models
{
    public class Promocode
    {
        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("group")]
        public BaseSailPlayModel Group { get; set; }

        [JsonProperty("issued_to")]
        public BaseSailPlayModel IssuedTo { get; set; }

        [JsonProperty("date_of_use")]
        public string DateOfUse { get; set; }

        [JsonProperty("order_num")]
        public string OrderNum { get; set; }
    }
}
