// STAND-IN for the Ember+ library (see EmberPlusProvider.cs): one named value of a message.
namespace EmberPlus.Core
{
    public class Element
    {
        public Element(string identifier, string value)
        {
            Identifier = identifier;
            Value = value;
        }

        public string Identifier { get; private set; }

        /// <summary>The value as text; null when the message gave none.</summary>
        public string Value { get; private set; }
    }
}
