/*
 * Runs the main window through Manager against a copter process that CopterLink serves on a socat
 * pty pair. The tests check the port list and tab sets at start, what a connect fetches, how a
 * disconnect disables sending, and how incompatible firmware is refused. Manager.Connect selects
 * the port, clicks connect and reports success as the Checked state of the connect button. Any
 * message box the window shows is answered by the harness, and its text is kept in Messages.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PCCMON.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void StartListsThePortsAndOpensTheTabSets()
        {
            // The link is made before the Manager because the window fills its port list when it
            // starts. A port created later has to be added by hand, as in
            // FirmwareThatNoHandlerTakesIsRefused.
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                ToolStripComboBox oPorts = oManager.Get<ToolStripComboBox>("toolStripComPorts");
                Assert.Contains(oLink.Port, oPorts.Items.Cast<object>().Select(o => o.ToString()));
                // The last entry is the log file choice, which LogFileDrivesDashboardAndNavi
                // selects instead of a port.
                Assert.Equal("(Logdatei)", oPorts.Items[oPorts.Items.Count - 1]);

                TabControl oScope = oManager.Get<TabControl>("ScopeTabs");
                Assert.Equal(new[] { "tabPlotter", "tabDashboard", "tabNavi", "tabUpdate" }, oScope.TabPages.Cast<TabPage>().Select(p => p.Name));
                Assert.Empty(oManager.Messages);
            }
        }

        [Fact]
        public void ConnectFetchesVersionAndSettings()
        {
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                Assert.True(oManager.Connect(oLink));
                Assert.IsType<CopterParameters>(oManager.Parameters);
                // 61 is the CopterLink default version passed to the copter script.
                Assert.Equal(61, oManager.Parameters.SettingsVersion);
                // The name arrives padded with NUL characters, so they are trimmed before
                // comparing.
                Assert.Equal("QUAD+", oManager.Parameters.Mixername.TrimEnd('\0'));
                Assert.True(oManager.Get<ToolStripButton>("toolStripTransmit").Enabled);

                // the value box of the Extras grid, focused as a click on a value focuses it
                PropertyGrid oGrid = oManager.Get<PropertyGrid>("propertyGridExtras");
                oManager.Focus(oGrid.Controls[0].Controls[0].Controls[0].Controls[0]);
                // The disconnect is clicked while that editor holds the focus. Both buttons must
                // still switch off.
                oManager.Click("toolStripConnect");
                Assert.False(oManager.Get<ToolStripButton>("toolStripConnect").Checked);
                Assert.False(oManager.Get<ToolStripButton>("toolStripTransmit").Enabled);

                // A second connect over the same link must succeed, so the disconnect released the
                // port.
                Assert.True(oManager.Connect(oLink));
            }
        }

        [Fact]
        public void FirmwareThatNoHandlerTakesIsRefused()
        {
            // Version 60 is passed to the copter script, and none of the window's handlers accepts
            // it.
            using (CopterLink oLink = new CopterLink(60))
            using (Manager oManager = new Manager())
            {
                Assert.False(oManager.Connect(oLink));
                // Assert.Single requires exactly one message box for the refusal.
                Assert.Contains("nicht mit der am Copter installierten Firmware kompatibel", Assert.Single(oManager.Messages));
                Assert.Null(oManager.Parameters);

                using (CopterLink oGood = new CopterLink())
                {
                    // The new port is added by hand because the list was filled at start.
                    // Connecting after the refusal shows the window is still usable.
                    oManager.Get<ToolStripComboBox>("toolStripComPorts").Items.Add(oGood.Port);
                    Assert.True(oManager.Connect(oGood));
                }
            }
        }

        [Fact]
        public void OsdBoardShowsItsTabsWithTheOsdParameters()
        {
            // Version 1 makes the copter script answer as an OSD board.
            using (CopterLink oLink = new CopterLink(1))
            using (Manager oManager = new Manager())
            {
                Assert.True(oManager.Connect(oLink));
                Assert.IsType<OSDParameters>(oManager.Parameters);
                Assert.Equal(new[] { "tabExtras", "tabPanels", "tabInfo" }, oManager.Get<TabControl>("ControlTabs").TabPages.Cast<TabPage>().Select(p => p.Name));
                Assert.Same(oManager.Parameters, oManager.Get<PropertyGrid>("propertyGridExtras").SelectedObject);
                Assert.Equal(0x12F, oManager.Parameters.SettingsSize);

                OSDParameters oOsd = (OSDParameters)oManager.Parameters;
                oOsd.Callsign = "DL1ABCDE";
                oOsd.Callsign = "DK2X";
                // The shorter callsign is written over the longer one. The trimmed value is
                // exactly "DK2X" only if the rest of the first name's characters were cleared.
                Assert.Equal("DK2X", oOsd.Callsign.TrimEnd('\0'));
            }
        }
    }
}
