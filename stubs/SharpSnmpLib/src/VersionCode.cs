// STAND-IN for Lextm.SharpSnmpLib (see Messaging/Messenger.cs): the SNMP protocol versions.
namespace Lextm.SharpSnmpLib
{
    /// <summary>
    /// The value is the version field of the message.
    /// </summary>
    public enum VersionCode
    {
        V1 = 0,
        V2 = 1,
        V3 = 3
    }
}
