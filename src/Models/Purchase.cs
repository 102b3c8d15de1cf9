/*
 * Describes a purchase as returned inside PurchaseResponceContent. PointsDelta is the point change
 * the purchase caused, and PurchaseDate stays an unparsed string.
 */
using Newtonsoft.Json;

namespace Clients.SailPlay.Models
{
    public class Purchase
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("order_num")]
        public string OrderNum { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        [JsonProperty("points_delta")]
        public int PointsDelta { get; set; }

        [JsonProperty("is_completed")]
        public bool IsCompleted { get; set; }

        [JsonProperty("purchase_date")]
        public string PurchaseDate { get; set; }
    }
}
