/*
 * Holds the calculated cart returned by the calc endpoint. Each JSON field maps by its
 * JsonProperty name. The cart's Id is what CreatePurchase later receives as CartId.
 */
using Newtonsoft.Json;

namespace Clients.SailPlay.Models
{
    public class Cart
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("total_price")]
        public decimal TotalPrice { get; set; }

        [JsonProperty("total_points")]
        public int TotalPoints { get; set; }

        [JsonProperty("total_discount_points_max")]
        public decimal TotalDiscountPointsMax { get; set; }

        [JsonProperty("positions")]
        public CartPosition[] Positions { get; set; }
    }

    /// <summary>
    /// One line of the cart. Price is the price sent in, while NewPrice and Points are the values
    /// the calculation returned.
    /// </summary>
    public class CartPosition
    {
        [JsonProperty("num")]
        public int Num { get; set; }

        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        [JsonProperty("new_price")]
        public decimal NewPrice { get; set; }

        [JsonProperty("quantity")]
        public decimal Quantity { get; set; }

        [JsonProperty("points")]
        public int Points { get; set; }
    }
}
