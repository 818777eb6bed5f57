// Stand-in for the SimpleJSON library (src/JSONBinaryTag.cs is the one piece of it kept), which
// the package registry here does not serve: only JSON.Parse, handed on to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace ConfigPritetro
{
    public class JSONNode
    {
        public JToken Token { get; }

        public JSONNode(JToken token)
        {
            Token = token;
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JToken.Parse(aJSON));
        }
    }
}
