// Stand-in for the SmartFox client API (Sfs2X): requests the client sends (login, create a room).
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
    public interface IRequest
    {
        // The message sent to the server.
        SFSObject Message { get; }
    }

    public class LoginRequest : IRequest
    {
        public LoginRequest(string userName, string password, string zoneName)
        {
            Message = new SFSObject();
            Message.PutUtfString("t", "login");
            Message.PutUtfString("user", userName ?? string.Empty);
            // The password goes out as given in this stub; Sfs2X sends a hash of it made with the
            // session token instead.
            Message.PutUtfString("password", password ?? string.Empty);
            Message.PutUtfString("zone", zoneName ?? string.Empty);
        }

        public SFSObject Message { get; }
    }

    public class RoomSettings
    {
        public RoomSettings(string name) { Name = name; }

        public string Name { get; set; }
        public string GroupId { get; set; } = "default";
        public bool IsGame { get; set; }
        public int MaxUsers { get; set; } = 10;
    }

    public class CreateRoomRequest : IRequest
    {
        public CreateRoomRequest(RoomSettings settings, bool autoJoin, Room roomToLeave)
        {
            Message = new SFSObject();
            Message.PutUtfString("t", "createRoom");
            Message.PutUtfString("name", settings.Name ?? string.Empty);
            Message.PutUtfString("groupId", settings.GroupId ?? "default");
            Message.PutBool("isGame", settings.IsGame);
            Message.PutInt("maxUsers", settings.MaxUsers);
            Message.PutBool("autoJoin", autoJoin);
            Message.PutInt("leaveRoomId", roomToLeave?.Id ?? -1);
        }

        public SFSObject Message { get; }
    }
}
