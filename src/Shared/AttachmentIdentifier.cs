/*
 * Pairs a user with an attachment ID so the pair can act as a key: equality compares both parts,
 * the hash combines both hashes, and the string form joins them with an underscore.
 */
namespace Shared
{
    using TurboVUi;
    public class AttachmentIdentifier
    {
        public TurboVUi.User user;
        public AttachmentID attachment_id;

        public AttachmentIdentifier(TurboVUi.User user, AttachmentID attachment_id)
        {
            this.user = user;
            this.attachment_id = attachment_id;
        }

        public bool isValid()
        {
            return attachment_id.isValid() && user != null;
        }

        public static bool operator ==(AttachmentIdentifier a, AttachmentIdentifier b)
        {
            // Casts to object so these null checks do not call this operator again; two nulls are
            // equal and exactly one null is unequal.
            if (((object)a != null) && ((object)b != null))
            {
                return a.user == b.user && a.attachment_id == b.attachment_id;
            }
            else
            {
                if (((object)a == null) && ((object)b == null))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static bool operator !=(AttachmentIdentifier a, AttachmentIdentifier b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Any non-AttachmentIdentifier, null included, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is AttachmentIdentifier))
            {
                return false;
            }

            return this == (AttachmentIdentifier)obj;
        }

        public override int GetHashCode()
        {
            // Adds in long so the sum cannot overflow, e.g. 2147483647 + 1 gives 2147483648; a
            // null user throws here, so only identifiers with a user should be hashed.
            return ((long)user.GetHashCode() + attachment_id.GetHashCode()).GetHashCode();
        }

        public override string ToString()
        {
            return user.ToString() + "_" + attachment_id.ToString();
        }
    }
}
