/*
 * Response body for action balances, carrying an array of ActionBalance entries read from the
 * actions field.
 */
using Clients.SailPlay.Base;
using Clients.SailPlay.Models;
using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    public class ActionsBalanceResponceContent : BaseSailPlayResponceContent
    {
        [JsonProperty("actions")]
        public ActionBalance[] Actions { get; set; }
    }
}
