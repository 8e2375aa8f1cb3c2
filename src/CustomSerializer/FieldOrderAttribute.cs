using System;

namespace CustomSerializer
{
    /// <summary>
    /// Wire position of a message field; fields are serialized in ascending order of this value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class FieldOrderAttribute : Attribute
    {
        public int Order { get; private set; }

        public FieldOrderAttribute(int order)
        {
            this.Order = order;
        }
    }
}
