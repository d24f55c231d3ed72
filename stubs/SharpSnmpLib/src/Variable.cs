// STAND-IN for Lextm.SharpSnmpLib (see Messaging/Messenger.cs): a variable binding.
namespace Lextm.SharpSnmpLib
{
    public sealed class Variable
    {
        /// <summary>
        /// A variable to request: its value is NULL.
        /// </summary>
        public Variable(ObjectIdentifier id)
            : this(id, new SnmpValue(Ber.NullTag, new byte[0]))
        {
        }

        internal Variable(ObjectIdentifier id, ISnmpData data)
        {
            Id = id;
            Data = data;
        }

        public ObjectIdentifier Id { get; private set; }

        public ISnmpData Data { get; private set; }
    }
}
