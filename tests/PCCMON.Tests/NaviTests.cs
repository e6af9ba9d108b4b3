/*
 * Tests the navigation cockpit: the world map at start, the modes that place marks, the simulation
 * that flies toward the waypoint, and opening maps whose geo information sets the coordinate
 * frame. Private cockpit fields and handlers are reached by reflection through CockpitField, Point
 * and CallCockpit. ClickMap calls the click handler directly with a left-button event in
 * picture-box pixels. Tests first clear LastNaviMap so the window starts on the world map, not on
 * a map saved by an earlier test.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using pccck;
using Xunit;

namespace PCCMON.Tests
{
    public class NaviTests
    {
        /// <summary>
        /// Reads a private instance field of the form's cockpit control.
        /// </summary>
        static object CockpitField(Manager oManager, string strName)
        {
            return typeof(SOLMEVIACockpit).GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(oManager.Get<SOLMEVIACockpit>("cockpit"));
        }

        /// <summary>
        /// Internal so that LiveDataTests can read the copter's position as well.
        /// </summary>
        internal static pointD Point(Manager oManager, string strName)
        {
            return (pointD)CockpitField(oManager, strName);
        }

        /// <summary>
        /// Plain Euclidean distance, in the same units as the two points.
        /// </summary>
        static double Distance(pointD pt1, pointD pt2)
        {
            return Math.Sqrt((pt1.x - pt2.x) * (pt1.x - pt2.x) + (pt1.y - pt2.y) * (pt1.y - pt2.y));
        }

        static void CallCockpit(Manager oManager, string strHandler, EventArgs oArgs)
        {
            SOLMEVIACockpit oCockpit = oManager.Get<SOLMEVIACockpit>("cockpit");
            // The handler takes a sender and event arguments, and the cockpit itself is passed as
            // the sender.
            typeof(SOLMEVIACockpit).GetMethod(strHandler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(oCockpit, new object[] { oCockpit, oArgs });
        }

        static void ClickMap(Manager oManager, int iX, int iY)
        {
            CallCockpit(oManager, "picbox_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, iX, iY, 0));
        }

        [Fact]
        public void WorldMapIsShownAtStart()
        {
            Properties.Settings.Default.LastNaviMap = "";
            using (Manager oManager = new Manager())
            {
                Image oMap = (Image)CockpitField(oManager, "m_oImage");
                // A 1024 by 512 map spans -180 to 180 east and 90 to -90 north. ptCoordLo is its
                // upper left corner and ptCoordRu its lower right.
                Assert.Equal(new Size(1024, 512), oMap.Size);
                Assert.Equal(-180, Point(oManager, "ptCoordLo").x);
                Assert.Equal(90, Point(oManager, "ptCoordLo").y);
                Assert.Equal(180, Point(oManager, "ptCoordRu").x);
                Assert.Equal(-90, Point(oManager, "ptCoordRu").y);
            }
        }

        [Fact]
        public void ModesPlaceMarksSimulateFliesToTheWaypointAndClearEmptiesTheMap()
        {
            Properties.Settings.Default.LastNaviMap = "";
            using (Manager oManager = new Manager())
            {
                oManager.Get<TabControl>("ScopeTabs").SelectedIndex = 2;
                IList oMarks = (IList)CockpitField(oManager, "oNavObjects");

                oManager.Click("toolStrip_Select");
                ClickMap(oManager, 100, 100);
                // In select mode a click places nothing.
                Assert.Empty(oMarks);

                oManager.Click("toolstrip_POI");
                ClickMap(oManager, 300, 300);
                Assert.IsType<NavObjectPOI>(Assert.Single(oMarks));

                oManager.Click("toolStrip_Waypoint");
                Assert.True(oManager.Get<ToolStripButton>("toolStrip_Waypoint").Checked);
                // On the world map, pixel x 896 gives -180 + 896 * 360 / 1024 = 135. Pixel y 128
                // gives 90 - 128 * 180 / 512 = 45.
                ClickMap(oManager, 896, 128);
                Assert.IsType<NavObjectWP>(oMarks[1]);
                Assert.Equal(135, Point(oManager, "ptTarget").x, 3);
                Assert.Equal(45, Point(oManager, "ptTarget").y, 3);

                oManager.Click("toolStrip_Simulate");
                oManager.Pump(1500);
                // Only an upper bound is checked, because how far the copter flew depends on the
                // timer ticks within the pump.
                Assert.InRange(Distance(Point(oManager, "ptCopter"), Point(oManager, "ptTarget")), 0, 120);

                // a repaint after a step keeps the distance and bearing to the target that steer the copter
                oManager.Click("toolStrip_Select");
                ClickMap(oManager, 0, 0);
                CallCockpit(oManager, "timer1_Tick", EventArgs.Empty);
                // Both values are read right after the tick, before any repaint.
                float fDistance = (float)CockpitField(oManager, "fDistance"), fBearing = (float)CockpitField(oManager, "fBearing");
                oManager.Pump(200);
                Assert.Equal(fDistance, (float)CockpitField(oManager, "fDistance"));
                Assert.Equal(fBearing, (float)CockpitField(oManager, "fBearing"));

                oManager.Click("toolStrip_ClearMap");
                // oMarks was taken once at the start, so this holds only if clearing empties that
                // same list object.
                Assert.Empty(oMarks);
            }
        }

        [Fact]
        public void OpenedMapIsRememberedAndAMapWithoutGeoInformationIsRefused()
        {
            string strMap = Repo.Temp("europe.jpg");
            string strPlain = Repo.Temp("plain.jpg");
            byte[] abWorld = File.ReadAllBytes(Path.Combine(Repo.Output, "SOLMEVIA_Manager_World.jpg"));
            // The same map from longitude 0 to 180: its second pair "90:-180" made "90:0000".
            int iCorner = System.Text.Encoding.ASCII.GetString(abWorld).IndexOf("GEO-Information,90:-180,90:") + 27;
            System.Text.Encoding.ASCII.GetBytes("0000").CopyTo(abWorld, iCorner);
            File.WriteAllBytes(strMap, abWorld);
            // The same map with another first field in its UserComment.
            int iGeo = System.Text.Encoding.ASCII.GetString(abWorld).IndexOf("GEO-Information");
            // Only the first byte of the marker is changed, so the text no longer reads
            // GEO-Information.
            abWorld[iGeo] = (byte)'X';
            File.WriteAllBytes(strPlain, abWorld);
            Properties.Settings.Default.LastNaviMap = "";
            using (Manager oManager = new Manager())
            {
                oManager.Click("toolStrip_Waypoint");
                // The waypoint is placed at 135° east, 45° north while the world map is shown.
                ClickMap(oManager, 896, 128);
                oManager.Files.Enqueue(strMap);
                oManager.Click("toolStrip_OpenMap");
                Assert.Equal(strMap, Properties.Settings.Default.LastNaviMap);
                // the waypoint at 135° east is now drawn and hit at x 768
                CallCockpit(oManager, "picbox_MouseMove", new MouseEventArgs(MouseButtons.None, 0, 768, 128, 0));
                // On the new map, 135 of 180 degrees across 1024 pixels is x 768. The hand cursor
                // there shows the waypoint kept its coordinates and is drawn in the new frame.
                Assert.Equal(Cursors.Hand, oManager.Get<SOLMEVIACockpit>("cockpit").Cursor);

                oManager.Files.Enqueue(strPlain);
                oManager.Click("toolStrip_OpenMap");
                Assert.Contains("keine GEO-Informationen", Assert.Single(oManager.Messages));
                // The refused map shows exactly one message and leaves the saved path and the
                // loaded image as they were.
                Assert.Equal(strMap, Properties.Settings.Default.LastNaviMap);
                Assert.Equal(1024, ((Image)CockpitField(oManager, "m_oImage")).Width);
            }
            // Reload reads the stored settings, so the path must have been saved, not only set in
            // memory.
            Properties.Settings.Default.Reload();
            Assert.Equal(strMap, Properties.Settings.Default.LastNaviMap);
        }
    }
}
