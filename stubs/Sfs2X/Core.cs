// Stand-in for the SmartFox client API (Sfs2X): events (names, parameters, listener delegate).
using System.Collections;
using System.Collections.Generic;

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public BaseEvent(string type, IDictionary args)
        {
            Type = type;
            Params = args ?? new Dictionary<string, object>();
        }

        public string Type { get; }

        // String keys, object values; a missing key reads as null.
        public IDictionary Params { get; }

        public override string ToString() => "[Event: " + Type + "]";
    }

    public class SFSEvent : BaseEvent
    {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string ROOM_ADD = "roomAdd";
        public const string ROOM_REMOVE = "roomRemove";
        public const string ROOM_JOIN = "roomJoin";
        public const string ROOM_JOIN_ERROR = "roomJoinError";
        public const string ROOM_CREATION_ERROR = "roomCreationError";

        public SFSEvent(string type, IDictionary args) : base(type, args) { }
    }
}
