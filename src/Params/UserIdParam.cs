/*
 * The two ways to identify a user, by "user_phone" or by "origin_user_id". UserPhone is the zero
 * value, and so it is the key of a default pair.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Clients.SailPlay.Params
{
    [Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
    public enum UserIdParam
    {
        [EnumMember(Value = "user_phone")]
        UserPhone,

        [EnumMember(Value = "origin_user_id")]
        OriginUserId,
    }
}
