/*
 * xUnit tests that drive the game's login and lobby scenes through a Session against a Server
 * started for each test on a port the system picks. The server writes its log lines from its own
 * threads into a shared StringBuilder, and Logged polls that text under the same lock. Start
 * clears the static SmartFox connection and sets Scenes.ServerPort before it builds the Session,
 * so each game start connects fresh to this test's port.
 */
using System;
using System.Reflection;
using System.Text;
using System.Threading;
using Sfs2X;
using Sfs2X.Requests;
using SfsServer;
using UnityEngine;
using Xunit;

/// <summary>The login and lobby scenes against the game-server stand-in on a free loopback port.</summary>
public class OnlineTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the system choose a free port, so tests read the real one from server.Port.
    /// </summary>
    readonly Server server = new Server(0);
    readonly StringBuilder log = new StringBuilder();

    public OnlineTests()
    {
        // The lock keeps these appends from interleaving with Logged's reads.
        server.Log = line => { lock (log) log.AppendLine(line); };
        server.Start();
    }

    public void Dispose() => server.Stop();

    /// <summary>The server logged this, now or within 2 s (it answers on its own threads).</summary>
    bool Logged(string text) => SpinWait.SpinUntil(() => { lock (log) return log.ToString().Contains(text); }, 2000);

    /// <summary>A new start of the game in the given scene, the LoginController's port set to the given one.</summary>
    static Session Start(string scene, int port)
    {
        // SmartFoxConnection keeps its connection in a static field, which outlives a Session.
        FieldInfo connection = typeof(SmartFoxConnection).GetField("sfs", BindingFlags.NonPublic | BindingFlags.Static);
        (connection.GetValue(null) as SmartFox)?.Disconnect();
        // Clearing the field makes the next Session open a new connection instead of reusing one
        // from an earlier test.
        connection.SetValue(null, null);
        // This is set before the Session is built so its login scene connects to this port.
        Scenes.ServerPort = port;
        return new Session(scene);
    }

    [Fact]
    public void LoginLeadsToTheLobbyWhereARoomIsCreatedOnce()
    {
        var game = Start("login", server.Port);
        game.Do("type alice");
        game.Do("press login");
        Assert.Equal("lobby", Engine.SceneName);
        Assert.Contains("text user: Hello User alice", game.Do("look"));
        Assert.True(Logged("login: alice"));

        string created = game.Do("press create");
        Assert.Contains("[Room: alice's game, Id: 1, GroupId: games]", created);
        Assert.Contains("test", created);
        Assert.True(Logged("alice joined room 'alice's game'"));
        // The room name comes from the user name, so a second create for alice is refused.
        Assert.Contains("create room errorA room named 'alice's game' already exists", game.Do("press create"));

        game.Do("quit");
        Assert.True(Logged("user left: alice"));
    }

    [Fact]
    public void RefusedLoginShowsTheServersError()
    {
        var game = Start("login", server.Port);
        // No name was typed, so the server answers with error 2.
        game.Do("press login");
        Assert.Contains("text error: Log Error:2 msg: User name is empty", game.Do("look"));

        // A second client logs in as alice first, so the game's own login of that name gets error
        // 3.
        var other = new SmartFox();
        other.Connect("127.0.0.1", server.Port);
        other.ProcessEvents();
        other.Send(new LoginRequest("alice", "", Server.Zone));
        other.ProcessEvents();
        game.Do("type alice");
        game.Do("press login");
        Assert.Contains("text error: Log Error:3 msg: User name 'alice' is already logged in", game.Do("look"));
        Assert.Equal("login", Engine.SceneName);
        other.Disconnect();
        game.Do("quit");
    }

    [Fact]
    public void NoServerShowsTheConnectionFailure()
    {
        int port = server.Port;
        // Stopping the server first leaves nothing listening on the port, so the login scene
        // reports a connection failure.
        server.Stop();
        var game = Start("login", port);
        Assert.Contains("text error: Cannot connect to server:127.0.0.1", game.Do("look"));
    }

    [Fact]
    public void LobbyWithoutLoginLoadsLogin()
    {
        Start("lobby", server.Port);
        Assert.Equal("login", Engine.SceneName);
    }
}
