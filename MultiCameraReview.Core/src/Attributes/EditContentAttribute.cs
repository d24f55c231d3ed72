using System;

namespace MultiCameraReview.Core.Attributes
{
    /// <summary>
    /// dynamic content control can map to a DataTemplate who has attribute  EditContent wirht a
    /// contenttype who match this property
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class EditContentAttribute : Attribute
    {
        /// <summary>
        /// ContentType is the type that a DataTemplate lookup matches against.
        /// </summary>
        public EditContentAttribute(Type contentType)
        {
            ContentType = contentType;
        }

        public Type ContentType { get; private set; }
    }
}
