// Stand-in for the SmartFox client API (Sfs2X): the client. It talks over TCP to the server
// stand-in (stubs/SfsServer), one JSON object per line, reading on a background thread. With
// ThreadSafeMode its events wait in a queue until ProcessEvents; without it they are dispatched
// at once on the socket's thread.
// Timing: the host's frames take no real time, so a reply could come any number of frames late.
// To keep runs repeatable, ProcessEvents first waits (up to 2 s after the last one began) for
// what is under way to be answered: a Connect attempt until its CONNECTION event, a sent request
// until the server's "done", which follows the whole answer to each request. Connect itself
// still returns at once and every event still comes through ProcessEvents, as with the real API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    public class SmartFox
    {
        private readonly object gate = new object();
        private readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
        private readonly Queue<BaseEvent> queue = new Queue<BaseEvent>();
        private readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
        private TcpClient tcp;        // set from Connect until the connection ends
        private StreamWriter writer;  // set while connected
        private int generation;       // bumped when a connection ends, so that its thread stays quiet
        private int pending;          // a connect attempt or sent requests not yet answered
        private DateTime answerBy;    // how long ProcessEvents waits for them

        public bool ThreadSafeMode { get; set; } = true;
        public Logger Logger { get; } = new Logger();
        public bool IsConnected { get { lock (gate) return writer != null; } }
        public User MySelf { get; private set; }
        public Room LastJoinedRoom { get; private set; }

        public void AddEventListener(string type, EventListenerDelegate listener)
        {
            lock (listeners)
            {
                if (!listeners.TryGetValue(type, out var list)) listeners[type] = list = new List<EventListenerDelegate>();
                list.Add(listener);
            }
        }

        public void RemoveAllEventListeners()
        {
            lock (listeners) listeners.Clear();
        }

        public void Connect(string host, int port)
        {
            TcpClient client;
            int gen;
            lock (gate)
            {
                if (tcp != null)
                {
                    Logger.Log(LogLevel.WARN, "Connect ignored: already connected or connecting");
                    return;
                }
                tcp = client = new TcpClient();
                gen = generation;
                Expect();
            }
            Logger.Log(LogLevel.INFO, "connecting to " + host + ":" + port);
            Task.Run(async () =>
            {
                try
                {
                    using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));
                    await client.ConnectAsync(host, port, timeout.Token);
                }
                catch (Exception ex)
                {
                    bool current;
                    lock (gate)
                    {
                        current = gen == generation;
                        if (current) { generation++; tcp = null; }
                    }
                    client.Dispose();
                    if (!current) return;
                    string message = ex is OperationCanceledException ? "timed out" : ex.Message;
                    Logger.Log(LogLevel.INFO, "connection to " + host + ":" + port + " failed: " + message);
                    Raise(SFSEvent.CONNECTION, "success", false, "errorMessage", message);
                    Answered();
                    return;
                }
                lock (gate)
                {
                    if (gen != generation) { client.Dispose(); return; }
                    writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { NewLine = "\n" };
                }
                Logger.Log(LogLevel.INFO, "connected to " + host + ":" + port);
                Raise(SFSEvent.CONNECTION, "success", true);
                Answered();
                ReadLoop(client, gen);
            });
        }

        public void Send(IRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            string line = request.Message.ToJson();
            lock (gate)
            {
                if (writer == null)
                {
                    Logger.Log(LogLevel.WARN, "Send ignored, not connected: " + line);
                    return;
                }
                Logger.Log(LogLevel.DEBUG, "out: " + line);
                try { writer.WriteLine(line); writer.Flush(); Expect(); }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
                {
                    Logger.Log(LogLevel.WARN, "Send failed: " + ex.Message);
                }
            }
        }

        public void Disconnect()
        {
            int gen;
            lock (gate) gen = generation;
            End(gen, ClientDisconnectionReason.MANUAL);
        }

        // Dispatches the queued events, in order, on the caller's thread.
        public void ProcessEvents()
        {
            lock (gate)
            {
                while (pending > 0)
                {
                    TimeSpan left = answerBy - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) pending = 0;
                    else Monitor.Wait(gate, left);
                }
            }
            while (true)
            {
                BaseEvent evt;
                lock (queue)
                {
                    if (queue.Count == 0) return;
                    evt = queue.Dequeue();
                }
                Dispatch(evt);
            }
        }

        private void ReadLoop(TcpClient client, int gen)
        {
            try
            {
                using var reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Logger.Log(LogLevel.DEBUG, "in: " + line);
                    try { Handle(line, gen); }
                    catch (Exception ex) { Logger.Log(LogLevel.ERROR, "bad message " + line + ": " + ex.Message); }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is SocketException) { }
            End(gen, ClientDisconnectionReason.UNKNOWN);
        }

        // Ends connection number gen (once): closes it, forgets the session and, if it was
        // connected, raises CONNECTION_LOST. An attempt still connecting is dropped quietly.
        private void End(int gen, string reason)
        {
            bool wasConnected;
            lock (gate)
            {
                if (gen != generation || tcp == null) return;
                wasConnected = writer != null;
                generation++;
                tcp.Dispose();
                tcp = null;
                writer = null;
                MySelf = null;
                LastJoinedRoom = null;
                rooms.Clear();
            }
            if (wasConnected)
            {
                Logger.Log(LogLevel.INFO, "connection lost: " + reason);
                Raise(SFSEvent.CONNECTION_LOST, "reason", reason);
            }
            lock (gate) { pending = 0; Monitor.PulseAll(gate); }
        }

        // Called under the lock when a connect attempt begins or a request is sent.
        private void Expect()
        {
            pending++;
            answerBy = DateTime.UtcNow.AddSeconds(2);
        }

        // Called when something under way is answered, after its events are raised.
        private void Answered()
        {
            lock (gate)
            {
                if (pending > 0) pending--;
                Monitor.PulseAll(gate);
            }
        }

        private void Handle(string line, int gen)
        {
            SFSObject msg = SFSObject.FromJson(line);
            string type = msg.GetUtfString("t");
            Room room = null;
            lock (gate)
            {
                if (gen != generation) return;
                switch (type)
                {
                    case "login":
                        SFSObject u = msg.GetSFSObject("user");
                        MySelf = new User(u.GetInt("id"), u.GetUtfString("name"));
                        break;
                    case "roomAdd":
                    case "roomRemove":
                    case "roomJoin":
                        SFSObject r = msg.GetSFSObject("room");
                        int id = r.GetInt("id");
                        if (!rooms.TryGetValue(id, out room))
                            room = rooms[id] = new Room(id, r.GetUtfString("name"), r.GetUtfString("groupId"), r.GetBool("isGame"), r.GetInt("maxUsers"));
                        if (type == "roomRemove")
                        {
                            rooms.Remove(id);
                            if (LastJoinedRoom == room) LastJoinedRoom = null;
                        }
                        if (type == "roomJoin") LastJoinedRoom = room;
                        break;
                }
            }
            object code = (short)msg.GetInt("code");
            string message = msg.GetUtfString("message");
            switch (type)
            {
                case "login": Raise(SFSEvent.LOGIN, "user", MySelf, "zone", msg.GetUtfString("zone")); break;
                case "loginError": Raise(SFSEvent.LOGIN_ERROR, "errorCode", code, "errorMessage", message); break;
                case "roomAdd": Raise(SFSEvent.ROOM_ADD, "room", room); break;
                case "roomRemove": Raise(SFSEvent.ROOM_REMOVE, "room", room); break;
                case "roomJoin": Raise(SFSEvent.ROOM_JOIN, "room", room); break;
                case "roomJoinError": Raise(SFSEvent.ROOM_JOIN_ERROR, "errorCode", code, "errorMessage", message); break;
                case "roomCreationError": Raise(SFSEvent.ROOM_CREATION_ERROR, "errorCode", code, "errorMessage", message); break;
                case "done": Answered(); break;
                default: Logger.Log(LogLevel.WARN, "unknown message: " + line); break;
            }
        }

        // Raises an event with the given key/value pairs: queued, or dispatched at once.
        private void Raise(string type, params object[] keysAndValues)
        {
            var args = new Dictionary<string, object>();
            for (int i = 0; i + 1 < keysAndValues.Length; i += 2) args[(string)keysAndValues[i]] = keysAndValues[i + 1];
            var evt = new SFSEvent(type, args);
            if (ThreadSafeMode)
            {
                lock (queue) queue.Enqueue(evt);
                return;
            }
            try { Dispatch(evt); }
            catch (Exception ex) { Logger.Log(LogLevel.ERROR, "listener of " + type + " failed: " + ex); }
        }

        private void Dispatch(BaseEvent evt)
        {
            EventListenerDelegate[] targets;
            lock (listeners)
            {
                if (!listeners.TryGetValue(evt.Type, out var list)) return;
                targets = list.ToArray();
            }
            foreach (var listener in targets) listener(evt);
        }
    }
}
