/*
 * Attribute holding two string keys, one for an image source and one for a description, both
 * stored unchanged and read-only afterwards.
 */
using System;
using MultiCameraReview.Common;

namespace MultiCameraReview.Core.Attributes
{
    public class TransitionAttribute:Attribute
    {
        public TransitionAttribute(string imageSourceKey, string descriptionKey)
        {
            ImageSourceKey = imageSourceKey;
            DescriptionKey = descriptionKey;
        }

        public string ImageSourceKey { get; private set; }
        public string DescriptionKey { get; private set; }
    }
}
