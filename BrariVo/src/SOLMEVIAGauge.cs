/*
 * Draws an integer value as a tick gauge in one of three styles: a row or column of bars, a round
 * dial with a 270-degree sweep, or a full-circle HUD dial whose needle crosses the centre. Each
 * property setter stores its field and calls Invalidate, and size or padding changes do the same,
 * so every change ends in a repaint through the Paint handler wired in InitializeComponent. That
 * handler uses the bar style unless Round is set, and the HUD style only when Hud is set as well.
 * Each style splits Min..Max into Ticks equal slices and walks them upward from Min, lighting the
 * slice that holds Value, optionally the slices between zero and Value, and the slice that holds
 * zero.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BrariVo {
	public class SOLMEVIAGauge : UserControl {
		private int iValue = 0;
		/// <summary>
		/// With the defaults, 31 slices span -127..127, so each slice is 254 / 31, about 8.19 units
		/// wide.
		/// </summary>
		private int iTicks = 31;
		private int iMin = -127;
		private int iMax = 127;
		/// <summary>
		/// Read only by the bar painter; the round styles ignore it.
		/// </summary>
		private bool fHorizontal = true;		
		private bool fRange = false;
		private bool fRound = false;
		/// <summary>
		/// Has an effect only while fRound is true.
		/// </summary>
		private bool fHud = false;
		private bool fMarkZero = true;
		/// <summary>
		/// The constructor replaces this default with Lime through GlowColor.
		/// </summary>
		private Color colorGlow = Color.PaleGoldenrod;
		private Color colorZero = Color.Red;
		private IContainer components = null;

		public SOLMEVIAGauge() {
			InitializeComponent();
			// Paints into an offscreen buffer first, so frequent Value updates do not flicker.
			DoubleBuffered = true;
			BackColor = Color.Black;
			ForeColor = Color.ForestGreen;
			GlowColor = Color.Lime;
		}

		/// <summary>
		/// A zero Ticks makes every painter return before drawing anything.
		/// </summary>
		public int Ticks {
			get { return iTicks; }
			set { iTicks = value; Invalidate(); }
		}
		public bool Horizontal {
			get { return fHorizontal; }
			set { fHorizontal = value; Invalidate(); }
		}
		public bool Round {
			get { return fRound; }
			set { fRound = value; Invalidate(); }
		}
		public bool Hud {
			get { return fHud; }
			set { fHud = value; Invalidate(); }
		}
		public bool MarkRange {
			get { return fRange; }
			set { fRange = value; Invalidate(); }
		}		
		public bool MarkZero {
			get { return fMarkZero; }
			set { fMarkZero = value; Invalidate(); }
		}
		/// <summary>
		/// Not clamped to Min..Max; in bar mode a value below Min or above Max falls in no slice,
		/// so no slice glows for it.
		/// </summary>
		public int Value {
			get { return iValue; }
			set { iValue = value; Invalidate(); }
		}
		public int Min {
			get { return iMin; }
			set { iMin = value; Invalidate(); }
		}
		public int Max {
			get { return iMax; }
			set { iMax = value; Invalidate(); }
		}
		public Color GlowColor {
			get { return colorGlow; }
			set { colorGlow = value; Invalidate(); }
		}		
		public Color ZeroColor {
			get { return colorZero; }
			set { colorZero = value; Invalidate(); }
		}

		/// <summary>
		/// Lays out Ticks equal cells along the padded width or height. Cell i covers the values
		/// [baseV, baseV + step), and its fill colour is chosen in this order: the value cell in
		/// GlowColor, then range or ForeColor, then the zero overlay.
		/// </summary>
		private void SOLMEVIAGauge_PaintBar(object sender, PaintEventArgs e) {
			Graphics g = e.Graphics;
			if (iTicks == 0) return;					// Nothing to draw			
			Pen pen1 = new Pen(ForeColor);
			SolidBrush brush1 = new SolidBrush(ForeColor);
			SolidBrush brushGlow = new SolidBrush(GlowColor); 
			SolidBrush brushZero = new SolidBrush(ZeroColor); 
			bool fGlow = false;
			
			int range = iMax - iMin;						// Range of slider
			// A float, so a range that does not divide evenly still spreads across all ticks: 254
			// / 31 gives about 8.19.
			float step = (float)range / iTicks;				// How much does gauge increments?

			// HORIZONTAL DRAWING			
			if (fHorizontal) {
				// Integer division leaves a remainder, which spacing splits on both sides. Width
				// 200 with padding 3 gives 194 / 31 = 6, leaving 194 - 186 = 8, so spacing is 4.
				int stick = (Width - Padding.Horizontal) / iTicks;											// Tick width
				int spacing = (Width - Padding.Horizontal - iTicks * stick) / 2;							// Horizontal centering of ticks

				float baseV = iMin;																			// Minimum value of gauge				
				for (int i = 0; i < iTicks; i++) {															// Parse through all ticks		
					// Half-open test, so a value on a boundary belongs to the higher cell. With
					// the defaults, Value 0 lands in cell 15, which covers about -4.1 to 4.1.
					if (iValue >= baseV && iValue < baseV + step) {
						// stick * 9 / 10 is integer math, so a stick of 6 gives 54 / 10 = 5 pixels
						// and leaves a gap. Math.Max keeps each bar at least 2 pixels wide.
						g.FillRectangle(brushGlow, Padding.Left + spacing + i * stick, Padding.Top, Math.Max(stick * 9/10, 2), Height - Padding.Vertical);
					}
					else {
						// Check for range
						if (fRange) {
							// A positive Value lights the cells that start between 0 and Value. A
							// negative Value lights the cells that start at or below 0 and end
							// above Value. When MarkRange is off, fGlow keeps its initial false.
							if (iValue > 0 && baseV >= 0 && baseV <= iValue) fGlow = true;
							else if (iValue < 0 && baseV <= 0 && baseV + step > iValue) fGlow = true;
							else fGlow = false;
						}

						// The zero cell is filled again afterwards in ZeroColor and covers this
						// fill. The value cell never reaches that overlay, so the value cell
						// always shows GlowColor.
						if (fGlow) g.FillRectangle(brushGlow, Padding.Left + spacing + i * stick, Padding.Top, Math.Max(stick * 9/10, 2), Height - Padding.Vertical);
						else g.FillRectangle(brush1, Padding.Left + spacing + i * stick, Padding.Top, Math.Max(stick * 9/10, 2), Height - Padding.Vertical);

						// Check for zero
						if (fMarkZero && 0 >= baseV && 0 < baseV + step) g.FillRectangle(brushZero, Padding.Left + spacing + i * stick, Padding.Top, Math.Max(stick * 9/10, 2), Height - Padding.Vertical);
					}

					// The bounds accumulate in float instead of being computed as iMin + i * step.
					baseV += step;
				}
			}

			// VERTICAL DRAWING
			else {
				// i grows downward, so the Min end of the column is at the top and Max is at the
				// bottom.
				int stick = (Height - Padding.Vertical) / iTicks;											// Tick height
				int spacing = (Height - Padding.Vertical - iTicks * stick) / 2;								// Vertical centering of ticks

				float baseV = iMin;																			// Minimum value of gauge					
				for (int i = 0; i < iTicks; i++) {															// Parse through all ticks
					if (iValue >= baseV && iValue < baseV + step) {
						// Each bar is 6/10 of the cell height, in integer math, and at least 2
						// pixels.
						g.FillRectangle(brushGlow, Padding.Left, Padding.Top + spacing + i * stick, Width - Padding.Horizontal, Math.Max(stick * 6/10, 2));
					}
					else {
						// Check for range
						if (fRange) {
							if (iValue > 0 && baseV >= 0 && baseV <= iValue) fGlow = true;
							else if (iValue < 0 && baseV <= 0 && baseV + step > iValue) fGlow = true;
							else fGlow = false;
						}

						if (fGlow) g.FillRectangle(brushGlow, Padding.Left, Padding.Top + spacing + i * stick, Width - Padding.Horizontal, Math.Max(stick * 6/10, 2));
						else g.FillRectangle(brush1, Padding.Left, Padding.Top + spacing + i * stick, Width - Padding.Horizontal, Math.Max(stick * 6/10, 2));

						// Check for zero
						if (fMarkZero && 0 >= baseV && 0 < baseV + step) g.FillRectangle(brushZero, Padding.Left, Padding.Top + spacing + i * stick, Width - Padding.Horizontal, Math.Max(stick * 6/10, 2));
					}

					baseV += step;
				}
			}

			// Release drawing resources
			pen1.Dispose();
			brush1.Dispose();
			brushGlow.Dispose();
			brushZero.Dispose();
		}

		/// <summary>
		/// Compresses a 0..360 input into a 270-degree arc starting at 130 degrees. Input 0 gives
		/// 130 degrees (lower left, because screen y points down), input 180 gives 265 degrees
		/// (just left of straight up), and input 360 gives 400, which is 40 degrees (lower right).
		/// </summary>
		private float ToRad(float fAngle) {
			return (float)(Math.PI / 180.0 * (fAngle * 0.75f + 130));
		}

		/// <summary>
		/// Plain degrees-to-radians conversion with no offset, so 0 points right and angles turn
		/// clockwise on screen.
		/// </summary>
		private float ToRad2(float fAngle) {
			return (float)(Math.PI / 180.0 * fAngle);
		}

		/// <summary>
		/// Draws a dial whose ticks, labels and needle positions all pass through ToRad, so Min
		/// sits at the lower left and Max at the lower right. Slice i starts at the value baseV and
		/// at the angle i * step.
		/// </summary>
		private void SOLMEVIAGauge_PaintRound(object sender, PaintEventArgs e) {
			Graphics g = e.Graphics;
			Pen pen1, penGreen, penRed;
			if (iTicks == 0) return;					// Nothing to draw
			SolidBrush brush1 = new SolidBrush(ForeColor);
			SolidBrush brushZero = new SolidBrush(ZeroColor);
			int d1;
			float d2;
			bool fGlow = false;

			// Integer division ties the stroke to the control width: a width of 200 gives 4-pixel
			// pens.
			pen1 = new Pen(ForeColor, Width / 50);
			penGreen = new Pen(GlowColor, Width / 50);
			penRed = new Pen(ZeroColor, Width / 50);

			g.SmoothingMode = SmoothingMode.AntiAlias;
			
			d1 = iMax - iMin;							// Range of slider
			d2 = (float)d1 / iTicks;                    // How much does gauge increments?
			// Spreads the ticks over 360 before ToRad scales them, so they really span 270
			// degrees.
			float step = 360f / iTicks;					// Angle of ticks in circle

			float baseV = iMin;

			// Always filled black, whatever BackColor is.
			g.FillEllipse(Brushes.Black, Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);			// Draw circle

			// Midpoint between the padded left and right edges: Width 200 with padding 3 gives
			// (197 + 3) / 2 = 100, and then rX is 97.
			int cX = (Width - Padding.Right + Padding.Left) / 2;												// Center of the circle
			int cY = (Height - Padding.Bottom + Padding.Top) / 2;												
			int cX1, cY1, cX2, cY2;
			int rX = cX - Padding.Left;																			// Radius of the circle
			int rY = cY - Padding.Top;

			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			baseV = iMin;
			// Runs Ticks + 1 times, so both the Min end and the Max end get a mark and a label.
			for (int i = 0; i <= iTicks; i++) {
				cX1 = cX + (int)(Math.Cos(ToRad(i * step)) * rX);												// First coordinate: Circumference of circle
				cY1 = cY + (int)(Math.Sin(ToRad(i * step)) * rY);
				cX2 = cX + (int)(Math.Cos(ToRad(i * step)) * (rX - rX / 10));									// Second coordinate: Slightly towards center
				cY2 = cY + (int)(Math.Sin(ToRad(i * step)) * (rY - rY / 10));

				// Check for range
				if (fRange) {
					// Unlike the bar painter, the negative branch here accepts a slice whose upper
					// edge exactly equals Value.
					if (iValue > 0 && baseV >= 0 && baseV <= iValue) fGlow = true;
					else if (iValue < 0 && baseV <= 0 && baseV + d2 >= iValue) fGlow = true;
					else fGlow = false;
				}

				// Draw line between coords
				if (fGlow) g.DrawLine(penGreen, cX1, cY1, cX2, cY2);
				else g.DrawLine(pen1, cX1, cY1, cX2, cY2);

				// Check for zero
				if (fMarkZero && 0 >= baseV && 0 < baseV + d2) g.DrawLine(penRed, cX1, cY1, cX2, cY2);
								
				// Labels sit at three quarters of the radius. The int cast truncates toward zero,
				// so -118.8 prints as -118.
				cX2 = cX + (int)(Math.Cos(ToRad(i * step)) * (rX - rX / 4));									// Slightly further towards center (for text)
				cY2 = cY + (int)(Math.Sin(ToRad(i * step)) * (rY - rY / 4));
				g.DrawString(((int)baseV).ToString(), Font, brush1, cX2, cY2, sf);
								

				baseV += d2;
			}

			// Needle
			baseV = (float)(iValue - iMin) / d1 * 360;
			// The needle angle is Value's fraction of the range times 360, then ToRad scales it.
			// With the defaults, Value 0 gives 127 / 254 * 360 = 180, which becomes 265 degrees,
			// nearly straight up.
			cX1 = cX + (int)(Math.Cos(ToRad(baseV)) * (rX - rX / 8));											// Circumference towards needle value
			cY1 = cY + (int)(Math.Sin(ToRad(baseV)) * (rY - rY / 8));			
			g.DrawLine(penGreen, cX1, cY1, cX, cY);
			// A ZeroColor disc of diameter rX / 5 is drawn over the needle's centre end.
			g.FillEllipse(brushZero, cX - rX / 10, cY - rY / 10, rX / 5, rY / 5);								// The pivot point

			// Draw circle
			g.DrawEllipse(pen1, Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);

			// Release drawing resources
			pen1.Dispose();
			brush1.Dispose();
			penGreen.Dispose();
			penRed.Dispose();
			brushZero.Dispose();
			sf.Dispose();
		}

		/// <summary>
		/// Same slicing as the round dial, but over a full circle through ToRad2, with a needle
		/// that runs through the centre.
		/// </summary>
		private void SOLMEVIAGauge_PaintHud(object sender, PaintEventArgs e) {
			Graphics g = e.Graphics;
			Pen pen1, penGreen, penRed;
			if (iTicks == 0) return;					// Nothing to draw
			SolidBrush brush1 = new SolidBrush(ForeColor);
			SolidBrush brushZero = new SolidBrush(ZeroColor);
			int d1;
			float d2;
			bool fGlow = false;

			pen1 = new Pen(ForeColor, Width / 50);
			penGreen = new Pen(GlowColor, Width / 50);
			penRed = new Pen(ZeroColor, Width / 50);

			g.SmoothingMode = SmoothingMode.AntiAlias;

			d1 = iMax - iMin;							// Range of slider
			d2 = (float)d1 / iTicks;                    // How much does gauge increments?
			float step = 360f / iTicks;					// Angle of ticks in circle

			float baseV = iMin;

			g.FillEllipse(Brushes.Black, Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);			// Draw circle

			int cX = (Width - Padding.Right + Padding.Left) / 2;												// Center of the circle
			int cY = (Height - Padding.Bottom + Padding.Top) / 2;
			int cX1, cY1, cX2, cY2;
			int rX = cX - Padding.Left;																			// Radius of the circle
			int rY = cY - Padding.Top;

			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			baseV = iMin;
			for (int i = 0; i <= iTicks; i++) {
				// Tick 0 points right, and the ticks run clockwise around the whole circle.
				cX1 = cX + (int)(Math.Cos(ToRad2(i * step)) * rX);												// First coordinate: Circumference of circle
				cY1 = cY + (int)(Math.Sin(ToRad2(i * step)) * rY);
				cX2 = cX + (int)(Math.Cos(ToRad2(i * step)) * (rX - rX / 10));									// Second coordinate: Slightly towards center
				cY2 = cY + (int)(Math.Sin(ToRad2(i * step)) * (rY - rY / 10));

				// Check for range
				if (fRange) {
					if (iValue > 0 && baseV >= 0 && baseV <= iValue) fGlow = true;
					else if (iValue < 0 && baseV <= 0 && baseV + d2 >= iValue) fGlow = true;
					else fGlow = false;
				}

				// Draw line between coords
				if (fGlow) g.DrawLine(penGreen, cX1, cY1, cX2, cY2);
				else g.DrawLine(pen1, cX1, cY1, cX2, cY2);

				// Check for zero
				if (fMarkZero && 0 >= baseV && 0 < baseV + d2) g.DrawLine(penRed, cX1, cY1, cX2, cY2);

				cX2 = cX + (int)(Math.Cos(ToRad2(i * step)) * (rX - rX / 4));									// Slightly further towards center (for text)
				cY2 = cY + (int)(Math.Sin(ToRad2(i * step)) * (rY - rY / 4));
				// At 360 degrees the last mark lands on tick 0, so its label is skipped to avoid
				// printing two values on the same spot.
				if (i != iTicks) g.DrawString(((int)baseV).ToString(), Font, brush1, cX2, cY2, sf);

				baseV += d2;
			}

			// Needle
			baseV = (float)(iValue - iMin) / d1 * 360;
			cX1 = cX + (int)(Math.Cos(ToRad2(baseV)) * (rX - rX / 8));											// Circumference towards needle value
			cY1 = cY + (int)(Math.Sin(ToRad2(baseV)) * (rY - rY / 8));
			// Mirrors the needle tip through the centre, so the line spans the full diameter.
			cX2 = cX - (int)(Math.Cos(ToRad2(baseV)) * (rX - rX / 8));
			cY2 = cY - (int)(Math.Sin(ToRad2(baseV)) * (rY - rY / 8));
			g.DrawLine(penGreen, cX1, cY1, cX2, cY2);
			g.FillEllipse(brushZero, cX - rX / 10, cY - rY / 10, rX / 5, rY / 5);								// The pivot point

			// Draw circle
			g.DrawEllipse(pen1, Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);

			// Release drawing resources
			pen1.Dispose();
			brush1.Dispose();
			penGreen.Dispose();
			penRed.Dispose();
			brushZero.Dispose();
			sf.Dispose();
		}

		/// <summary>
		/// Round takes priority over Horizontal, and Hud is checked only when Round is set.
		/// </summary>
		private void SOLMEVIAGauge_Paint(object sender, PaintEventArgs e) {
			if (!fRound) SOLMEVIAGauge_PaintBar(sender, e);				// Bar graph drawing mode
			else if (!fHud) SOLMEVIAGauge_PaintRound(sender, e);			// Round gauge drawing mode
			else SOLMEVIAGauge_PaintHud(sender, e);						// HUD drawing mode
		}

		/// <summary>
		/// Padding moves every tick, so the control must repaint.
		/// </summary>
		private void SOLMEVIAGauge_PaddingChanged(object sender, EventArgs e) {
			Invalidate();
		}

		/// <summary>
		/// Tick sizes depend on Width and Height, so a resize needs a full repaint.
		/// </summary>
		private void SOLMEVIAGauge_SizeChanged(object sender, EventArgs e) {
			Invalidate();
		}

		/// <summary>
		/// Releases the designer container, if one was created, before the base control is
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Paint, PaddingChanged and SizeChanged handlers are attached only here, so the
		/// control draws nothing unless the constructor runs this method.
		/// </summary>
		private void InitializeComponent() {
			SuspendLayout();
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Name = "SOLMEVIAGauge";
			Padding = new Padding(3);
			Paint += new PaintEventHandler(SOLMEVIAGauge_Paint);
			PaddingChanged += new EventHandler(SOLMEVIAGauge_PaddingChanged);
			SizeChanged += new EventHandler(SOLMEVIAGauge_SizeChanged);
			ResumeLayout(false);
		}
	}
}
