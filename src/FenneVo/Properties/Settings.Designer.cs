namespace FenneVo.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("recipient@mail.example")]
        public string defaultDestAddress
        {
            get { return ((string)(this["defaultDestAddress"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ftp://ftp.example:22221")]
        public string ftpServer
        {
            get { return ((string)(this["ftpServer"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FTP_USER")]
        public string ftpUser
        {
            get { return ((string)(this["ftpUser"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FTP_PASSWORD")]
        public string ftpPassword
        {
            get { return ((string)(this["ftpPassword"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<SMTP_PASSWORD>")]
        public string smtpPassword
        {
            get { return ((string)(this["smtpPassword"])); }
        }
    }
}
