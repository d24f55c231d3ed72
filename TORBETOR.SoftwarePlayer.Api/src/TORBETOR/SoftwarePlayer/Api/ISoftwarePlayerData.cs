/*
 * Exposes one request-reply WCF operation that returns a byte array for each call.
 */
using System.ServiceModel;

namespace TORBETOR.SoftwarePlayer.Api
{
    [ServiceContract]
    public interface ISoftwarePlayerData : System.IDisposable
    {
        [OperationContract(IsOneWay = false)]
        byte[] ReadSample();
    }
}
