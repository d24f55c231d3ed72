/*
 * Application lifecycle states numbered from -1 (SetEnvironment) up to 5 (SessionEnd).
 */
namespace MultiCameraReview.Core
{
    public enum ApplicationStates
    {
        SetEnvironment = -1, 
        Inited = 0, 
        ServerListFreshed = 1, 
        Ready = 2, 
        Started = 3, 
        ShuttingDown = 4, 
        SessionEnd = 5, 
    }
}
