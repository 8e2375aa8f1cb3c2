/*
 * Sorts groups before users; within the same kind, named users come before unnamed ones and are
 * ordered by name, and two unnamed ones fall back to UserIDComparer. A null on either side
 * compares equal to anything.
 */
using System;
using System.Collections.Generic;

namespace TurboVUi
{
    public class UserNameComparer : Comparer<User>
    {
        private readonly UserIDComparer comparer = new UserIDComparer();

        public override int Compare(User u1, User u2)
        {
            // Returning 0 for any null makes a null tie with every user in a sort.
            if (u1 != null && u2 != null)
            {
                if (u1.isGroup && !u2.isGroup)
                {
                    return -1;
                }
                else if (!u1.isGroup && u2.isGroup)
                {
                    return 1;
                }
                else
                {
                    return compareUsers(u1, u2);
                }
            }
            else
            {
                return 0;
            }
        }

        private int compareUsers(User u1, User u2)
        {
            if (String.IsNullOrEmpty(u1.name) && !String.IsNullOrEmpty(u2.name))
            {
                return 1;
            }
            else if (!String.IsNullOrEmpty(u1.name) && String.IsNullOrEmpty(u2.name))
            {
                return -1;
            }
            else if (!String.IsNullOrEmpty(u1.name) && !String.IsNullOrEmpty(u2.name))
            {
                // string.CompareTo compares by the current culture, so the order can differ
                // between cultures.
                return u1.name.CompareTo(u2.name);
            }
            else
            {
                return comparer.Compare(u1, u2);
            }
        }
    }
}
