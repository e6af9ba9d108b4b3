/*
 * Holds map markers for the cockpit control, each storing a longitude and latitude that it turns
 * into pixels through its parent whenever it is drawn or hit. The base marker draws a small blue
 * dot. The POI and waypoint markers change its colour, and the waypoint also draws a radius
 * circle. A track keeps a list of plain markers and joins them with grey lines.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;

namespace pccck {
	/// <summary>
	/// Parent must be set before the object is drawn or hit, because the screen position is
	/// worked out by Parent.GeoToScreen each time, so it follows a map with other corners.
	/// </summary>
	public class NavObject{
		protected pointD	ptLocation;
		protected SOLMEVIACockpit oParent;
		public SOLMEVIACockpit Parent{
			get{ return oParent;}
			set { oParent = value; }
		}
		public double Longitude {
			get { return ptLocation.x; }
			set { ptLocation.x = value; }
		}
		public double Latitude {
			get { return ptLocation.y; }
			set { ptLocation.y = value; }
		}
		public pointD Location {
			get { return oParent.GeoToScreen(ptLocation); }
		}
		/// <summary>
		/// A hit needs the point within less than 3 px on each axis, so the hit area is a square
		/// box, not a circle.
		/// </summary>
		public virtual bool HitTest(Point ptHit) {
			return (Math.Abs(ptHit.X - Location.x) < 3 && Math.Abs(ptHit.Y - Location.y) < 3);
		}
		public virtual bool Click(Point ptHit, MouseEventArgs e) {
			return (Math.Abs(ptHit.X - Location.x) < 3 && Math.Abs(ptHit.Y - Location.y) < 3);
		}
		public virtual void Draw(Graphics g) {
			pointD pCurr;
			Point pPix = new Point();
			pCurr = oParent.GeoToScreen(ptLocation);
			// The position is rounded to whole pixels before the translation, so the 4 px dot is
			// centred on a pixel.
			pPix.X = (int)Math.Round(pCurr.x);
			pPix.Y = (int)Math.Round(pCurr.y);
			GraphicsContainer window = g.BeginContainer();
			g.TranslateTransform(pPix.X, pPix.Y);
			g.DrawEllipse(Pens.Blue, -2, -2, 4, 4);
			g.FillEllipse(Brushes.Blue, -2, -2, 4, 4);
			g.EndContainer(window);
		}
	}
	public class NavObjectPOI : NavObject{
		public override void Draw(Graphics g) {
			pointD pCurr;
			Point pPix = new Point();
			pCurr = oParent.GeoToScreen(ptLocation);
			pPix.X = (int)Math.Round(pCurr.x);
			pPix.Y = (int)Math.Round(pCurr.y);
			GraphicsContainer window = g.BeginContainer();
			g.TranslateTransform(pPix.X, pPix.Y);

			g.DrawEllipse(Pens.LightBlue, -2, -2, 4, 4);
			g.FillEllipse(Brushes.LightBlue, -2, -2, 4, 4);
			g.EndContainer(window);
		}
	}
	public class NavObjectWP : NavObject {
		public override void Draw(Graphics g) {
			pointD pCurr;
			Point pPix = new Point();
			pCurr = oParent.GeoToScreen(ptLocation);
			pPix.X = (int)Math.Round(pCurr.x);
			pPix.Y = (int)Math.Round(pCurr.y);
			GraphicsContainer window = g.BeginContainer();
			g.TranslateTransform(pPix.X, pPix.Y);
			g.DrawEllipse(Pens.LimeGreen, -2, -2, 4, 4);
			g.FillEllipse(Brushes.LimeGreen, -2, -2, 4, 4);
			// iRadius is divided by 10 and the result is taken as metres. With 5 and the 0.001
			// km/px scale, 0.5 m gives 0.5 px, which the int cast truncates to 0.
			int iYRad = (int) Parent.MetersToScreen(iRadius/10.0);
			g.DrawEllipse(Pens.LimeGreen, -iYRad, -iYRad, iYRad*2, iYRad*2);
			g.EndContainer(window);
		}
		protected int iRadius = 5;
	}
	public class NavObjectTrack : NavObject {
		protected ArrayList oPoints = new ArrayList(100);
		public ArrayList Points {
			get { return oPoints; }
		}
		public void AddPoint(pointD ptNew){
			// Each point copies the track's parent at the moment it is added, so the track's
			// Parent must be set first.
			NavObject oNew = new NavObject();
			oNew.Parent = oParent;
			oNew.Longitude = ptNew.x;
			oNew.Latitude = ptNew.y;
			oPoints.Add(oNew);
		}
		/// <summary>
		/// Longitude goes to x and latitude to y, the same as in the other markers.
		/// </summary>
		public void AddPoint(double dblLon, double dblLat){
			pointD ptNew;
			ptNew.x = dblLon;
			ptNew.y = dblLat;
			AddPoint(ptNew);
		}
		public override void Draw(Graphics g){
			pointD pPrev;
			bool first = true;
			pPrev.x = 0;
			pPrev.y = 0;
			// Each line joins the screen locations of consecutive points. The first point
			// only marks the start.
			foreach(NavObject oNav in oPoints){
				if(!first)
					g.DrawLine(Pens.LightGray, (float)pPrev.x, (float)pPrev.y, (float)oNav.Location.x, (float)oNav.Location.y);
				oNav.Draw(g);
				pPrev = oNav.Location;
				first = false;
			}
		}
	}
}
