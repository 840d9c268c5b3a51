/*
 * Maps a JSON reply envelope holding a success flag, an untyped code and message, and a nested
 * Data payload that carries the result.
 */
using System;
using Newtonsoft.Json;

namespace Sunshine.Classes
{
    public class Response
    {

        [JsonProperty("isSuccess")]                            public bool IsSuccess { get; set; }
        /// <summary>
        /// Typed as Object, so a JSON number or string both deserialize here.
        /// </summary>
        [JsonProperty("code")]                                 public Object Code { get; set; }
        [JsonProperty("message")]                              public Object Message { get; set; }
        [JsonProperty("data")]                                 public Data Data { get; set; }
    }
}
