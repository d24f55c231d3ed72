namespace MultiCameraReview.Core.Helper
{

   
    public class LogFile
    {
        public const string APPLogFileName = "MultiReview";
        public const string VersionLogFileName = "Version";
        /// <summary>
        /// DumpLogFileName and UnHandledException hold the same name.
        /// </summary>
        public const string DumpLogFileName = "MultiView.Critical";
        public const string UnHandledException = "MultiView.Critical";
        public const string DiagnosticInformationLog = "SystemInfo";
    }
}
