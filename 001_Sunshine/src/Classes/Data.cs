/*
 * Holds the boolean "result" field of a JSON payload, mapped through Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Sunshine.Classes
{
    public class Data
    {

        [JsonProperty("result")]              public bool Result { get; set; }
    }
}
