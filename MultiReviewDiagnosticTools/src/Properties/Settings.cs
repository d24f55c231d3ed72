namespace MultiReviewDiagnosticTools.Properties
{
    /// <summary>
    /// The application settings (MultiReviewDiagnosticTools.exe.config).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The local addresses sent to the view models, separated by ';' (the second one is the
        /// IPv4 address used). Empty: the addresses of this host.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LocalIpAddresses
        {
            get { return ((string)(this["LocalIpAddresses"])); }
        }
    }
}
