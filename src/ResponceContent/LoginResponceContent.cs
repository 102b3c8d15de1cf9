/*
 * Response body for login, carrying the token string along with the base status.
 */
using Clients.SailPlay.Base;
using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    public class LoginResponceContent : BaseSailPlayResponceContent
    {
        [JsonProperty("token")]
        public string Token { get; set; }
    }
}
