/*
 * Attribute holding one resource key string, stored unchanged, including null or empty, and
 * exposed read-only.
 */
using System;

namespace MultiCameraReview.Core.Attributes
{
    /// <summary>
    /// 该特性关联一个resource key 在AppResource文件之中
    /// </summary>
    public class ResourceKeyAttribute :Attribute
    {
        public ResourceKeyAttribute(string resourceKey)
        {
            ResourceKey = resourceKey;
        }

        public string ResourceKey { get; private set; }
    }
}
