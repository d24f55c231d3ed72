// STAND-IN for the Ember+ library (see EmberPlusProvider.cs): what a consumer sent.
using System;
using System.Collections.Generic;

namespace EmberPlus.Core
{
    public class EmberDataEventArgs : EventArgs
    {
        public EmberDataEventArgs(string args, List<Element> elementlist)
        {
            Args = args;
            Elementlist = elementlist;
        }

        /// <summary>The kind of message ("Command", "Node").</summary>
        public string Args { get; private set; }

        public List<Element> Elementlist { get; private set; }
    }
}
