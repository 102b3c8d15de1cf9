/*
 * Describes a user as the service returns one. UserData derives from BaseSailPlayResponceContent,
 * so it can serve directly as the Data of a response. Point totals sit in the nested UserPoints,
 * and past actions sit in the UserHistoryItem array. The birth date and action dates stay unparsed
 * strings, and Sex is an integer code passed through as received.
 */
using Clients.SailPlay.Base;
using Newtonsoft.Json;

namespace Clients.SailPlay.Models
{
    public class UserData : BaseSailPlayResponceContent
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("origin_user_id")]
        public string OriginUserId { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("middle_name")]
        public string MiddleName { get; set; }

        [JsonProperty("birth_date")]
        public string BirthDate { get; set; }

        [JsonProperty("sex")]
        public int Sex { get; set; }

        [JsonProperty("points")]
        public UserPoints Points { get; set; }

        [JsonProperty("history")]
        public UserHistoryItem[] History { get; set; }
    }

    /// <summary>
    /// Holds the point counters reported by the service, copied as received with no arithmetic done
    /// on them here.
    /// </summary>
    public class UserPoints
    {
        [JsonProperty("confirmed")]
        public int Confirmed { get; set; }

        [JsonProperty("unconfirmed")]
        public int Unconfirmed { get; set; }

        [JsonProperty("spent")]
        public int Spent { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }
    }

    /// <summary>
    /// One history entry, with the order number, price and point change of a single action.
    /// </summary>
    public class UserHistoryItem
    {
        [JsonProperty("action")]
        public string Action { get; set; }

        [JsonProperty("action_date")]
        public string ActionDate { get; set; }

        [JsonProperty("order_num")]
        public string OrderNum { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        [JsonProperty("points_delta")]
        public int PointsDelta { get; set; }
    }
}
