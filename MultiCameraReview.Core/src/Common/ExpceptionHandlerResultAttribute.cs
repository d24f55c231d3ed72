using System;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// Text logged with an exception of the marked source.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ExpceptionHandlerResultAttribute : Attribute
    {
        public ExpceptionHandlerResultAttribute(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
