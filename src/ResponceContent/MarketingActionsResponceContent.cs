/*
 * Response body listing marketing actions, each read as a base model from the marketing_actions
 * array.
 */
using Clients.SailPlay.Base;
using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    public class MarketingActionsResponceContent : BaseSailPlayResponceContent
    {
        [JsonProperty("marketing_actions")]
        public BaseSailPlayModel[] MarketingActions { get; set; }
    }
}
