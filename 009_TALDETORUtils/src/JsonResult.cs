/*
 * Plain holder for one parsed server reply: Success is the lowercased text of the success flag,
 * which callers compare with "true", and Content is the raw JSON token of the payload.
 */
using Newtonsoft.Json.Linq;

namespace TALDETOR.Utils
{
    public class JsonResult
    {
        private string success;

        public string Success
        {
            get { return success; }
            set { success = value; }
        }
        private string message;

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        private JToken content;

        public JToken Content
        {
            get { return content; }
            set { content = value; }
        }

        private string token;
        public string Token
        {
            get { return token; }
            set { token = value; }
        }
    }
}
