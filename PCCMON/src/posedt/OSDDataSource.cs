using System;

namespace posedt
{
    /// <summary>
    /// The values the OSD panels show. The *Conv factors scale the numbers, the *Metric strings
    /// are the unit glyphs of the OSD character set.
    /// </summary>
    public class OSDDataSource
    {
        public float DistConv { get; set; }
        public float TempConv { get; set; }
        public float SpeedConv { get; set; }

        public String DistMetric { get; set; }
        public String SpeedMetric { get; set; }
        public String TempMetric { get; set; }

        public int Numsat { get; set; }
        public int Pitch { get; set; }
        public int Roll { get; set; }
        public int Temperature { get; set; }
        public int Home_Distance { get; set; }
        public int Altitude { get; set; }
        public int Climb_Rate { get; set; }
    }
}
