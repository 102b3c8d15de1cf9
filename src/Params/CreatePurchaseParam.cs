/*
 * Keys for the requestParams dictionary of IPurchaseClient.CreatePurchase. Each carries its
 * snake_case field name in EnumMember; for example, DiscountPointsWriteoff is
 * "discount_points_writeoff".
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Clients.SailPlay.Params
{
    [System.Text.Json.Serialization.JsonConverter(typeof(StringEnumConverter))]
    public enum CreatePurchaseParam
    {
        [EnumMember(Value = "order_num")]
        OrderNum,

        /// <summary>
        /// cart, promocodes and attrs use the same names as in CalcParam.
        /// </summary>
        [EnumMember(Value = "cart")]
        Cart,

        [EnumMember(Value = "cart_id")]
        CartId,

        [EnumMember(Value = "promocodes")]
        Promocodes,

        [EnumMember(Value = "discount_points_writeoff")]
        DiscountPointsWriteoff,

        [EnumMember(Value = "force_complete")]
        ForceComplete,

        [EnumMember(Value = "attrs")]
        Attrs,
    }
}
