// STAND-IN for Lextm.SharpSnmpLib (see Messaging/Messenger.cs): an SNMP value.
namespace Lextm.SharpSnmpLib
{
    /// <summary>
    /// A value carried in a variable binding; ToString gives its text.
    /// </summary>
    public interface ISnmpData
    {
        /// <summary>The BER encoding (tag, length, contents).</summary>
        byte[] ToBytes();
    }
}
