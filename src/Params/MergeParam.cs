/*
 * Key types for UserClient.MergeUsers. FromUserParam names the user merged from and ToUserParam
 * the user merged into, each by phone or by oid. Their wire names carry from_ and to_ prefixes,
 * such as from_phone and to_oid.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Clients.SailPlay.Params
{
    [System.Text.Json.Serialization.JsonConverter(typeof(StringEnumConverter))]
    public enum FromUserParam
    {
        [EnumMember(Value = "from_phone")]
        FromPhone,

        [EnumMember(Value = "from_oid")]
        FromOid,
    }
    [System.Text.Json.Serialization.JsonConverter(typeof(StringEnumConverter))]
    public enum ToUserParam
    {
        [EnumMember(Value = "to_phone")]
        ToPhone,

        [EnumMember(Value = "to_oid")]
        ToOid,
    }
}
