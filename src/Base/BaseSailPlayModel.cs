/*
 * Common id and name fields, read from the JSON keys "id" and "name".
 */
using Newtonsoft.Json;

namespace Clients.SailPlay.Base
{
    public class BaseSailPlayModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

    }
}
