using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;

namespace pccck {
	public struct pointD {
		public double x;
		public double y;
	}

	public partial class SOLMEVIACockpit : UserControl {
		public SOLMEVIACockpit(){
			InitializeComponent();
			oNavObjects = new System.Collections.ArrayList(10);
		}

		/// <summary>
		/// Expects a comma-separated image property string whose first field is "GEO-Information",
		/// followed by four "y:x" pairs. Returns false on any read or parse error and leaves picbox
		/// unchanged.
		/// </summary>
		public bool LoadImage(string strImagePath){

			Image oImage = null;
			try {
				oImage = Image.FromFile(strImagePath);
				// Only the property with id 37510 is read. If the file lacks it, the image is
				// still shown, but the corner coordinates keep their previous values.
				foreach (var pItem in oImage.PropertyItems) {
					if (pItem.Id == 37510) {
						// If a field or a ':' part is missing,
						// IndexOutOfRange is thrown, and the catch turns it
						// into false.
						String strOut = System.Text.Encoding.ASCII.GetString(pItem.Value);
						// Under Mono, libgdiplus (through libexif) puts the
						// EXIF character code before the text.
						if (strOut.StartsWith("ASCII\0\0\0"))
							strOut = strOut.Substring(8);
						string[] strInfo = strOut.Split(',');
						if (strInfo[0] != "GEO-Information") {
							MessageBox.Show("Fehler: Dieses JPG enthält keine GEO-Informationen!");
							oImage.Dispose();
							return false;
						}
						string[] strUL = strInfo[1].Split(':');
						// Invariant culture makes '.' the decimal separator
						// regardless of the user's locale.
						double dblULy = Convert.ToDouble(strUL[0], System.Globalization.CultureInfo.InvariantCulture);
						double dblULx = Convert.ToDouble(strUL[1], System.Globalization.CultureInfo.InvariantCulture);
						string[] strRU = strInfo[2].Split(':');
						double dblRUy = Convert.ToDouble(strRU[0], System.Globalization.CultureInfo.InvariantCulture);
						double dblRUx = Convert.ToDouble(strRU[1], System.Globalization.CultureInfo.InvariantCulture);
						string[] strLO = strInfo[3].Split(':');
						double dblLOy = Convert.ToDouble(strLO[0], System.Globalization.CultureInfo.InvariantCulture);
						double dblLOx = Convert.ToDouble(strLO[1], System.Globalization.CultureInfo.InvariantCulture);
						string[] strLL = strInfo[4].Split(':');
						double dblLLy = Convert.ToDouble(strLL[0], System.Globalization.CultureInfo.InvariantCulture);
						double dblLLx = Convert.ToDouble(strLL[1], System.Globalization.CultureInfo.InvariantCulture);

						// Only the second and third pairs become the map
						// corners, and they are stored crosswise. The first
						// and fourth pairs are parsed but not used.
						ptCoordLo.y = dblRUy;
						ptCoordLo.x = dblRUx;
						ptCoordRu.y = dblLOy;
						ptCoordRu.x = dblLOx;
						// The copter starts at the image centre and its
						// target on the copter, so the first simulated step
						// has zero distance.
						ptCopter.x = ptCoordLo.x + ((ptCoordRu.x - ptCoordLo.x) / 2);
						ptCopter.y = ptCoordLo.y + ((ptCoordRu.y - ptCoordLo.y) / 2);
						ptTarget = ptCopter;
					}
				}
				if (m_oImage != null)
					m_oImage.Dispose();
				m_oImage = oImage;
				picbox.Image = m_oImage;
			}
			catch (Exception) {
				if (oImage != null)
					oImage.Dispose();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Converts meters to pixels using km per pixel along the image diagonal. Example: a 1 km
		/// diagonal on a 600x800 image (1000 px) gives 0.001 km/px, so 50 m becomes 50 px.
		/// fDistance and fBearing, which DistanceBetween overwrites, are kept as they were.
		/// </summary>
		internal double MetersToScreen(double dblMeters) {
			float fOldDistance = fDistance, fOldBearing = fBearing;
			//Compute Image diagonal in Kilometers
			double dblWidth = DistanceBetween(ptCoordLo, ptCoordRu);
			fDistance = fOldDistance;
			fBearing = fOldBearing;
			double dblWidth_pixel = m_oImage.Width;
			double dblHeight_pixel = m_oImage.Height;
			//Compute Kilometers per pixel along the image diagonal
			dblWidth /= Math.Sqrt(dblWidth_pixel * dblWidth_pixel + dblHeight_pixel * dblHeight_pixel);
			//Compute Pixels from input meters
			dblMeters = (dblMeters/1000.0) / dblWidth;
			return dblMeters;
		}

		/// <summary>
		/// This is a linear interpolation between the corners, with x as longitude and y as
		/// latitude. If both corners are equal, GeoToScreen divides by zero and yields Infinity or
		/// NaN rather than throwing.
		/// </summary>
		internal pointD ScreenToGeo(pointD p) {
			double xdiff = ptCoordRu.x - ptCoordLo.x;
			double ydiff = ptCoordRu.y - ptCoordLo.y;
			pointD geoP;
			geoP.x = ptCoordLo.x + (xdiff / m_oImage.Width) * p.x;
			geoP.y = ptCoordLo.y + (ydiff / m_oImage.Height) * p.y;
			return geoP;
		}
		internal pointD GeoToScreen(pointD p) {
			double xdiff = ptCoordRu.x - ptCoordLo.x;
			double ydiff = ptCoordRu.y - ptCoordLo.y;
			pointD screenP;
			screenP.x = (p.x - ptCoordLo.x) / xdiff * m_oImage.Width;
			screenP.y = (p.y - ptCoordLo.y) / ydiff * m_oImage.Height;
			return screenP;
		}
		private double radians(double degrees) {
			return Math.PI * degrees/180.0;
		}
		private double degrees(double rad){
			return rad / Math.PI * 180.0;
		}
		/// <summary>
		/// Uses the haversine formula and returns kilometres. It also stores the distance in metres
		/// in fDistance and the initial bearing in fBearing. The bearing is in degrees clockwise from
		/// north, within -180..180.
		/// </summary>
		private double DistanceBetween(pointD p1, pointD p2){
			const double R = 6371;                  // Radius of the earth in km 
			double dLat = radians(p2.y-p1.y);  // deg2rad below 
			double dLon = radians(p2.x-p1.x);
			double lat1 = radians(p1.y);
			double lat2 = radians(p2.y);

			double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Sin(dLon / 2) * Math.Sin(dLon / 2) * Math.Cos(lat1) * Math.Cos(lat2); 
			double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1-a)); 
			double d = R * c; // Distance in km 

			fDistance = (float)(d * 1000);

			double y = Math.Sin(dLon) * Math.Cos(lat2);
			double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon);
			double brg = degrees(Math.Atan2(y, x));
			fBearing = (float)brg;

