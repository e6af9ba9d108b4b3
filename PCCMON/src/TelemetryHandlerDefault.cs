/*
 * A telemetry handler whose Initialize does nothing and which asks for seven settings tabs,
 * combined as flags: Params, Mixer, Safety, Motors, Extras, Gyros and Info.
 */
namespace PCCMON
{
    class TelemetryHandlerDefault : ITelemetryHandler
    {
        #region ITelemetryHandler implementation
        public void Initialize()
        {
        }

        public SettingsTabFlags TabsToShow
        {
            get
            {
                return SettingsTabFlags.Params | SettingsTabFlags.Mixer | SettingsTabFlags.Safety | SettingsTabFlags.Motors | SettingsTabFlags.Extras | SettingsTabFlags.Gyros | SettingsTabFlags.Info;
            }
        }
        #endregion
    }
    
}
