/*
 * Keeps the user-scoped settings LastComPort, LastNaviMap and OSDImage, each stored by name
 * through ApplicationSettingsBase with an empty string as default.
 */
namespace PCCMON.Properties
{
    /// <summary>
    /// The user's settings, kept between starts.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// One synchronized instance shared through Default; changed values reach disk only when
        /// Save is called on it.
        /// </summary>
        private static Settings defaultInstance = (Settings)System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string LastComPort
        {
            get { return (string)this["LastComPort"]; }
            set { this["LastComPort"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string LastNaviMap
        {
            get { return (string)this["LastNaviMap"]; }
            set { this["LastNaviMap"] = value; }
        }

        /// <summary>
        /// The background image of the OSD layout editor.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string OSDImage
        {
            get { return (string)this["OSDImage"]; }
            set { this["OSDImage"] = value; }
        }
    }
}
