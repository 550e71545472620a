// Stand-in for the SmartFox client API (Sfs2X): the user and room entities the server reports.
namespace Sfs2X.Entities
{
    /// <summary>
    /// A plain class here; in Sfs2X, User is an interface that SFSUser implements.
    /// </summary>
    public class User
    {
        public User(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; }
        public string Name { get; }

        public override string ToString() => "[User: " + Name + ", Id: " + Id + "]";
    }

    public class Room
    {
        public Room(int id, string name, string groupId, bool isGame, int maxUsers)
        {
            Id = id;
            Name = name;
            GroupId = groupId;
            IsGame = isGame;
            MaxUsers = maxUsers;
        }

        public int Id { get; }
        public string Name { get; }
        public string GroupId { get; }
        public bool IsGame { get; }
        public int MaxUsers { get; }

        public override string ToString() => "[Room: " + Name + ", Id: " + Id + ", GroupId: " + GroupId + "]";
    }
}
