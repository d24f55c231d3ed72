/*
 * Field-level attribute pairing a width with a height, both set once; no range is checked, so zero
 * or negatives pass.
 */
using System;

namespace MultiCameraReview.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FillModeAttribute: Attribute
    {
        public FillModeAttribute(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}
