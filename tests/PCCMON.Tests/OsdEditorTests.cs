/*
 * Tests the OSD editor posdedt against an OSD board (CopterLink version 1). It covers where panels
 * stand on each screen, the panel list that shows, hides and selects them, and dragging a panel
 * with the bytes this writes into the OSD parameters. It also covers the grid and animation
 * switches, the background image and the charset. ConnectOsd connects and selects the editor's
 * tab. Mouse calls the editor's protected OnMouse handlers at the cell centres that Cell computes.
 * The last two tests use an editor built without the window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using posedt;
using Xunit;

namespace PCCMON.Tests
{
    public class OsdEditorTests
    {
        static Point Cell(posdedt oOsd, int iCol, int iLine)
        {
            // The 360 by 288 screen is scaled uniformly by the smaller ratio to fit the client
            // area. Cells are 12 by 18 pixels, so there are 30 columns and 16 lines.
            float fScale = Math.Min(oOsd.ClientSize.Width / 360f, oOsd.ClientSize.Height / 288f);
            // Returns the centre of a cell. With a 720 by 576 client area the scale is 2, and cell
            // (18, 9) lies at (18.5 * 24, 9.5 * 36) = (444, 342).
            return new Point((int)((iCol + 0.5f) * 12 * fScale), (int)((iLine + 0.5f) * 18 * fScale));
        }

        static void Mouse(posdedt oOsd, string strEvent, Point ptAt)
        {
            typeof(posdedt).GetMethod("OnMouse" + strEvent, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(oOsd, new object[] { new MouseEventArgs(MouseButtons.Left, 1, ptAt.X, ptAt.Y, 0) });
        }

        static Manager ConnectOsd(CopterLink oLink)
        {
            Manager oManager = new Manager();
            Assert.True(oManager.Connect(oLink));
            // Selects the tab holding the editor, as a user would before editing.
            oManager.Show(oManager.Get<posdedt>("osd"));
            return oManager;
        }

        [Fact]
        public void PanelsStandWhereTheScreensOfTheOsdParametersPutThem()
        {
            using (CopterLink oLink = new CopterLink(1))
            using (Manager oManager = ConnectOsd(oLink))
            {
                posdedt oOsd = oManager.Get<posdedt>("osd");
                Assert.Equal(14, oManager.Get<CheckedListBox>("panelList").Items.Count);
                // the stand-in puts panel n of screen s at column (2n + s) % 24, line n
                Assert.Equal(new Point(4, 2), new Point(oOsd.GetPanel("Horizon").Col, oOsd.GetPanel("Horizon").Line));
                // Screen 2 is s = 1, so Horizon (n = 2) moves to column 4 + 1 = 5. Screen 3 gives
                // 6.
                oManager.Click("buttonScreen2");
                Assert.Equal(5, oOsd.GetPanel("Horizon").Col);
                oManager.Click("buttonScreen3");
                Assert.Equal(6, oOsd.GetPanel("Horizon").Col);
                // On screen 3, Callsign stands at (2n + 2) % 24 = 4.
                Assert.Equal(4, oOsd.GetPanel("Callsign").Col);
            }
        }

        [Fact]
        public void PanelListShowsHidesAndSelectsAndTheScreenSelectsAndMoves()
        {
            using (CopterLink oLink = new CopterLink(1))
            using (Manager oManager = ConnectOsd(oLink))
            {
                posdedt oOsd = oManager.Get<posdedt>("osd");
                CheckedListBox oList = oManager.Get<CheckedListBox>("panelList");
                OSDParameters oParams = (OSDParameters)oManager.Parameters;
                int iRoll = oList.Items.IndexOf("Roll");

                // hidden and shown in the OSD parameters too (bit 7 of the column byte), so that
                // the screen shows it hidden again after another screen
                oList.SetItemChecked(iRoll, false);
                Assert.False(oOsd.GetPanel("Roll").Visible);
                // The column byte of slot n is at 32 + 2n. For Roll (slot 9) that is byte 50,
                // holding 128 | 18 = 146 while hidden.
                Assert.Equal(128 | 18, oParams.Buffer[32 + 9 * 2]);
                oManager.Click("buttonScreen2");
                oManager.Click("buttonScreen1");
                // Switching screens and back rebuilds the list from the parameters, and Roll comes
                // back unchecked.
                Assert.False(oList.GetItemChecked(iRoll));
                oList.SetItemChecked(iRoll, true);
                Assert.True(oOsd.GetPanel("Roll").Visible);
                Assert.Equal(18, oParams.Buffer[32 + 9 * 2]);

                oList.SelectedIndex = iRoll;
                Assert.Equal("Roll", oOsd.SelectedPanel);

                // Roll (slot 9) stands at column 18, line 9 of screen 1
                Mouse(oOsd, "Down", Cell(oOsd, 18, 9));
                Assert.Equal("Roll", oOsd.SelectedPanel);
                Mouse(oOsd, "Down", Cell(oOsd, 29, 15));
                Assert.Null(oOsd.SelectedPanel);
                Assert.Equal(-1, oList.SelectedIndex);

                // Vario (slot 6, one column of five lines) stands at column 12, line 6, over the
                // Horizon; it is dragged by its second line
                Mouse(oOsd, "Down", Cell(oOsd, 12, 7));
                Assert.Equal("Vario", oOsd.SelectedPanel);
                Assert.Equal(oList.Items.IndexOf("Vario"), oList.SelectedIndex);
                Mouse(oOsd, "Move", Cell(oOsd, 15, 9));
                Mouse(oOsd, "Up", Cell(oOsd, 15, 9));
                Assert.Equal(new Point(15, 8), new Point(oOsd.GetPanel("Vario").Col, oOsd.GetPanel("Vario").Line));
                Assert.Equal(15, oParams.GetPanelX(6));
                Assert.Equal(8, oParams.GetPanelY(6));
                // The column byte of slot 6 (byte 44) holds 15 with bit 7 clear, since the panel
                // is shown.
                Assert.Equal(15, oParams.Buffer[32 + 6 * 2]);
            }
        }

        [Fact]
        public void GridAndAnimateSwitch()
        {
            using (CopterLink oLink = new CopterLink(1))
            using (Manager oManager = ConnectOsd(oLink))
            {
                posdedt oOsd = oManager.Get<posdedt>("osd");
                Assert.True(oOsd.ShowGrid);
                oManager.Get<CheckBox>("buttonViewGrid").Checked = false;
                Assert.False(oOsd.ShowGrid);

                OSDDataSource oData = oOsd.DataSource;
                oManager.Get<CheckBox>("buttonAnimate").Checked = true;
                // Animation must move Pitch away from 2 and Numsat away from 1 within three
                // seconds.
                Assert.True(oManager.WaitFor(() => oData.Pitch != 2 && oData.Numsat != 1, 3000));
                oManager.Get<CheckBox>("buttonAnimate").Checked = false;
                int iPitch = oData.Pitch;
                oManager.Pump(600);
                // Once animation is switched off, Pitch must stay the same through 600 ms of
                // pumping.
                Assert.Equal(iPitch, oData.Pitch);
            }
        }

        [Fact]
        public void BackgroundImageIsShownAndComesBackAfterARestart()
        {
            string strImage = Repo.Temp("osd-background.jpg");
            File.Copy(Path.Combine(Repo.Output, "SOLMEVIA_Manager_World.jpg"), strImage);
            // Cleared first, so that only the loaded image can set the setting.
            PCCMON.Properties.Settings.Default.OSDImage = "";
            using (CopterLink oLink = new CopterLink(1))
            using (Manager oManager = ConnectOsd(oLink))
            {
                oManager.Files.Enqueue(strImage);
                oManager.Click("buttonLoadImage");
            }
            PCCMON.Properties.Settings.Default.Reload();
            Assert.Equal(strImage, PCCMON.Properties.Settings.Default.OSDImage);
            // A new editor loads its background from the saved path. The 1024 by 512 size shows it
            // is the world map copy.
            posdedt oRestarted = new posdedt();
            Image oBackground = (Image)typeof(posdedt).GetField("oBackground", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oRestarted);
            Assert.Equal(new Size(1024, 512), oBackground.Size);
        }

        [Fact]
        public void CharsetGlyphsAreDrawnWhereThePanelStands()
        {
            // character 'S' (0x53): first pixel white (10), second black (00), then transparent (01)
            string[] astrLines = new string[1 + 256 * 64];
            astrLines[0] = "MAX7456";
            for (int i = 1; i < astrLines.Length; i++)
                astrLines[i] = "01010101";
            // 1 + 0x53 * 64 is the first line of 'S', which sets its first four pixels.
            astrLines[1 + 0x53 * 64] = "10000101";
            string strCharset = Repo.Temp("test.mcm");
            File.WriteAllLines(strCharset, astrLines);

            posdedt oOsd = new posdedt();
            // A 360 by 288 client area gives a scale of 1, so one screen pixel maps to one bitmap
            // pixel.
            oOsd.ClientSize = new Size(360, 288);
            oOsd.DataSource = new OSDDataSource();
            oOsd.LoadCharset(strCharset);
            oOsd.AddPanel("GPS Status", new PanelNumsat(2, 3, true));
            using (Bitmap oShot = new Bitmap(360, 288))
            {
                using (Graphics g = Graphics.FromImage(oShot))
                    typeof(posdedt).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(oOsd, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 360, 288)) });
                Assert.Equal(Color.White.ToArgb(), oShot.GetPixel(24, 54).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), oShot.GetPixel(25, 54).ToArgb());
                Assert.NotEqual(Color.White.ToArgb(), oShot.GetPixel(26, 54).ToArgb());
            }
            // A file that is not a charset makes LoadCharset throw InvalidDataException.
            Assert.Throws<InvalidDataException>(() => oOsd.LoadCharset(Path.Combine(Repo.Output, "SOLMEVIA_Manager_World.jpg")));
        }
    }
}
