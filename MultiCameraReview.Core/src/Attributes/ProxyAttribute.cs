/*
 * Attribute holding one Type, set in the constructor and read-only afterwards.
 */
using System;

namespace MultiCameraReview.Core.Attributes
{
    public class ProxyAttribute:Attribute
    {
        public ProxyAttribute(Type proxyType)
        {
            ProxyType = proxyType;
        }

        public Type ProxyType { get; private set; }
    }
}
