/*
 * Connects a SmartFox client to the configured host, port and zone when the login scene starts,
 * and logs in with the name the player typed. On a successful connection the client is stored in
 * SmartFoxConnection so later scenes reuse it. On login every listener is removed and the lobby
 * scene loads. Connection, connection-loss and login errors are written to errorText.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Util;

public class LoginController : MonoBehaviour
{
    public InputField nameInput;
    public Text errorText;
    private SmartFox sfs;

    public string host = "127.0.0.1";
    public int port = 9933;
    public string Zone = "tienlen";

    void Start()
    {
        // Initialize SmartFox Client instance
        sfs = new SmartFox();
        // In thread-safe mode events queue until ProcessEvents is called, which Update does each
        // frame, so handlers touch Unity objects only on the main thread.
        sfs.ThreadSafeMode = true;

        // Configure SmartFox object
        ConfigData cfg = new ConfigData();
        cfg.Host = host;
        cfg.Port = port;
        cfg.Zone = Zone;

        // Set event listeners
        sfs.AddEventListener(SFSEvent.CONNECTION, onConnection);
        sfs.AddEventListener(SFSEvent.CONNECTION_LOST, onConnectionLost);
        sfs.AddEventListener(SFSEvent.LOGIN, onLogin);
        sfs.AddEventListener(SFSEvent.LOGIN_ERROR, onLoginError);
        sfs.Connect(host, port);
    }

    void Update()
    {
        // As SmartFox is entirely event driven, we must execute a socket
        // response processor on every frame to make sure that new
        // messages are handled within the Unity thread
        if (sfs != null)
        {
            sfs.ProcessEvents();
        }
    }

    void onConnection(BaseEvent e)
    {
        if ((bool)e.Params["success"])
        {
            SmartFoxConnection.Connection = sfs;
        }
        else
        {
            errorText.text = "Cannot connect to server:"+ host;
        }
    }

    void onConnectionLost(BaseEvent e)
    {
        string reason = (string)e.Params["reason"];
        if (reason != ClientDisconnectionReason.MANUAL)
        {
            errorText.text = "Connection lost error:" + reason;
        }
    }

    void onLogin(BaseEvent e)
    {
        // Removing the listeners stops this scene's handlers from running after it unloads; the
        // lobby registers its own.
        sfs.RemoveAllEventListeners();
        SceneManager.LoadScene("lobby");
    }

    void onLoginError(BaseEvent e)
    {
        errorText.text = "Log Error:" + e.Params["errorCode"] + " msg: " + e.Params["errorMessage"];
    }


    public void onClickButtonLogin()
    {
        errorText.text = string.Empty;
        // Clicks made before the connection is up send nothing and leave errorText empty. The
        // login itself sends an empty password.
        if (sfs.IsConnected)
        {
            LoginRequest request = new LoginRequest(nameInput.text, string.Empty, Zone);
            sfs.Send(request);
        }
    }
}
