/*
 * Response body for user tags, with each tag read as a base model object from the tags array.
 */
using Clients.SailPlay.Base;
using Newtonsoft.Json;

namespace Clients.SailPlay.ResponceContent
{
    public class UserTagsResponceContent : BaseSailPlayResponceContent
    {
        [JsonProperty("tags")]
        public BaseSailPlayModel[] Tags { get; set; }
    }
}
