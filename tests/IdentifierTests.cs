/*
 * Checks that AudioID and AttachmentID work as dictionary keys by value, that AttachmentIdentifier
 * matches its User by reference, AttachmentIdentifier's string form, and the validity rules of all
 * three.
 */
using System.Collections.Generic;

using Shared;
using TurboVUi;
using Xunit;

public class IdentifierTests
{
    [Fact]
    public void EqualValuesFindTheirDictionaryEntry()
    {
        // AudioID is built here from a plain number in place of a User; keys match only when all
        // three parts are equal.
        var audio = new Dictionary<AudioID, string> { { new AudioID(7, 2, 0xABC), "a" } };
        Assert.True(audio.ContainsKey(new AudioID(7, 2, 0xABC)));
        Assert.False(audio.ContainsKey(new AudioID(7, 2, 0xABD)));

        var attachments = new Dictionary<AttachmentID, string> { { new AttachmentID(3, "p.png"), "b" } };
        Assert.True(attachments.ContainsKey(new AttachmentID(3, "p.png")));
        // The file name comparison is case-sensitive, so "P.png" misses.
        Assert.False(attachments.ContainsKey(new AttachmentID(3, "P.png")));
    }

    [Fact]
    public void AttachmentIdentifierMatchesTheUserByReference()
    {
        var user = new User { id = 7 };
        var key = new AttachmentIdentifier(user, new AttachmentID(3, "p.png"));
        var identifiers = new Dictionary<AttachmentIdentifier, string> { { key, "c" } };

        Assert.True(identifiers.ContainsKey(new AttachmentIdentifier(user, new AttachmentID(3, "p.png"))));
        // An equal id is not enough, because User keeps reference equality.
        Assert.False(identifiers.ContainsKey(new AttachmentIdentifier(new User { id = 7 }, new AttachmentID(3, "p.png"))));
        // The string joins the user id, the attachment number and the file name with underscores.
        Assert.Equal("7_3_p.png", key.ToString());
    }

    [Fact]
    public void ValidityRules()
    {
        var user = new User { id = 7 };
        Assert.True(new AudioID(user, 2, 0xABC).IsValid());
        Assert.False(new AudioID(null, 2, 0xABC).IsValid());
        // A zero middle part makes an AudioID invalid, as does a null User.
        Assert.False(new AudioID(7, 0, 0xABC).IsValid());

        // Attachment number 0 is valid; an empty file name is not.
        Assert.True(new AttachmentID(0, "p.png").isValid());
        Assert.False(new AttachmentID(3, "").isValid());

        Assert.True(new AttachmentIdentifier(user, new AttachmentID(0, "p.png")).isValid());
        Assert.False(new AttachmentIdentifier(null, new AttachmentID(0, "p.png")).isValid());
    }
}
