/*
 * Maps the service's "status" strings "ok" and "error" onto enum values through
 * StringEnumConverter and EnumMember names.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Newtonsoft.Json.Converters;

namespace Clients.SailPlay.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ResponceStatus
    {
        [EnumMember(Value = "ok")]
        Ok,
        [EnumMember(Value = "error")]
        Error,
    }
}
