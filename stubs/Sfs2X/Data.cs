// Stand-in for the SmartFox client API (Sfs2X): the data object, one message between the client
// and the server stand-in (a JSON object, sent one per line).
using System;
using System.Text.Json.Nodes;

namespace Sfs2X.Entities.Data
{
    public sealed class SFSObject
    {
        private readonly JsonObject node;

        public SFSObject() : this(new JsonObject()) { }

        private SFSObject(JsonObject node) { this.node = node; }

        public static SFSObject FromJson(string json) =>
            new SFSObject(JsonNode.Parse(json) as JsonObject ?? throw new FormatException("not a JSON object: " + json));

        public string ToJson() => node.ToJsonString();

        public bool ContainsKey(string key) => node[key] != null;

        public void PutUtfString(string key, string value) => node[key] = value;
        public void PutInt(string key, int value) => node[key] = value;
        public void PutBool(string key, bool value) => node[key] = value;

        public string GetUtfString(string key) => node[key]?.GetValue<string>();
        public int GetInt(string key) => node[key]?.GetValue<int>() ?? 0;
        public bool GetBool(string key) => node[key]?.GetValue<bool>() ?? false;
        public SFSObject GetSFSObject(string key) => node[key] is JsonObject o ? new SFSObject(o) : null;

        public override string ToString() => ToJson();
    }
}
