using System;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// Description written as a comment line by KeyValueSerializationor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SerializationDescriptionAttribute : Attribute
    {
        public SerializationDescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }
    }
}
