/*
 * Response body for a sent SMS code, where Code holds the code string that the service returned.
 */
using Clients.SailPlay.Base;
using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    public class SmsCodeResponceContent : BaseSailPlayResponceContent
    {
        [JsonProperty("code")]
        public string Code { get; set; }
    }
}
