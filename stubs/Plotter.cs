// Stand-in for the outside plotter control (Slepov.WinForms.Plotter), which no registry serves.
// It keeps the added samples, one value for each channel, and draws them as a scrolling plot
// between Min and Max, the newest sample at the right edge.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Slepov.WinForms
{
    public class Plotter : Control
    {
        private readonly List<float[]> oSamples = new List<float[]>();

        public Plotter()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Black;
            Min = -200;
            Max = 200;
            DefaultColors = new Color[] { Color.Yellow, Color.Red, Color.Lime, Color.DeepSkyBlue, Color.Magenta, Color.Orange, Color.White, Color.Cyan };
        }

        public int Min { get; set; }
        public int Max { get; set; }
        public Color[] DefaultColors { get; set; }

        public void Add(float[] aValues)
        {
            oSamples.Add((float[])aValues.Clone());
            if (oSamples.Count > Math.Max(Width, 1))
                oSamples.RemoveRange(0, oSamples.Count - Math.Max(Width, 1));
            Invalidate();
        }

        public void Clear()
        {
            oSamples.Clear();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);

            float fRange = Math.Max(Max - Min, 1);
            for (int iLine = 0; iLine <= 4; iLine++)
                g.DrawLine(iLine == 2 ? Pens.Gray : Pens.DimGray, 0, Height * iLine / 4, Width, Height * iLine / 4);
            g.DrawString(Max.ToString(), Font, Brushes.Gray, 2, 2);
            g.DrawString(Min.ToString(), Font, Brushes.Gray, 2, Height - Font.Height - 2);

            int iFirstX = Width - oSamples.Count;
            for (int iChannel = 0; iChannel < DefaultColors.Length; iChannel++)
            {
                using (Pen oPen = new Pen(DefaultColors[iChannel]))
                {
                    PointF ptLast = PointF.Empty;
                    for (int i = 0; i < oSamples.Count; i++)
                    {
                        if (iChannel >= oSamples[i].Length)
                            break;
                        PointF pt = new PointF(iFirstX + i, (Max - oSamples[i][iChannel]) / fRange * Height);
                        if (i > 0)
                            g.DrawLine(oPen, ptLast, pt);
                        ptLast = pt;
                    }
                }
            }
        }
    }
}