			return d;
		}
		/// <summary>
		/// Turns the bearing relative to the heading into a step in pixels: x is sideways and y is
		/// forward. Distance is in metres, so each axis saturates at 20 px once its component
		/// exceeds 40 m (40 / 2 = 20).
		/// </summary>
		private void ComputeNickRoll() {

			//sine is value above horizon, cosine is value right of meridan
			float fHeadingDiff = fBearing - fCopterHeading;


			ptNickRoll.x = Math.Sin(radians(fHeadingDiff)) * fDistance / 2;
			if (ptNickRoll.x < -20)
				ptNickRoll.x = -20;
			else if (ptNickRoll.x > 20)
				ptNickRoll.x = 20;

			ptNickRoll.y = Math.Cos(radians(fHeadingDiff)) * fDistance / 2;
			if (ptNickRoll.y < -20)
				ptNickRoll.y = -20;
			else if (ptNickRoll.y > 20)
				ptNickRoll.y = 20;

		}

		private void FlyCopter(){
			pointD offset, fwd, side;
			// This difference uses fBearing from before the DistanceBetween call below, so yaw
			// lags one tick behind the position. The difference is taken the short way round.
			float fHeadingDiff = fBearing - fCopterHeading;
			if (fHeadingDiff > 180)
				fHeadingDiff -= 360;
			else if (fHeadingDiff < -180)
				fHeadingDiff += 360;
			DistanceBetween(ptCopter, ptTarget);

			// Each tick turns by a fifth of the difference, so a 100° gap becomes 20°. The heading
			// is then wrapped back into -180..180.
			if(fCanYaw) {
				//Torque delta computation for Yaw
				fCopterHeading += fHeadingDiff / 5.0f; //add some intertia

				//associate(s) to (-S):
				if (fCopterHeading > 180)
					fCopterHeading -= 360;
				else if (fCopterHeading < -180)
					fCopterHeading += 360;
			}

			ComputeNickRoll();
			// Heading 0 points up the screen, which is why forward is -y in screen coordinates.
			fwd.x = Math.Sin(radians(fCopterHeading));
			fwd.y = -Math.Cos(radians(fCopterHeading));
			side.x = Math.Cos(radians(fCopterHeading));
			side.y = Math.Sin(radians(fCopterHeading));

			// The step is applied in pixels and converted back to geo coordinates, so movement
			// speed depends on the image scale.
			offset = GeoToScreen(ptCopter);
			offset.x = offset.x + (fwd.x * ptNickRoll.y + side.x * ptNickRoll.x);
			offset.y = offset.y + (fwd.y * ptNickRoll.y + side.y * ptNickRoll.x);

			ptCopter = ScreenToGeo(offset);
			picbox.Invalidate();
		}

