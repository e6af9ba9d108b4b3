/*
 * Lets a telemetry handler be initialised and report which settings tabs to show, as a bit set of
 * SettingsTabFlags.
 */
using System;

namespace PCCMON
{
    /// <summary>
    /// Each flag is a distinct bit, so tabs combine with |; for example, Mixer | Extras is 0x12.
    /// </summary>
    [Flags]
    public enum SettingsTabFlags
    {       
        Params  = 0x00000001, 
        Mixer   = 0x00000002, 
        Safety  = 0x00000004, 
        Motors  = 0x00000008, 
        Extras  = 0x00000010, 
        Panels  = 0x00000020, 
        Gyros   = 0x00000040, 
        Info    = 0x00000080 
    }

    interface ITelemetryHandler
    {
        void Initialize();
        SettingsTabFlags TabsToShow { get; }
    }
}
