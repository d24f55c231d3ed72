/*
 * Attribute carrying one boolean, set once at construction; with no AttributeUsage it may go on
 * any target.
 */
using System;

namespace MultiCameraReview.Core.Attributes
{
    /// <summary>
    /// 当视频播放的过程 是否可被编辑
    /// </summary>
    public class EnableToSourceAttribute:Attribute
    {
        public EnableToSourceAttribute(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }

        public bool IsEnabled { get; private set; }
    }
}
