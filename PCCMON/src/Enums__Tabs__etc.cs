/*
 * Holds shared enums with explicit 0/1 values, a holder for the tab name given in Tab(...) on grid
 * properties, and the integer clamp used by the mixer setters.
 */
using System;

namespace PCCMON
{
    internal enum VideoMode : int
    {
        NTSC = 0x00,
        PAL = 0x01,
    }

    internal enum MetricSystem : int
    {
        Metrisch = 0x00,
        Imperial = 0x01
    }

    public enum FLIGHTMODE : int
    {
        Aus = 0x00,
        Ein = 0x01
    }

    internal class TabAttribute
    {
      string strTabClass;

      internal TabAttribute(string str)
      {
        strTabClass = str;
      }
    }

    internal class Limiter
    {
        /// <summary>
        /// Clamps to [iMin, iMax]: Limit(40, 0, 32) gives 32, and Limit(-5, 0, 32) gives 0.
        /// </summary>
        static internal int Limit(int iValue, int iMin, int iMax)
        {
            if (iValue > iMax)
            {
                iValue = iMax;
            }
            else if (iValue < iMin)
            {
                iValue = iMin;
            }
            return iValue;
        }

    }                                                    
}
