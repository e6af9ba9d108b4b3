/*
 * Checks the views that follow live data: dashboard gauges and labels, serial control values
 * coming back from the copter, the plotter with its channel limit and zoom, the navigation labels,
 * and replay from a log file. Each test connects through Manager, selects a tab of ScopeTabs and
 * then polls with WaitFor. Frames are only handled while the message loop runs, and WaitFor pumps
 * that loop. The log file test writes its own frames with Frame, each closed by an XOR byte.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrariVo;
using OpenTK.Graphics.OpenGL;
using Xunit;

namespace PCCMON.Tests
{
    public class LiveDataTests
    {
        [Fact]
        public void DashboardFollowsTheCoptersFrames()
        {
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                Assert.True(oManager.Connect(oLink));
                // Index 1 is tabDashboard, in the tab order checked by
                // StartListsThePortsAndOpensTheTabSets.
                oManager.Get<TabControl>("ScopeTabs").SelectedIndex = 1;
                Assert.True(oManager.WaitFor(() => oManager.Get<Label>("dbVolt").Text == "12.6"));
                // The gauge holds the voltage in tenths, so label 12.6 means value 126.
                Assert.Equal(126, oManager.Get<SOLMEVIAGauge>("dbVoltage").Value);
                Assert.EndsWith("°C", oManager.Get<Label>("dbTemperatureLabel").Text);
                Assert.True(oManager.WaitFor(() => oManager.Get<SOLMEVIAGauge>("dbExt8").Value == 126));
                float fPitch = float.Parse(oManager.Get<Label>("dbAngleNickLabel").Text);
                // The pitch label is parsed as a float. Any value within ±1 passes.
                Assert.InRange(fPitch, -1.0f, 1.0f);

                // the 3D model in its colours: the grey arm toward the camera in the middle
                OpenTK.GLControl oView = oManager.Get<OpenTK.GLControl>("glControl1");
                // Refresh renders a frame, and MakeCurrent binds this control's GL context so that
                // ReadPixels reads from this view.
                oView.Refresh();
                oView.MakeCurrent();
                byte[] abPixel = new byte[3];
                // One pixel at the centre is read as three RGB bytes.
                GL.ReadPixels(oView.Width / 2, oView.Height / 2, 1, 1, PixelFormat.Rgb, PixelType.UnsignedByte, abPixel);
                Assert.Equal(new byte[] { 204, 204, 204 }, abPixel);
            }
        }

        [Fact]
        public void SerialControlReachesTheCopter()
        {
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                Assert.True(oManager.Connect(oLink));
                oManager.Get<TabControl>("ScopeTabs").SelectedIndex = 1;
                // Setting Value raises the track bar's change handling, so lSerExt3 and lSerExt4
                // show the numbers without any pumping.
                oManager.Get<TrackBar>("tbSerGas").Value = 50;
                oManager.Get<TrackBar>("tbSerExt3").Value = 20;
                oManager.Get<TrackBar>("tbSerExt4").Value = -30;
                Assert.Equal("20", oManager.Get<Label>("lSerExt3").Text);
                Assert.Equal("-30", oManager.Get<Label>("lSerExt4").Text);
                // Gas comes back through the copter's frames and the gauge shows it negated. 50
                // set gives -50, just as 40 in a log frame shows -40.
                Assert.True(oManager.WaitFor(() => oManager.Get<SOLMEVIAGauge>("dbGas").Value == -50));
                Assert.True(oManager.WaitFor(() => oManager.Get<SOLMEVIAGauge>("dbExt3").Value == 20));
                Assert.Equal(-30, oManager.Get<SOLMEVIAGauge>("dbExt4").Value);

                // The serial control tab, as it is there when Ctrl is held at the start
                oManager.Get<TabControl>("ScopeTabs").TabPages.Add(oManager.Get<TabPage>("tabSerialControl"));
                // Click first selects the tab holding the button, which is why the tab had to be
                // added to ScopeTabs. Selecting that tab moves away from Navi, so index 2 is
                // selected again before reading nbState.
                oManager.Click("bSerMotorStart");
                oManager.Get<TabControl>("ScopeTabs").SelectedIndex = 2;
                Assert.True(oManager.WaitFor(() => oManager.Get<Label>("nbState").Text.Contains("FLY")));
                oManager.Click("bSerMotorStop");
                oManager.Get<TabControl>("ScopeTabs").SelectedIndex = 2;
                Assert.True(oManager.WaitFor(() => !oManager.Get<Label>("nbState").Text.Contains("FLY")));
            }
        }

        [Fact]
        public void PlotterPlotsUpToEightChannelsAndZooms()
        {
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                Assert.True(oManager.Connect(oLink));
                TreeNode[] aoChannels = oManager.Get<TreeViewEx>("plotterItems").Nodes.Cast<TreeNode>()
                    .SelectMany(n => n.Nodes.Cast<TreeNode>()).ToArray();
                TreeNode oGroup = oManager.Get<TreeViewEx>("plotterItems").Nodes[0];
                oGroup.Checked = true;
                // A group node does not stay checked; only channel nodes can be.
                Assert.False(oGroup.Checked);
                foreach (TreeNode oNode in aoChannels)
                    oNode.Checked = true;
                // Every channel node was checked, yet exactly eight count as checked afterwards.
                Assert.Equal(8, aoChannels.Count(n => n.Checked));

                oManager.Click("toolStripScope");
                Assert.True(oManager.Get<ToolStripButton>("toolStripScope").Checked);
                // While the scope runs, the channel tree is disabled.
                Assert.False(oManager.Get<TreeViewEx>("plotterItems").Enabled);
                Assert.True(oManager.WaitFor(() => Samples(oManager) > 5));
                oManager.Click("toolStripScope");
                // The second click stops the scope. The sample count must then stay the same
                // through 500 ms of pumping.
                int iSamples = Samples(oManager);
                oManager.Pump(500);
                Assert.Equal(iSamples, Samples(oManager));

                oManager.Click("toolStrip_ZoomInScope");
                // One zoom step in from the start gives 110%, and the plotter's Max then reads
                // 181.
                Assert.Equal("110%", oManager.Get<ToolStripStatusLabel>("toolStripPercent").Text);
                Assert.Equal(181, oManager.Get<Slepov.WinForms.Plotter>("plotter1").Max);
                for (int i = 0; i < 12; i++)
                    oManager.Click("toolStrip_ZoomOutScope");
                // Twelve steps out are more than enough to reach the bottom, and the level stops
                // at 10%.
                Assert.Equal("10%", oManager.Get<ToolStripStatusLabel>("toolStripPercent").Text);
            }
        }

        /// <summary>
        /// Counts the plotter's samples by reading its private oSamples collection through
        /// reflection.
        /// </summary>
        static int Samples(Manager oManager)
        {
            Slepov.WinForms.Plotter oPlotter = oManager.Get<Slepov.WinForms.Plotter>("plotter1");
            return ((System.Collections.ICollection)typeof(Slepov.WinForms.Plotter).GetField("oSamples",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(oPlotter)).Count;
        }

        [Fact]
        public void NaviShowsTheTelemetryAndTheCopterOnTheMap()
        {
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                Assert.True(oManager.Connect(oLink));
                // Index 2 is tabNavi.
                oManager.Get<TabControl>("ScopeTabs").SelectedIndex = 2;
                Assert.True(oManager.WaitFor(() => oManager.Get<Label>("nbLat").Text == "48.13700"));
                Assert.Equal("11.57500", oManager.Get<Label>("nbLon").Text);
                Assert.Equal("9", oManager.Get<Label>("nbNumSat").Text);
                // The state text is compared exactly, trailing space included.
                Assert.Equal("FIX HOME ", oManager.Get<Label>("nbState").Text);
                Assert.Matches(@"^\d\d:\d\d:\d\d$", oManager.Get<Label>("nbTime").Text);
                // The copter's map position, read from the cockpit, matches the labels to three
                // decimals. y is the latitude and x the longitude.
                pccck.pointD ptCopter = NaviTests.Point(oManager, "ptCopter");
                Assert.Equal(48.137, ptCopter.y, 3);
                Assert.Equal(11.575, ptCopter.x, 3);
            }
        }

        /// <summary>
        /// A log file of frames as the copter sends them: "#D" with 42 bytes, "#T" with 38 bytes,
        /// each ending in the XOR of the bytes before.
        /// </summary>
        static byte[] Frame(char cType, int iLength, Action<byte[]> fnFill)
        {
            // fnFill writes the payload, and the last byte is then XORed with every byte before
            // it. For the D frames below, on a little-endian machine, the checksum is 40 ^ 0x56 ^
            // 0x04 = 0x7A (1110 is 0x0456). The '#' and the type letter are added afterwards, so
            // they are outside the checksum.
            byte[] abFrame = new byte[iLength];
            fnFill(abFrame);
            for (int i = 0; i < iLength - 1; i++)
                abFrame[iLength - 1] ^= abFrame[i];
            return new byte[] { (byte)'#', (byte)cType }.Concat(abFrame).ToArray();
        }

        [Fact]
        public void LogFileDrivesDashboardAndNavi()
        {
            string strLog = Repo.Temp("flight.pcl");
            using (FileStream oLog = File.Create(strLog))
            {
                // Two hundred D and T pairs give the replay enough frames for both tabs to be
                // checked.
                for (int i = 0; i < 200; i++)
                {
                    // Byte 0 of the D payload is shown as gas -40. The short 1110 at offset 25 is
                    // shown as 11.1 V, so that field counts hundredths.
                    byte[] abD = Frame('D', 42, b => { b[0] = 40; BitConverter.GetBytes((short)1110).CopyTo(b, 25); });
                    // The int at offset 4 is the latitude in units of 1e-7 degree, so 475000000
                    // gives 47.50000. Byte 15 is the satellite count, 6.
                    byte[] abT = Frame('T', 38, b => { BitConverter.GetBytes(85000000).CopyTo(b, 0); BitConverter.GetBytes(475000000).CopyTo(b, 4); b[15] = 6; });
                    oLog.Write(abD, 0, abD.Length);
                    oLog.Write(abT, 0, abT.Length);
                }
            }
            using (Manager oManager = new Manager())
            {
                oManager.Get<ToolStripComboBox>("toolStripComPorts").SelectedItem = "(Logdatei)";
                oManager.Get<TabControl>("ScopeTabs").SelectedIndex = 1;
                // The path is queued before the click, so the harness fills in the file dialog
                // that connecting with the log file entry opens.
                oManager.Files.Enqueue(strLog);
                oManager.Click("toolStripConnect");
                Assert.True(oManager.WaitFor(() => oManager.Get<Label>("dbVolt").Text == "11.1"));
                Assert.Equal(-40, oManager.Get<SOLMEVIAGauge>("dbGas").Value);

                oManager.Get<TabControl>("ScopeTabs").SelectedIndex = 2;
                Assert.True(oManager.WaitFor(() => oManager.Get<Label>("nbLat").Text == "47.50000"));
                Assert.Equal("6", oManager.Get<Label>("nbNumSat").Text);
            }
        }
    }
}
