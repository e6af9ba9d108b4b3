/*
 * Drives the settings pages of Manager against a CopterLink: each test connects, changes values
 * through the parameter object or through controls and clicks looked up by name, and then checks
 * the byte buffer, the grids or the files written. Paths are queued in Files before each save or
 * open click, and Messages is checked for what the user is told. The link and the manager are
 * disposed at the end of each test.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PCCMON.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Lists the top-level property names the grid would show: the grid is fetched by name, and
        /// TypeDescriptor filters the selected object's properties with the grid's own
        /// BrowsableAttributes, so properties the grid hides drop out here too.
        /// </summary>
        static string[] Shown(Manager oManager, string strGrid)
        {
            PropertyGrid oGrid = oManager.Get<PropertyGrid>(strGrid);
            return TypeDescriptor.GetProperties(oGrid.SelectedObject, oGrid.BrowsableAttributes.Cast<System.Attribute>().ToArray())
                .Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();
        }

        [Fact]
        public void EachGridShowsOnlyItsOwnTab()
        {
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                Assert.True(oManager.Connect(oLink));
                Assert.Contains("PNick", Shown(oManager, "propertyGridParams"));
                Assert.DoesNotContain("Mixers", Shown(oManager, "propertyGridParams"));
                Assert.DoesNotContain("Buffer", Shown(oManager, "propertyGridParams"));
                // The names are sorted before comparing so the test does not rely on property
                // order; "Mixername" comes before "Mixers" because 'n' precedes 's'.
                Assert.Equal(new[] { "Mixername", "Mixers" }, Shown(oManager, "propertyGridMixer").OrderBy(s => s));
                Assert.Contains("SettingsVersion", Shown(oManager, "propertyGridInfo"));
                Assert.DoesNotContain("PNick", Shown(oManager, "propertyGridInfo"));

                // the Extras grid itself lists the nine ports under Ausgänge
                PropertyGrid oExtras = oManager.Get<PropertyGrid>("propertyGridExtras");
                // SelectedGridItem can be any row, so the Parent links are followed up to the
                // root, where categories can be looked up by their label.
                GridItem oRoot = oExtras.SelectedGridItem;
                while (oRoot.Parent != null)
                    oRoot = oRoot.Parent;
                // Single() also requires the category to hold exactly one item, and the nine ports
                // are that item's children.
                Assert.Equal(9, oRoot.GridItems["Ausgänge"].GridItems.Cast<GridItem>().Single().GridItems.Count);
            }
        }

        [Fact]
        public void CombosAndOrientationChooseAndEditTheBlocks()
        {
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                Assert.True(oManager.Connect(oLink));
                CopterParameters oParams = (CopterParameters)oManager.Parameters;

                // Index 2 picks the third setting block; with 22 bytes per block and PNick at
                // offset 4, its byte is Buffer[2 * 22 + 4] = Buffer[48].
                oManager.Get<ComboBox>("comboSettings").SelectedIndex = 2;
                Assert.Equal(oParams.Buffer[2 * 22 + 4], oParams.PNick);
                // 99 is out of range, so the byte stored at index 48 is 50, the upper bound.
                oParams.PNick = 99;
                Assert.Equal(50, oParams.Buffer[48]);
                // A negative value reads back as 0, the lower bound.
                oParams.PNick = -5;
                Assert.Equal(0, oParams.PNick);

                oManager.Get<ComboBox>("comboMixer").SelectedIndex = 1;
                // Mixer names are padded with NUL characters, so they are trimmed before
                // comparing.
                Assert.Equal("QUADX", oParams.Mixername.TrimEnd('\0'));
                oParams.Mixername = "HEXA";
                Assert.Equal("HEXA", oParams.Mixername.TrimEnd('\0'));
                TrackBar oDegrees = oManager.Get<TrackBar>("trackBarDegrees");
                oDegrees.Value = 3;
                // Setting TrackBar.Value does not raise Scroll, so the handler is invoked by name
                // with the track bar as sender and empty arguments.
                oManager.Call("trackBarDegrees_Scroll", oDegrees, System.EventArgs.Empty);
                // The orientation lands at index 171 + 41 + 8 = 220 in the buffer.
                Assert.Equal(3, oParams.Buffer[171 + 41 + 8]);
                Assert.Equal("135°", oManager.Get<Label>("labelDegrees").Text);
            }
        }

        [Fact]
        public void TransmitStoresTheSettingsInTheCopterAndReceiveReadsThemBack()
        {
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                Assert.True(oManager.Connect(oLink));
                CopterParameters oParams = (CopterParameters)oManager.Parameters;
                oParams.PNick = 33;
                // RequestSettingsTransfer is called by name and must report success; this sends
                // PNick 33 to the copter.
                Assert.True((bool)oManager.Call("RequestSettingsTransfer"));

                // A different local value gives the receive something to prove: PNick can only get
                // back to 33 from the copter's copy.
                oParams.PNick = 1;
                oManager.Click("toolStripReceive");
                Assert.True(oManager.WaitFor(() => oParams.PNick == 33));

                // a copter that does not answer: the dialog closes and the live data goes on
                oLink.Pause(true);
                oManager.Click("toolStripTransmit");
                oLink.Pause(false);
                // These checks run after the link resumes: the transmit click has returned, the
                // debug timer is still enabled and no ProgressDialog is left open.
                Assert.True(oManager.Get<Timer>("debugTimer").Enabled);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is ProgressDialog);
            }
        }

        [Fact]
        public void SettingsImageIsSavedAndLoadedBackAndAForeignFileIsRefused()
        {
            string strFile = Repo.Temp("image.solmevia");
            string strForeign = Repo.Temp("foreign.solmevia");
            string strOther = Repo.Temp("other.solmevia");
            // The foreign file is all zeros but has the same 4154-byte length as a real image, so
            // it has to be refused for its content and not for its size.
            File.WriteAllBytes(strForeign, new byte[4154]);
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                Assert.True(oManager.Connect(oLink));
                CopterParameters oParams = (CopterParameters)oManager.Parameters;
                oParams.PNick = 42;
                oManager.Files.Enqueue(strFile);
                oManager.Click("tbSave");
                Assert.Equal(4154, new FileInfo(strFile).Length);

                oParams.PNick = 7;
                oManager.Files.Enqueue(strFile);
                oManager.Click("tbOpen");
                Assert.Equal(42, oParams.PNick);
                // An empty message list means the load was accepted.
                Assert.Empty(oManager.Messages);

                oManager.Files.Enqueue(strForeign);
                oManager.Click("tbOpen");
                Assert.Contains("keine gültige .solmevia", oManager.Messages.Single());
                // A refused file leaves the values already loaded untouched.
                Assert.Equal(42, oParams.PNick);

                // a file of settings version 62 is refused with version and size as they were
                byte[] abOther = File.ReadAllBytes(strFile);
                // Offset 8 + 2 = 10 gets the version 62, and offset 8 + 4 = 12 gets 0x12B - 255 =
                // 44.
                abOther[8 + 2] = 62;
                abOther[8 + 4] = 0x12B - 255;
                File.WriteAllBytes(strOther, abOther);
                oManager.Files.Enqueue(strOther);
                oManager.Click("tbOpen");
                Assert.Contains("inkompatibel", oManager.Messages.Last());
                // After the refusal the parameter set still reports version 61 and size 0x124
                // (292).
                Assert.Equal(61, oParams.SettingsVersion);
                Assert.Equal(0x124, oParams.SettingsSize);
                oManager.Click("toolStripReceive");
                // A receive afterwards still works and replaces the local 42 with the copter's 14.
                Assert.True(oManager.WaitFor(() => oParams.PNick == 14));
            }
        }

        [Theory]
        [InlineData(62, "QUAD+")]
        [InlineData(63, "Leer")]
        public void SettingsImageOfTheOtherVersionsIsSavedAndLoadedBack(int iVersion, string strMixer)
        {
            string strFile = Repo.Temp("image" + iVersion + ".solmevia");
            using (CopterLink oLink = new CopterLink(iVersion))
            using (Manager oManager = new Manager())
            {
                Assert.True(oManager.Connect(oLink));
                // The interface is used because the parameter object differs by version;
                // CurrentSetting() gives a buffer index that is written, saved, overwritten and
                // then read back.
                ICopterParameters oParams = oManager.Parameters;
                Assert.Equal(strMixer, oParams.Mixername.TrimEnd('\0'));
                oParams.Buffer[oParams.CurrentSetting()] = 42;
                oManager.Files.Enqueue(strFile);
                oManager.Click("tbSave");

                oParams.Buffer[oParams.CurrentSetting()] = 7;
                oManager.Files.Enqueue(strFile);
                oManager.Click("tbOpen");
                Assert.Equal(42, oParams.Buffer[oParams.CurrentSetting()]);
                Assert.Empty(oManager.Messages);
            }
        }

        [Fact]
        public void ParametersAndMixerAreSavedAndLoadedAsXml()
        {
            // Parameters and mixer go to separate files, and each path is queued just before its
            // own click.
            string strParams = Repo.Temp("set.pcp");
            string strMixer = Repo.Temp("mix.pcm");
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                Assert.True(oManager.Connect(oLink));
                CopterParameters oParams = (CopterParameters)oManager.Parameters;
                oParams.PNick = 21;
                oParams.Mixers[2].Gas = 25;
                oManager.Files.Enqueue(strParams);
                oManager.Click("buttonSaveParams");
                oManager.Files.Enqueue(strMixer);
                oManager.Click("buttonSaveMixer");

                oParams.PNick = 3;
                oParams.Mixers[2].Gas = 0;
                oManager.Files.Enqueue(strParams);
                oManager.Click("buttonLoadParams");
                oManager.Files.Enqueue(strMixer);
                oManager.Click("buttonLoadMixer");
                // Both values were changed after saving, so they can only come back from the
                // files.
                Assert.Equal(21, oParams.PNick);
                Assert.Equal(25, oParams.Mixers[2].Gas);
                Assert.Equal("QUAD+", oParams.Mixername.TrimEnd('\0'));
                Assert.Empty(oManager.Messages);
            }
        }
    }
}