		private void picbox_MouseClick(object sender, MouseEventArgs e) {
			NavObject oNew;

			if (m_oImage == null)
				return;
			pointD ptMouse;

			ptMouse.x = e.Location.X;
			ptMouse.y = e.Location.Y;
			pointD geoP = ScreenToGeo(ptMouse);
			if(e.Button == MouseButtons.Left) {
				if (_editmode == EditMode.Waypoint) {
					oNew = new NavObjectWP();
					oNew.Parent = this;
					oNew.Longitude = geoP.x;
					oNew.Latitude = geoP.y;
					oNavObjects.Add(oNew);
					// The waypoint placed last is the target that the simulation flies to.
					ptTarget = geoP;
					picbox.Invalidate();
				}
				if (_editmode == EditMode.POI) {
					oNew = new NavObjectPOI();
					oNew.Parent = this;
					oNew.Longitude = geoP.x;
					oNew.Latitude = geoP.y;
					oNavObjects.Add(oNew);
					picbox.Invalidate();
				}
				// Any left click stops the simulation, even in Select mode.
				timer1.Enabled = false;
			}
		}

		public void SetCopterPos(double dblLat, double dblLon, float flHeading, float fDistanceToTarget, float fBearingToTarget, int GPSNick, int GPSRoll, float flGPSCourse) {
			ptCopter.x = dblLon;
			ptCopter.y = dblLat;
			fCopterHeading = flHeading;
			fDistance = fDistanceToTarget;
			fBearing = fBearingToTarget;

			iGPSNick = GPSNick;
			iGPSRoll = GPSRoll;
			flCourse = flGPSCourse;
			// Refresh repaints synchronously, unlike Invalidate.
			this.Refresh();
		}
		private void DrawCopter(Graphics g){
			pointD pCurr;
			Point pPix = new Point();
			pCurr = GeoToScreen(ptCopter);
			pPix.X = (int)Math.Round(pCurr.x);
			pPix.Y = (int)Math.Round(pCurr.y);
			// Each container isolates its transforms, so the next drawing starts from
			// untransformed coordinates again.
			GraphicsContainer window = g.BeginContainer();
			g.TranslateTransform(pPix.X, pPix.Y);
			g.ScaleTransform(1.5f, 1.5f);
			// RotateTransform takes degrees clockwise, the same sense as the heading. The red dot
			// marks the front.
			g.RotateTransform(fCopterHeading);
			g.FillRectangle(Brushes.Gray, -1, -8, 2, 16);
			g.DrawRectangle(Pens.White, -1, -8, 2, 16);
			g.FillRectangle(Brushes.Gray, -8, -1, 16, 2);
			g.DrawRectangle(Pens.White, -8, -1, 16, 2);
			g.DrawEllipse(Pens.Red, -2, -10, 4, 4);
			g.FillEllipse(Brushes.Red, -2, -10, 4, 4);
			g.DrawEllipse(Pens.Blue, -2, 6, 4, 4);
			g.FillEllipse(Brushes.Blue, -2, 6, 4, 4);
			g.DrawEllipse(Pens.Blue, -10, -2, 4, 4);
			g.FillEllipse(Brushes.Blue, -10, -2, 4, 4);
			g.DrawEllipse(Pens.Blue, 6, -2, 4, 4);
			g.FillEllipse(Brushes.Blue, 6, -2, 4, 4);

			// The nick and roll bars are drawn in pixels and scaled by 1.5 along with the
			// body.
			g.DrawLine(Pens.Red, 14, 0, 14, -iGPSNick);
			g.DrawLine(Pens.Lime, 0, 14, iGPSRoll, 14);

			g.EndContainer(window);

			window = g.BeginContainer();
			g.TranslateTransform(pPix.X, pPix.Y);
			g.RotateTransform(fBearing);
			float fDistanceQ = (float)MetersToScreen(fDistance);
			g.DrawLine(Pens.White, 0, 0, 0, -fDistanceQ);
			g.EndContainer(window);

			//draw GPS-Course
			window = g.BeginContainer();
			g.TranslateTransform(pPix.X, pPix.Y);
			g.RotateTransform(flCourse);
			g.DrawLine(Pens.Red, 0, -15, 0, -30);
			g.EndContainer(window);
		}

