namespace MultiCameraReview.Core.Helper
{
    /// <summary>
    /// Application-wide constants for settings, registry names, window sizes and remote file paths.
    /// </summary>
    public class ConstHelper
    {
        public const int StatueBarDisplayTimerTicks = 1000;
        public const int TimerTicksPer = 1000;
        /// <summary>
        /// 900000 / 1000 / 60 = 15, so the value is in milliseconds.
        /// </summary>
        public const long ValidLength = 900000; //15Min

        public const int PlayerConfigBusketCount = 42;
        public const int MaxCameraCountPerServer = 12;
        public const int MaxKeyWordCount = 5;

        public const string DefaultClipNaming = "Recorder name";
        public const string ClipNamingNone = "None";
        public const string ClipNamingMRClip = "MRClip";

        public const string TcpAckFrequency = "TcpAckFrequency";
        public const string TcpAckFrequencyRegistorKey = @"SYSTEM\CurrentControlSet\services\Tcpip\Parameters\Interfaces\";
        public const string TcpAckFrequencyMsg = "MultiReview created new key(s) in Windows Registry. You must restart your computer for the changes to take effect. Do you want to restart now?";

        public const string IPaddressKey = "IPAddress";
        public const int TcpAckFrequencyValue = 1;

        /// <summary>
        /// ServerTag and FileTag must stay declared above the path fields: static readonly
        /// initializers run in textual order, so moving them below would format with null.
        /// </summary>
        public static readonly string ServerTag = "#SERVERIP#";
        public static readonly string FileTag = "#FILENAME#";

        /// <summary>
        /// The tags are kept literally in the string, for example "#SERVERIP#" as the host part.
        /// </summary>
        public static readonly string Server14KwdFilePath = string.Format(@"ftp://FTP_USER:FTP_PASSWORD@{0}/C/LSMCE/DATA/KWD/{1}.KWD", ServerTag, FileTag);
        public static readonly string Server15KwdFilePath = string.Format(@"ftp://FTP_DATA_USER:FTP_PASSWORD@{0}/kwd/{1}.kwd", ServerTag, FileTag);

        public const string LoRes = "LoRes";
        public const string HiRes = "HiRes";

        public const int ItemHostMarginCount = 6;

        public const int MainHostWindowWidth = 1280;
        public const int MainHostWindowHeight = 1024;

        public const int ConfigurtionWindowWidth = 800;
        public const int ConfigurtionWindowHeight = 600;

        public const int WindowHeightForPlugInConfig = 600;
        public const int WindowWidthForPlugInConfig = 800;
        public const string InvalidFrame = "InvalidFrame.png";
    }
}
