/*
 * Runs the lobby scene on the SmartFox client that the login scene stored in SmartFoxConnection.
 * Awake sends the player back to the login scene when no client is stored. Otherwise it greets the
 * user and registers room event handlers, which only log. Update pumps the client's queued events
 * so those handlers run on the main thread, and the create button asks the server for a new game
 * room.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Logging;
using Sfs2X.Requests;
using Sfs2X.Util;

public class LobbyController : MonoBehaviour
{
    public Text textUserInfo;
    private SmartFox sfs;

    void Awake()
    {
        if(SmartFoxConnection.IsInitialized)
        {
            sfs = SmartFoxConnection.Connection;
        } else
        {
            SceneManager.LoadScene("login");
            // Returning here skips handler registration and leaves sfs null, so Update does
            // nothing.
            return;
        }

        textUserInfo.text = "Hello User " + sfs.MySelf.Name;
        
        sfs.AddEventListener(SFSEvent.ROOM_ADD, onRoomAdded);
        sfs.AddEventListener(SFSEvent.ROOM_REMOVE, onRoomRemoved);
        sfs.AddEventListener(SFSEvent.ROOM_JOIN, onJoinRoom);
        sfs.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, onJoinRoomError);
        sfs.AddEventListener(SFSEvent.ROOM_CREATION_ERROR, onCreateRoomError);

    }

    void Start()
    {
    }

    // Here we are handling received events
    void Update()
    {
        if (sfs != null)
        {
            sfs.ProcessEvents();
        }
    }
    // user action
    public void onClickCreateNewRoom()
    {
        RoomSettings settings = new RoomSettings(sfs.MySelf.Name + "'s game");
        settings.GroupId = "games";
        settings.IsGame = true;
        settings.MaxUsers = 4;

        // The true argument asks the server to join the creator to the new room, leaving the last
        // joined room.
        sfs.Send(new CreateRoomRequest(settings, true, sfs.LastJoinedRoom));
    }

    // here we define event function
    //

    private void onRoomAdded(BaseEvent e)
    {
        Room room = (Room) e.Params["room"];
        Debug.Log(room);
    }

    private void onRoomRemoved(BaseEvent e)
    {
    }

    private void onJoinRoom(BaseEvent e)
    {
        Debug.Log("test");
    }

    private void onJoinRoomError(BaseEvent e)
    {
        Debug.Log("error join room" + e.Params["errorMessage"]);
    }

    private void onCreateRoomError(BaseEvent e)
    {
        Debug.Log("create room error" + e.Params["errorMessage"]);
    }
}