		private void DrawTarget(Graphics g){
			pointD pCurr;
			Point pPix = new Point();
			pCurr = GeoToScreen(ptTarget);
			pPix.X = (int)Math.Round(pCurr.x);
			pPix.Y = (int)Math.Round(pCurr.y);
			GraphicsContainer window = g.BeginContainer();
			g.TranslateTransform(pPix.X, pPix.Y);
			g.DrawEllipse(Pens.Blue, -2, -2, 4, 4);
			g.FillEllipse(Brushes.Blue, -2, -2, 4, 4);
			g.EndContainer(window);
		}

		private void DrawNavObjects(Graphics g) {
			foreach(NavObject oNav in oNavObjects) {
				oNav.Draw(g);
			}
		}

		private void picbox_Paint(object sender, PaintEventArgs e) {
			// Without an image there are no corners, so nothing is drawn.
			if (m_oImage == null)
				return;
			DrawCopter(e.Graphics);
			DrawTarget(e.Graphics);
			DrawNavObjects(e.Graphics);
		}

		private void timer1_Tick(object sender, EventArgs e) {
			FlyCopter();
		}

		/// <summary>
		/// Starts the simulation, which flies the copter toward the target until a left click.
		/// </summary>
		public void Simulate() {
			timer1.Enabled = true;
		}

		/// <summary>
		/// Removes the placed waypoints and POIs.
		/// </summary>
		public void ClearMap() {
			oNavObjects.Clear();
			picbox.Invalidate();
		}

		private void picbox_MouseMove(object sender, MouseEventArgs e) {
			// With an empty list the cursor is left as it was.
			foreach (NavObject oNav in oNavObjects) {
				if(oNav.HitTest(e.Location)) {
					this.Cursor = Cursors.Hand;
					break;
				}
				else{
					this.Cursor = Cursors.Default;
				}
			}
		}
		public EditMode Mode{
			get{
				return _editmode;
			}
			set{
				_editmode = value;
			}
		}
	}
}
