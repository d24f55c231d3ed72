namespace MultiCameraReview.Common
{
    using System;

    /// <summary>
    /// The text shown before a duration position (IN:, OUT:).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DurationPostionDesAttribute : Attribute
    {
        public DurationPostionDesAttribute(string des)
        {
            Des = des;
        }

        public string Des { get; private set; }
    }
}
