using System;
using MultiCameraReview.Core.Helper;

namespace MultiCameraReview.Core.Core
{
    /// <summary>
    /// Reports a caught exception in the critical log with the text of its source (ExceptionType).
    /// </summary>
    public static class ExceptionHandler
    {
        public static void ThrowException<T>(T exception, ExceptionType exceptionType = ExceptionType.Normal) where T : Exception
        {
            LogWriter.CriticalLogInfo(exceptionType, "{0}", exception);
        }
    }
}
