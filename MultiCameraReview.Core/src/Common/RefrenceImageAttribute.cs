using System;

namespace MultiCameraReview.Common
{
    /// <summary>
    /// Names the image file that shows an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RefrenceImageAttribute : Attribute
    {
        public RefrenceImageAttribute(string imageName)
        {
            ImageName = imageName;
        }

        public string ImageName { get; private set; }
    }
}
