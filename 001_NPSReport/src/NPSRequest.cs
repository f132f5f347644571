/*
 * Holds the JSON request payload as three nested classes: the request holds a param, which holds a
 * User. Each class's ToString serializes itself with Json.NET, so calling it on the request yields
 * the whole nested tree as one JSON string.
 */
namespace NPSReport
{
    using Newtonsoft.Json;
    using System.Reflection;
    [Obfuscation]
    public class NPSRequest
    {
        public string action;
        public string mode;
        public string session_id;
        public string version;
        /// <summary>
        /// Json.NET writes this field under the key "params" rather than its field name npsparams.
        /// </summary>
        [JsonProperty(PropertyName="params")]
        public param npsparams;

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    [Obfuscation]
    public class param
    {
        public User user;
        public string act;
        public string action;
        public string category;
        public string label;
        public int value;
        public bool addition;

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    [Obfuscation]
    public class User
    {
        public int rating;
        public string feedback;
        public bool check;
        public string email;
        public string answer;
        public string emotion;
        public int step;

        public override string ToString()
        {
            // Formatting.None writes the JSON on one line with no indentation.
            return JsonConvert.SerializeObject(this, Formatting.None);
        }
    }
}
