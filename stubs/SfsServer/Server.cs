// Stand-in for the game server: a small loopback TCP server for the client stand-in (stubs/Sfs2X).
// Wire format: one JSON object per line (UTF-8), its kind in "t". Client to server: login
// {zone, user, password}, createRoom {name, groupId, isGame, maxUsers, autoJoin, leaveRoomId}.
// Server to client: login {zone, user{id, name}}, loginError / roomCreationError {code, message},
// roomAdd / roomRemove / roomJoin {room{id, name, groupId, isGame, maxUsers}}, and done {} after
// the whole answer to each request, so that the client knows when nothing more is coming.
// One zone; user and room names are compared ignoring case. A room is removed when its last user
// leaves it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace SfsServer
{
    public sealed class Server : IDisposable
    {
        public const int DefaultPort = 9933;
        public const string Zone = "tienlen";

        // Error codes sent with loginError and roomCreationError.
        public const short ErrorUnknownZone = 1, ErrorEmptyName = 2, ErrorNameTaken = 3, ErrorRoomNameTaken = 12;

        private readonly object gate = new object();
        private readonly List<Session> sessions = new List<Session>();
        private readonly List<RoomInfo> rooms = new List<RoomInfo>();
        private readonly int requestedPort;
        private TcpListener listener;
        private int nextUserId = 1, nextRoomId = 1;

        public Server(int port = DefaultPort) { requestedPort = port; }

        // The port listened on: the one asked for, or after Start the one picked for port 0.
        public int Port { get; private set; }

        // Where log lines go (the console unless changed before Start).
        public Action<string> Log { get; set; } = Console.WriteLine;

        public void Start()
        {
            lock (gate)
            {
                if (listener != null) throw new InvalidOperationException("already started");
                var l = new TcpListener(IPAddress.Loopback, requestedPort);
                l.Start();
                listener = l;
                Port = ((IPEndPoint)l.LocalEndpoint).Port;
                new Thread(() => AcceptLoop(l)) { IsBackground = true, Name = "SfsServer accept" }.Start();
            }
            Log("SfsServer listening on 127.0.0.1:" + Port);
        }

        public void Stop()
        {
            Session[] open;
            lock (gate)
            {
                if (listener == null) return;
                listener.Stop();
                listener = null;
                open = sessions.ToArray();
            }
            foreach (var s in open) s.Tcp.Dispose();
            Log("SfsServer stopped");
        }

        public void Dispose() => Stop();

        private void AcceptLoop(TcpListener l)
        {
            while (true)
            {
                TcpClient tcp;
                try { tcp = l.AcceptTcpClient(); }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException) { return; }
                var s = new Session(tcp);
                lock (gate)
                {
                    if (listener != l) { tcp.Dispose(); return; }
                    sessions.Add(s);
                }
                new Thread(() => Serve(s)) { IsBackground = true, Name = "SfsServer " + s.Endpoint }.Start();
            }
        }

        private void Serve(Session s)
        {
            try
            {
                using var reader = new StreamReader(s.Tcp.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JsonObject msg;
                    try { msg = JsonNode.Parse(line) as JsonObject; }
                    catch (Exception) { msg = null; }
                    if (msg == null) { Log("bad message from " + s.Endpoint + ": " + line); continue; }
                    lock (gate)
                    {
                        switch ((string)msg["t"])
                        {
                            case "login": Login(s, msg); break;
                            case "createRoom": CreateRoom(s, msg); break;
                            default: Log("unknown message from " + s.Endpoint + ": " + line); break;
                        }
                        s.Send(new JsonObject { ["t"] = "done" });
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is SocketException || ex is InvalidOperationException || ex is FormatException) { }
            s.Tcp.Dispose();
            lock (gate) Drop(s);
        }

        private void Login(Session s, JsonObject msg)
        {
            string zone = Text(msg, "zone"), name = Text(msg, "user").Trim();
            short code = 0;
            string error = null;
            if (zone != Zone) { code = ErrorUnknownZone; error = "Zone '" + zone + "' does not exist"; }
            else if (name.Length == 0) { code = ErrorEmptyName; error = "User name is empty"; }
            else if (sessions.Any(o => Same(o.Name, name))) { code = ErrorNameTaken; error = "User name '" + name + "' is already logged in"; }
            if (error != null)
            {
                Log("login refused (" + s.Endpoint + "): " + error);
                s.Send(new JsonObject { ["t"] = "loginError", ["code"] = code, ["message"] = error });
                return;
            }
            s.Name = name;
            s.UserId = nextUserId++;
            Log("login: " + name + " (user " + s.UserId + ") from " + s.Endpoint);
            s.Send(new JsonObject { ["t"] = "login", ["zone"] = Zone, ["user"] = new JsonObject { ["id"] = s.UserId, ["name"] = name } });
        }

        /// <summary>
        /// The session is not checked for a login here, so a client that has not logged in can
        /// still create a room; the SmartFox server refuses requests from a client that has not
        /// logged in.
        /// </summary>
        private void CreateRoom(Session s, JsonObject msg)
        {
            string name = Text(msg, "name").Trim();
            int maxUsers = msg["maxUsers"] != null ? (int)msg["maxUsers"] : 10;
            short code = 0;
            string error = null;
            if (rooms.Any(r => Same(r.Name, name))) { code = ErrorRoomNameTaken; error = "A room named '" + name + "' already exists"; }
            if (error != null)
            {
                Log("room creation refused (" + (s.Name ?? s.Endpoint) + "): " + error);
                s.Send(new JsonObject { ["t"] = "roomCreationError", ["code"] = code, ["message"] = error });
                return;
            }
            var room = new RoomInfo
            {
                Id = nextRoomId++, Name = name, GroupId = Text(msg, "groupId"), MaxUsers = maxUsers,
                IsGame = msg["isGame"] != null && (bool)msg["isGame"],
            };
            if (room.GroupId.Length == 0) room.GroupId = "default";
            rooms.Add(room);
            Log("room created: '" + name + "' (room " + room.Id + ", group " + room.GroupId + ") by " + s.Name);
            Broadcast("roomAdd", room);
            if (msg["autoJoin"] == null || !(bool)msg["autoJoin"]) return;
            // MaxUsers is stored and sent back but never checked before a join here, whereas
            // SmartFox refuses to let a user join a room that is full.
            room.Users.Add(s);
            Log(s.Name + " joined room '" + name + "'");
            s.Send(new JsonObject { ["t"] = "roomJoin", ["room"] = room.ToJson() });
            int leave = msg["leaveRoomId"] != null ? (int)msg["leaveRoomId"] : -1;
            RoomInfo old = rooms.FirstOrDefault(r => r.Id == leave && r.Users.Contains(s));
            if (old != null) Leave(s, old);
        }

        // Called under the lock when a connection ends: the user is dropped and its name is free again.
        private void Drop(Session s)
        {
            if (!sessions.Remove(s)) return;
            if (s.Name == null) return;
            Log("user left: " + s.Name + " (user " + s.UserId + ")");
            foreach (var room in rooms.Where(r => r.Users.Contains(s)).ToList()) Leave(s, room);
        }

        private void Leave(Session s, RoomInfo room)
        {
            room.Users.Remove(s);
            Log(s.Name + " left room '" + room.Name + "'");
            // A room is removed as soon as it is empty, whatever its kind; in SmartFox this is set
            // per room by its remove mode, which can also keep an empty room.
            if (room.Users.Count == 0) Remove(room);
        }

        private void Remove(RoomInfo room)
        {
            rooms.Remove(room);
            Log("room removed: '" + room.Name + "' (room " + room.Id + ")");
            Broadcast("roomRemove", room);
        }

        /// <summary>
        /// Every logged-in session gets roomAdd and roomRemove here, whatever the room's group; the
        /// SmartFox server sends them only to users subscribed to that group.
        /// </summary>
        private void Broadcast(string type, RoomInfo room)
        {
            foreach (var s in sessions.Where(o => o.Name != null))
                s.Send(new JsonObject { ["t"] = type, ["room"] = room.ToJson() });
        }

        private static string Text(JsonObject msg, string key) => msg[key] != null ? (string)msg[key] : string.Empty;

        private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        private sealed class Session
        {
            private readonly StreamWriter writer;

            public Session(TcpClient tcp)
            {
                Tcp = tcp;
                Endpoint = tcp.Client.RemoteEndPoint?.ToString() ?? "?";
                var stream = tcp.GetStream();
                stream.WriteTimeout = 5000;
                writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n" };
            }

            public TcpClient Tcp { get; }
            public string Endpoint { get; }
            public string Name { get; set; }  // null until logged in
            public int UserId { get; set; }

            public void Send(JsonObject msg)
            {
                try { writer.WriteLine(msg.ToJsonString()); writer.Flush(); }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException) { Tcp.Dispose(); }
            }
        }

        private sealed class RoomInfo
        {
            public int Id;
            public string Name, GroupId;
            public bool IsGame;
            public int MaxUsers;
            public readonly List<Session> Users = new List<Session>();

            public JsonObject ToJson() => new JsonObject
            {
                ["id"] = Id, ["name"] = Name, ["groupId"] = GroupId, ["isGame"] = IsGame, ["maxUsers"] = MaxUsers,
            };
        }
    }
}
