/*
 * Parses a server response into a JsonResult, returning null for empty input, malformed JSON, or
 * JSON that is not a non-empty object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TALDETOR.Utils
{
    public class JsonHelper
    {
        public static JsonResult DeserializeResult(string jsonStr)
        {
            try
            {
                if (string.IsNullOrEmpty(jsonStr))
                    return null;
                //将json数据转化为json字段键值对  
                JObject jsonDate = JsonConvert.DeserializeObject(jsonStr) as JObject;
                //如果数据可用，则解析json  
                if (jsonDate != null && jsonDate.HasValues)
                {
                    JsonResult result = new JsonResult();
                    // Success is lowercased so "True" and "true" both compare equal to "true";
                    // missing keys become empty strings, and Content stays a raw token or null.
                    result.Success = (jsonDate["success"] + "").ToLower();
                    result.Message = jsonDate["msg"] + "";
                    result.Token = jsonDate["token"] + "";
                    result.Content = jsonDate["content"];
                    return result;
                }
                else
                    return null;
            }
            catch 
            {
                return null;
            }
        }
    }
}
