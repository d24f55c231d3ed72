using System.Collections.Generic;

namespace MultiCameraReview.Core.SinglnstanceWrapper
{
    /// <summary>
    /// Receives an external instance's command-line arguments and returns a success flag.
    /// </summary>
    public  interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }
}
