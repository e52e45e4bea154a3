// Stand-in for the SimpleJSON library: JSONNode, JSONObject and JSON.Parse, handing on to System.Text.Json.Nodes.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode : IEnumerable<KeyValuePair<string, JSONNode>>
    {
        internal JsonNode node;

        public JSONNode this[string key]
        {
            get => new JSONNode { node = node[key] };
            set => node[key] = value?.node;
        }

        public static implicit operator JSONNode(int value) => new JSONNode { node = JsonValue.Create(value) };
        public static implicit operator int(JSONNode value) => value.node.GetValue<int>();
        public override string ToString() => node.ToJsonString();

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            foreach (var pair in node.AsObject())
                yield return new KeyValuePair<string, JSONNode>(pair.Key, new JSONNode { node = pair.Value });
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class JSONObject : JSONNode
    {
        public JSONObject() { node = new JsonObject(); }
    }

    public static class JSON
    {
        public static JSONNode Parse(string json) => new JSONNode { node = JsonNode.Parse(json) };
    }
}
