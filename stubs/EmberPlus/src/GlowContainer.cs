// STAND-IN for the Ember+ library (see EmberLib.Glow in EmberPlusProvider.cs): the tree published to
// consumers, here a flat list of named values.
using System.Collections.Generic;
using EmberPlus.Core;

namespace EmberLib.Glow
{
    public class GlowContainer
    {
        public GlowContainer()
        {
            Elements = new List<Element>();
        }

        public List<Element> Elements { get; private set; }
    }
}
