/*
 * login and lobby: the online scenes. LoginController keeps its inspector values (127.0.0.1,
 * tienlen) and takes its port from ServerPort, 9933 as in the scene file unless a test sets another.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The LoginController's port field, as the inspector would set it.</summary>
    public static int ServerPort = 9933;

    [Scene("login")]
    static void Login()
    {
        GameObject go = Make("LoginController");
        LoginController login = Add<LoginController>(go);
        login.port = ServerPort;
        login.nameInput = Add<InputField>(Make("name", go));
        login.errorText = Label("error", go);
        Button("login", go, login.onClickButtonLogin);
    }

    [Scene("lobby")]
    static void Lobby()
    {
        GameObject go = Make("LobbyController");
        LobbyController lobby = Add<LobbyController>(go);
        lobby.textUserInfo = Label("user", go);
        Button("create", go, lobby.onClickCreateNewRoom);
    }
}
