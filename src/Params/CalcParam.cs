/*
 * Keys for the requestParams dictionary of IPurchaseClient.Calc. Each EnumMember value holds the
 * snake_case field name; for example, CardNumbers is "card_numbers".
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Clients.SailPlay.Params
{
    [System.Text.Json.Serialization.JsonConverter(typeof(StringEnumConverter))]
    public enum CalcParam
    {
        /// <summary>
        /// user_phone and origin_user_id repeat the two UserIdParam names.
        /// </summary>
        [EnumMember(Value = "user_phone")]
        UserPhone,

        [EnumMember(Value = "origin_user_id")]
        OriginUserId,

        [EnumMember(Value = "cart")]
        Cart,

        [EnumMember(Value = "promocodes")]
        Promocodes,

        [EnumMember(Value = "card_numbers")]
        CardNumbers,

        [EnumMember(Value = "verbose")]
        Verbose,

        [EnumMember(Value = "attrs")]
        Attrs,
    }
}
