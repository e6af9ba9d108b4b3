using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace posedt
{
    /// <summary>
    /// Editor for the layout of one OSD screen: 30 columns by 16 lines (PAL) of 12x18 pixel
    /// characters of the MAX7456, drawn over a background image. Panels are selected with a click
    /// and moved cell by cell by dragging them.
    /// </summary>
    public class posdedt : UserControl
    {
        public const int COLUMNS = 30;
        public const int LINES = 16;
        public const int CHAR_WIDTH = 12;
        public const int CHAR_HEIGHT = 18;

        private List<String> oNames = new List<String>();
        private Dictionary<String, Panel> oPanels = new Dictionary<String, Panel>();
        private Bitmap[] aoCharset = new Bitmap[256];
        private Image oBackground;
        private String strSelected;
        private Point ptDragOffset;
        private bool fDragging;
        private Timer oAnimateTimer = new Timer();
        private int iAnimateStep;

        public event EventHandler SelectedItemChanged;
        public event EventHandler PanelMoved;

        public posdedt()
        {
            DoubleBuffered = true;
            BackColor = Color.DimGray;
            oAnimateTimer.Interval = 200;
            oAnimateTimer.Tick += new EventHandler(oAnimateTimer_Tick);

            String strImage = PCCMON.Properties.Settings.Default.OSDImage;
            if (!String.IsNullOrEmpty(strImage) && File.Exists(strImage))
                LoadImage(strImage);
        }

        public bool ShowGrid { get; set; }
        public OSDDataSource DataSource { get; set; }

        /// <summary>
        /// The name of the selected panel, null when none is selected.
        /// </summary>
        public String SelectedPanel
        {
            get { return strSelected; }
        }

        /// <summary>
        /// Reads a MAX7456 .mcm file: the line MAX7456, then 64 lines of 8 binary digits for each
        /// character. The first 54 bytes hold the 12x18 pixels, 2 bits each (00 black, 10 white,
        /// x1 transparent). Characters the file doesn't hold stay blank.
        /// </summary>
        public void LoadCharset(String strPath)
        {
            String[] astrLines = File.ReadAllLines(strPath);
            if (astrLines.Length == 0 || astrLines[0].Trim() != "MAX7456")
                throw new InvalidDataException("Keine MAX7456 Zeichensatzdatei: " + strPath);

            aoCharset = new Bitmap[256];
            for (int iChar = 0; iChar < 256 && 1 + (iChar + 1) * 64 <= astrLines.Length; iChar++)
            {
                Bitmap oGlyph = new Bitmap(CHAR_WIDTH, CHAR_HEIGHT, PixelFormat.Format32bppArgb);
                for (int iByte = 0; iByte < 54; iByte++)
                {
                    int bByte = Convert.ToInt32(astrLines[1 + iChar * 64 + iByte].Trim(), 2);
                    for (int iPixel = 0; iPixel < 4; iPixel++)
                    {
                        int iBits = (bByte >> (6 - iPixel * 2)) & 3;
                        int iIndex = iByte * 4 + iPixel;
                        if ((iBits & 1) == 0)
                            oGlyph.SetPixel(iIndex % CHAR_WIDTH, iIndex / CHAR_WIDTH, iBits == 2 ? Color.White : Color.Black);
                    }
                }
                aoCharset[iChar] = oGlyph;
            }
            Invalidate();
        }

        /// <summary>
        /// Shows the image behind the screen and keeps its path in the settings, so that it is
        /// shown again at the next start.
        /// </summary>
        public void LoadImage(String strPath)
        {
            // Copied into a 32 bit bitmap: libgdiplus leaves a 24 bit image undrawn in a
            // double-buffered control that is not larger than the image.
            using (Image oImage = Image.FromFile(strPath))
                oBackground = new Bitmap(oImage);
            PCCMON.Properties.Settings.Default.OSDImage = strPath;
            Invalidate();
        }

        public void AddPanel(String strName, Panel oPanel)
        {
            oNames.Add(strName);
            oPanels[strName] = oPanel;
            Invalidate();
        }

        public Panel GetPanel(String strName)
        {
            Panel oPanel;
            oPanels.TryGetValue(strName, out oPanel);
            return oPanel;
        }

        /// <summary>
        /// Handed on with PanelMoved, as a move is. A name not added yet is passed over: the panel
        /// list checks its new item before Form1.AddPanel adds the panel here.
        /// </summary>
        public void ShowHidePanel(String strName, bool fShow)
        {
            Panel oPanel = GetPanel(strName);
            if (oPanel != null)
            {
                oPanel.Visible = fShow;
                if (PanelMoved != null)
                    PanelMoved(oPanel, EventArgs.Empty);
            }
            Invalidate();
        }

        public void SelectPanel(String strName)
        {
            strSelected = strName;
            Invalidate();
        }

        public void MovePanel(String strName, int iCol, int iLine)
        {
            Panel oPanel = GetPanel(strName);
            oPanel.Col = iCol;
            oPanel.Line = iLine;
            Invalidate();
        }

        /// <summary>
        /// Varies the sample values of the data source on a timer, so that the panels change.
        /// </summary>
        public void Animate(bool fAnimate)
        {
            oAnimateTimer.Enabled = fAnimate;
        }

        private void oAnimateTimer_Tick(object sender, EventArgs e)
        {
            iAnimateStep++;
            double dblPhase = iAnimateStep * 0.2;
            DataSource.Pitch = (int)(Math.Sin(dblPhase) * 20);
            DataSource.Roll = (int)(Math.Cos(dblPhase * 0.7) * 30);
            DataSource.Climb_Rate = (int)(Math.Sin(dblPhase * 0.5) * 120);
            DataSource.Altitude = Math.Max(0, DataSource.Altitude + DataSource.Climb_Rate / 20);
            DataSource.Home_Distance = (DataSource.Home_Distance + 3) % 1000;
            DataSource.Numsat = 4 + (iAnimateStep / 10) % 8;
            DataSource.Temperature = 20 + (iAnimateStep / 5) % 10;
            Invalidate();
        }

        private float CellScale
        {
            get { return Math.Max(0.1f, Math.Min((float)ClientSize.Width / (COLUMNS * CHAR_WIDTH), (float)ClientSize.Height / (LINES * CHAR_HEIGHT))); }
        }

        private Rectangle PanelCells(Panel oPanel)
        {
            return new Rectangle(oPanel.Col, oPanel.Line, oPanel.Width(DataSource), oPanel.GetLines(DataSource).Length);
        }

        private Point CellAt(Point ptMouse)
        {
            return new Point((int)Math.Floor(ptMouse.X / CellScale / CHAR_WIDTH), (int)Math.Floor(ptMouse.Y / CellScale / CHAR_HEIGHT));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.ScaleTransform(CellScale, CellScale);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

            Rectangle rcScreen = new Rectangle(0, 0, COLUMNS * CHAR_WIDTH, LINES * CHAR_HEIGHT);
            if (oBackground != null)
                g.DrawImage(oBackground, rcScreen);
            else
                g.FillRectangle(Brushes.SteelBlue, rcScreen);

            if (ShowGrid)
            {
                for (int iCol = 0; iCol <= COLUMNS; iCol++)
                    g.DrawLine(Pens.DarkGray, iCol * CHAR_WIDTH, 0, iCol * CHAR_WIDTH, rcScreen.Height);
                for (int iLine = 0; iLine <= LINES; iLine++)
                    g.DrawLine(Pens.DarkGray, 0, iLine * CHAR_HEIGHT, rcScreen.Width, iLine * CHAR_HEIGHT);
            }

            if (DataSource == null)
                return;

            foreach (String strName in oNames)
            {
                Panel oPanel = oPanels[strName];
                if (!oPanel.Visible)
                    continue;

                String[] astrLines = oPanel.GetLines(DataSource);
                for (int iLine = 0; iLine < astrLines.Length; iLine++)
                {
                    for (int iCol = 0; iCol < astrLines[iLine].Length; iCol++)
                    {
                        Bitmap oGlyph = aoCharset[astrLines[iLine][iCol] & 0xFF];
                        if (oGlyph != null)
                            g.DrawImage(oGlyph, (oPanel.Col + iCol) * CHAR_WIDTH, (oPanel.Line + iLine) * CHAR_HEIGHT, CHAR_WIDTH, CHAR_HEIGHT);
                    }
                }

                if (strName == strSelected)
                {
                    Rectangle rcCells = PanelCells(oPanel);
                    using (Pen oPen = new Pen(Color.Yellow, 2))
                        g.DrawRectangle(oPen, rcCells.X * CHAR_WIDTH, rcCells.Y * CHAR_HEIGHT, rcCells.Width * CHAR_WIDTH, rcCells.Height * CHAR_HEIGHT);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Point ptCell = CellAt(e.Location);

            strSelected = null;
            // The panel added last is drawn on top, so it is hit first.
            for (int i = oNames.Count - 1; i >= 0 && DataSource != null; i--)
            {
                Panel oPanel = oPanels[oNames[i]];
                Rectangle rcCells = PanelCells(oPanel);
                if (oPanel.Visible && rcCells.Contains(ptCell))
                {
                    strSelected = oNames[i];
                    ptDragOffset = new Point(ptCell.X - oPanel.Col, ptCell.Y - oPanel.Line);
                    break;
                }
            }
            fDragging = (strSelected != null) && (e.Button == MouseButtons.Left);
            Invalidate();

            if (SelectedItemChanged != null)
                SelectedItemChanged(this, EventArgs.Empty);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!fDragging)
                return;

            Panel oPanel = oPanels[strSelected];
            Rectangle rcCells = PanelCells(oPanel);
            Point ptCell = CellAt(e.Location);
            int iCol = Math.Max(0, Math.Min(COLUMNS - rcCells.Width, ptCell.X - ptDragOffset.X));
            int iLine = Math.Max(0, Math.Min(LINES - rcCells.Height, ptCell.Y - ptDragOffset.Y));

            if (iCol != oPanel.Col || iLine != oPanel.Line)
            {
                oPanel.Col = iCol;
                oPanel.Line = iLine;
                Invalidate();
                if (PanelMoved != null)
                    PanelMoved(oPanel, EventArgs.Empty);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            fDragging = false;
        }
    }
}
