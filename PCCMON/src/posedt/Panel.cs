/*
 * Each OSD panel turns the values of an OSDDataSource into lines of character codes, which the
 * layout editor draws cell by cell from Col and Line. The abstract Panel holds the position and
 * visibility, and each subclass fixes its Index and builds its text, some from the data and some
 * as fixed text. Width is taken from the longest line and, with the line count, gives the cell
 * rectangle the editor uses for hit tests, the selection frame and keeping a dragged panel on the
 * screen. The numeric panels share Scaled, which applies a conversion factor, rounds and appends
 * the unit string.
 */
using System;

namespace posedt
{
    /// <summary>
    /// One OSD panel: its place in character cells and whether it is shown. Index is the panel's
    /// fixed slot in a screen of the OSD parameters (two bytes each).
    /// </summary>
    public abstract class Panel
    {
        public Panel(int iCol, int iLine, bool fVisible)
        {
            Col = iCol;
            Line = iLine;
            Visible = fVisible;
        }

        /// <summary>
        /// The subclasses below use 0 through 13, each once.
        /// </summary>
        public abstract int Index { get; }
        public int Col { get; set; }
        public int Line { get; set; }
        public bool Visible { get; set; }

        /// <summary>
        /// The panel's characters, one string for each line, each char a code of the character set.
        /// </summary>
        public abstract String[] GetLines(OSDDataSource oData);

        /// <summary>
        /// Starts at 1 so that a panel with only empty lines still covers one cell; the horizon
        /// gives 14 and the compass 9.
        /// </summary>
        internal int Width(OSDDataSource oData)
        {
            int iWidth = 1;
            foreach (String strLine in GetLines(oData))
                iWidth = Math.Max(iWidth, strLine.Length);
            return iWidth;
        }

        protected static String Scaled(int iValue, float fConv, String strUnit)
        {
            // Math.Round rounds a half to the even neighbour: a value of 25 with factor 0.5 gives
            // 12.5 and shows as 12, while 100 with factor 3.28 shows as 328.
            return ((int)Math.Round(iValue * fConv)).ToString() + strUnit;
        }
    }

    public class PanelNumsat : Panel
    {
        public PanelNumsat(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 0; } }
        /// <summary>
        /// PadLeft(2) keeps the panel five cells wide for one-digit counts, so 7 shows as "SAT 7"
        /// and 12 as "SAT12".
        /// </summary>
        public override String[] GetLines(OSDDataSource oData) { return new String[] { "SAT" + oData.Numsat.ToString().PadLeft(2) }; }
    }

    public class PanelHome : Panel
    {
        public PanelHome(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 1; } }
        public override String[] GetLines(OSDDataSource oData) { return new String[] { "H^" }; }
    }

    public class PanelHorizon : Panel
    {
        public PanelHorizon(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 2; } }

        /// <summary>
        /// 14 columns by 5 lines; the horizon line is shifted by the pitch and tilted by the roll.
        /// </summary>
        public override String[] GetLines(OSDDataSource oData)
        {
            char[][] aLines = new char[5][];
            for (int iLine = 0; iLine < 5; iLine++)
                aLines[iLine] = new String(' ', 14).ToCharArray();
            for (int iCol = 0; iCol < 14; iCol++)
            {
                double dblLine = 2 + oData.Pitch / 10.0 + Math.Tan(oData.Roll * Math.PI / 180.0) * (iCol - 6.5) * 12.0 / 18.0;
                int iLine = (int)Math.Round(dblLine);
                // Points above or below the five lines are left out, not pushed to an edge.
                if (iLine >= 0 && iLine < 5)
                    aLines[iLine][iCol] = '-';
            }
            String[] astrLines = new String[5];
            for (int iLine = 0; iLine < 5; iLine++)
                astrLines[iLine] = new String(aLines[iLine]);
            return astrLines;
        }
    }

    public class PanelAltitude : Panel
    {
        public PanelAltitude(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 3; } }
        public override String[] GetLines(OSDDataSource oData) { return new String[] { "A" + Scaled(oData.Altitude, oData.DistConv, oData.DistMetric) }; }
    }

    public class PanelSpeed : Panel
    {
        public PanelSpeed(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 4; } }
        public override String[] GetLines(OSDDataSource oData) { return new String[] { "S" + Scaled(0, oData.SpeedConv, oData.SpeedMetric) }; }
    }

    public class PanelHomeDist : Panel
    {
        public PanelHomeDist(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 5; } }
        public override String[] GetLines(OSDDataSource oData) { return new String[] { "H" + Scaled(oData.Home_Distance, oData.DistConv, oData.DistMetric) }; }
    }

    public class PanelVario : Panel
    {
        public PanelVario(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 6; } }

        /// <summary>
        /// One column of 5 lines; the mark climbs with the climb rate (a line for each 50).
        /// </summary>
        public override String[] GetLines(OSDDataSource oData)
        {
            int iMark = 2 - Math.Max(-2, Math.Min(2, oData.Climb_Rate / 50));
            String[] astrLines = new String[5];
            for (int iLine = 0; iLine < 5; iLine++)
                astrLines[iLine] = (iLine == iMark) ? ">" : "|";
            return astrLines;
        }
    }

    public class PanelBattery : Panel
    {
        public PanelBattery(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 7; } }
        public override String[] GetLines(OSDDataSource oData) { return new String[] { "BAT 100%" }; }
    }

    public class PanelPitch : Panel
    {
        public PanelPitch(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 8; } }
        public override String[] GetLines(OSDDataSource oData) { return new String[] { "P" + oData.Pitch.ToString() }; }
    }

    public class PanelRoll : Panel
    {
        public PanelRoll(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 9; } }
        public override String[] GetLines(OSDDataSource oData) { return new String[] { "R" + oData.Roll.ToString() }; }
    }

    public class PanelTemperature : Panel
    {
        public PanelTemperature(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 10; } }
        /// <summary>
        /// The only numeric panel without a leading letter; the unit string follows the number.
        /// </summary>
        public override String[] GetLines(OSDDataSource oData) { return new String[] { Scaled(oData.Temperature, oData.TempConv, oData.TempMetric) }; }
    }

    public class PanelCompass : Panel
    {
        public PanelCompass(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 11; } }
        public override String[] GetLines(OSDDataSource oData) { return new String[] { "W...N...E", "    ^    " }; }
    }

    public class PanelClimbRate : Panel
    {
        public PanelClimbRate(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 12; } }
        /// <summary>
        /// The climb rate uses the speed factor and speed unit.
        /// </summary>
        public override String[] GetLines(OSDDataSource oData) { return new String[] { "V" + Scaled(oData.Climb_Rate, oData.SpeedConv, oData.SpeedMetric) }; }
    }

    public class PanelCallsign : Panel
    {
        public PanelCallsign(int iCol, int iLine, bool fVisible) : base(iCol, iLine, fVisible) { }
        public override int Index { get { return 13; } }
        public override String[] GetLines(OSDDataSource oData) { return new String[] { "CALLSIGN" }; }
    }
}
