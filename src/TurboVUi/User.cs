using System.Collections.Generic;

namespace TurboVUi
{
    /// <summary>
    /// A user or a group. Equality stays by reference, as AttachmentIdentifier relies on.
    /// </summary>
    public class User
    {
        public ulong id;
        public string name;
        public bool isGroup;

        public override string ToString()
        {
            return id.ToString();
        }
    }

    public class UserIDComparer : Comparer<User>
    {
        public override int Compare(User u1, User u2)
        {
            return u1.id.CompareTo(u2.id);
        }
    }
}
