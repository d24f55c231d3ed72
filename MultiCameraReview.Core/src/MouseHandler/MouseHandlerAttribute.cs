using System;

namespace MultiCameraReview.Core.MouseHandler
{
    /// <summary>
    /// Names the mouse handler type of a player wrapper.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MouseHandlerAttribute : Attribute
    {
        public MouseHandlerAttribute(Type handlerType)
        {
            HandlerType = handlerType;
        }

        public Type HandlerType { get; private set; }
    }
}
