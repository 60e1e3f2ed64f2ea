// Stand-in for SimpleJSON's JSONNode (served by no registry): it hands the parsing on to
// System.Text.Json, and ToString gives the parsed JSON back.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;

        JSONNode(JsonNode node)
        {
            this.node = node;
        }

        /// <summary>
        /// Bad JSON throws, as the parser does.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }

        public override string ToString()
        {
            return node?.ToJsonString() ?? "null";
        }
    }
}
