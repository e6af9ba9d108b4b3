/*
 * Telemetry handler for the OSD that needs no setup and enables only the Extras, Panels and Info
 * settings tabs.
 */
namespace PCCMON
{
    class TelemetryHandlerOSD : ITelemetryHandler
    {
        #region ITelemetryHandler implementation
        public void Initialize()
        {
        }

        public SettingsTabFlags TabsToShow
        {
            get
            {
                return SettingsTabFlags.Extras | SettingsTabFlags.Panels | SettingsTabFlags.Info;
            }
        }
        #endregion
    }
    
}
