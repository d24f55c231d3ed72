// Stand-in for AlexPilotti.FTPS (see FTPSClient.cs): the security mode of a connection.
namespace AlexPilotti.FTPS.Common
{
    public enum ESSLSupportMode
    {
        ClearText
    }
}
