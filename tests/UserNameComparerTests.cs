/*
 * Sorts users with UserNameComparer. It expects groups first by name, then named users by name,
 * then users with a null or empty name by id.
 */
using System.Collections.Generic;
using System.Linq;

using TurboVUi;
using Xunit;

public class UserNameComparerTests
{
    [Fact]
    public void GroupsFirstThenNamedUsersByNameThenNamelessByID()
    {
        var users = new List<User>
        {
            new User { id = 9, name = "" },
            new User { id = 1, name = "Zed" },
            new User { id = 5, name = "Bravo", isGroup = true },
            new User { id = 3, name = null },
            new User { id = 2, name = "Amy" },
            new User { id = 4, name = "Alpha", isGroup = true },
        };

        users.Sort(new UserNameComparer());

        // Alpha (4) and Bravo (5) are groups; Amy (2) and Zed (1) are named; null (3) and empty
        // (9) fall back to id order.
        Assert.Equal(new ulong[] { 4, 5, 2, 1, 3, 9 }, users.Select(u => u.id));
    }
}
