/*
 * Picks the parameter model and telemetry handler that match a device's reported settings size and
 * settings version. Each pair must match exactly. The size 0x124 with version 61 pair yields
 * CopterParameters, whose Load accepts only version 61.
 */
namespace PCCMON
{
    class HandlerFactory
    {
        internal static bool CreateHandlers(int iSettingSize, int iSettingsVersion, int iSoftwareVersion, out ICopterParameters oParams, out ITelemetryHandler oTelemetryHandler)
        {
            oParams = null;
            oTelemetryHandler = null;

            if ((iSettingSize == 0x124) && (iSettingsVersion == 61))
            {
                oParams = new CopterParameters();
                oTelemetryHandler = new TelemetryHandlerDefault();
                return true;
            }

            if ((iSettingSize == 0x12b) && (iSettingsVersion == 62))
            {
                oParams = new CopterParameters0016();
                oTelemetryHandler = new TelemetryHandlerDefault();
                return true;
            }

            if ((iSettingSize == 0x14f) && (iSettingsVersion == 63))
            {
                oParams = new CopterParametersM0017();
                oTelemetryHandler = new TelemetryHandlerDefault();
                return true;
            }

            if ((iSettingSize == 0x12f) && (iSettingsVersion == 1))
            {
                oParams = new OSDParameters();
                oTelemetryHandler = new TelemetryHandlerOSD();
                return true;
            }


            // No pair matched: both outputs stay null and false tells the caller that no handler
            // is available.
            return false;
        }

    }
}
