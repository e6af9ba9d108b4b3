/*
 * Holds the OSD's settings as a raw 4096-byte image plus a 50-byte version block, and exposes
 * typed, attribute-tagged properties that read and write fixed byte offsets in them. Data enters
 * through the two Copy methods or Load, is edited in place through the properties and the panel
 * methods, and leaves through Buffer or Save. Most global options sit in bytes 0–21, followed from
 * byte 32 by one 56-byte block per screen that holds two bytes per panel. Save and Load share one
 * file layout: an 8-byte tag, the version block, then the settings image.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using PCCMON;

namespace PCCMON
{
    class OSDParameters : ICopterParameters
    {
        public OSDParameters()
        {
        }

        /// <summary>
        /// Bytes per screen block; CurrentSetting multiplies the screen number by this, so each
        /// screen holds 28 two-byte panel entries.
        /// </summary>
        const int iScreenSize = 56;              // Size of on one display

        /// <summary>
        /// Editor-side screen number behind EditorSetting; the panel methods do not read it, they
        /// use buffer byte 2 via CurSetting.
        /// </summary>
        int iCurScreen;
        /// <summary>
        /// Settings image; every property offset below indexes into it, and Save and Load write and
        /// read all 4096 bytes.
        /// </summary>
        byte[] bBuffer = new byte[4 * 1024];
        /// <summary>
        /// Version block; bytes 2 to 6 back the read-only version properties, and Load rejects
        /// files whose byte 2 is not 1.
        /// </summary>
        byte[] bVersionBuffer = new byte[50];

        /// <summary>
        /// Copies iSize bytes from the start of the source into the image; an iSize beyond either
        /// array's length makes Array.Copy throw, and bytes past iSize keep their old values.
        /// </summary>
        public void CopyFromBuffer(byte[] bSourceBuffer, int iSize)
        {
            Array.Copy(bSourceBuffer, bBuffer, iSize);
        }

        /// <summary>
        /// Same as CopyFromBuffer for the version block, whose limit is 50 bytes.
        /// </summary>
        public void CopyVersionsFromBuffer(byte[] bSourceBuffer, int iSize)
        {
            Array.Copy(bSourceBuffer, bVersionBuffer, iSize);
        }

        /// <summary>
        /// Returns the live array, so changes made through it show up in every property.
        /// </summary>
        public byte[] Buffer
        {
            get
            {
                return bBuffer;
            }
        }

        /// <summary>
        /// Writes a file only when the user confirms the dialog; cancelling leaves nothing written.
        /// </summary>
        public void Save()
        {
            SaveFileDialog oDlg = new SaveFileDialog();
            oDlg.AddExtension = true;
            oDlg.CheckPathExists = true;
            oDlg.DefaultExt = "osd";
            oDlg.Filter = "OSD Settings (*.osd)|*.osd";
            oDlg.OverwritePrompt = true;
            
            
            DialogResult oResult = oDlg.ShowDialog();
            if (oResult == DialogResult.OK)
            {
                try
                {
                    using (Stream oStream = oDlg.OpenFile())
                    {
                        // The tag is ASCII, so its UTF-8 encoding is exactly the 8 bytes written;
                        // Load compares against the same text.
                        oStream.Write(Encoding.UTF8.GetBytes("OSD_0001"), 0, 8);
                        oStream.Write(bVersionBuffer, 0, bVersionBuffer.Length);
                        oStream.Write(bBuffer, 0, bBuffer.Length);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure from opening or writing the file is shown in a message box
                    // instead of reaching the caller.
                    MessageBox.Show("Fehler: Die Datei konnte nicht geladen werden: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads a file in the Save layout; the tag and version checks run before anything in this
        /// object is replaced.
        /// </summary>
        public void Load()
        {
            OpenFileDialog oDlg = new OpenFileDialog();
            oDlg.AddExtension = true;
            oDlg.CheckPathExists = true;
            oDlg.DefaultExt = "osd";
            oDlg.Filter = "OSD Settings (*.osd)|*.osd";

            DialogResult oResult = oDlg.ShowDialog();
            byte[] bStr = new byte[8];

            if (oResult == DialogResult.OK)
            {
                try
                {
                    using (Stream oStream = oDlg.OpenFile())
                    {
                        oStream.Read(bStr, 0, bStr.Length);
                        // A wrong tag stops here with both buffers unchanged.
                        if (Encoding.UTF8.GetString(bStr) != "OSD_0001")
                        {
                            MessageBox.Show("Fehler: Die gewählte Datei ist keine gültige .osd Settings-Datei");
                            return;
                        }
                        byte[] bVersion = new byte[bVersionBuffer.Length];
                        oStream.Read(bVersion, 0, bVersion.Length);

                        // Only version blocks whose byte 2 is 1 are accepted; this is the byte
                        // SettingsVersion reports.
                        if (bVersion[2] != 1)
                        {
                            MessageBox.Show("Fehler: Die Version dieser .osd Settings Datei ist inkompatibel mit dieser Version des SOLMEVIA-Managers.");
                            return;
                        }
                        // The version block is swapped only after the check passes, and the
                        // settings are then read straight into the existing image array.
                        bVersionBuffer = bVersion;
                        oStream.Read(bBuffer, 0, bBuffer.Length);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Fehler: Die Datei konnte nicht geladen werden: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Start of the current screen's panel block. Example: screen 2 gives 2 * 56 + 32 = 144, so
        /// panel 0 sits at bytes 144–145 and panel 3 at 150–151.
        /// </summary>
        public int CurrentSetting() { return CurSetting * iScreenSize + 32; }    // return start index of current screen definition
        public int CurrentMixer() { return 0; }

        #region ICopterParameters Members
        /// <summary>
        /// The mixer members of the interface hold nothing here: getters return fixed values and
        /// setters discard their input.
        /// </summary>
        public Int32 EditorMixer
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public Int32 MixerOrientation
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public String Mixername
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        public MixerEntry[] Mixers
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        #endregion

        [Category("System"), Tab("System"), DisplayName("Settings Version"),
        Description("Aktuelle Versionsnummer der Settings"),
        ReadOnly(true)]
        public Int32 SettingsRevision
        {
            get
            {
                // Reads bytes 0 and 1 as a signed 16-bit value in the platform's byte order.
                return BitConverter.ToInt16(bBuffer, 0);
            }
        }

        [Category("System"), Tab("System"), DisplayName("Aktueller Screen"),
        Description("Die Nummer des am OSD aktiven Bildschirms"),
        ReadOnly(true)]
        public Int32 CurSetting
        {
            get
            {
                // Byte 2 is read as signed, so stored values above 127 come back negative;
                // CurrentSetting uses this value to find the panel block.
                return (SByte)bBuffer[2];
            }
            set
            {
                // Writing here moves every later SetPanel and GetPanel call to another screen's
                // block.
                bBuffer[2] = (byte)value;
            }
        }

        /// <summary>
        /// Editor-side screen choice kept outside the image, so it is neither saved nor loaded.
        /// </summary>
        public Int32 EditorSetting
        {
            get { return iCurScreen; }
            set { iCurScreen = value; }
        }


        public Int32 CurMixer
        {
            get
            {
                // Byte 265, read as a signed value.
                return (SByte)bBuffer[265];
            }
            set
            {
                bBuffer[265] = (byte)value;
            }
        }

        [Category("System"), Description("Versionsnummer der Einstellungen"), DisplayName("Settings Version")]
        [ReadOnly(true)]
        [Tab("System")]
        public Int32 SettingsVersion
        {
            // Version byte 2; Load accepts only files where it is 1.
            get { return bVersionBuffer[2]; }
        }

        [Category("System"), Description("Revisionsnummer der Software"), DisplayName("Software Version")]
        [ReadOnly(true)]
        [Tab("System")]
        public Int32 SoftwareVersion
        {
            get { return bVersionBuffer[3]; }
        }

        [Category("System"), Description("Größe der Einstellungsdaten in Bytes"), DisplayName("Settings Groesse")]
        [ReadOnly(true)]
        [Tab("System")]
        public Int32 SettingsSize
        {
            // Version byte 4 plus 255, so a stored 0 reports 255 and a stored 255 reports 510.
            get { return bVersionBuffer[4] + 255; }
        }

        [Category("System"), Description("Größe der Debugdaten in Bytes"), DisplayName("Debug Groesse")]
        [ReadOnly(true)]
        [Tab("System")]
        public Int32 DebugSize
        {
            get { return bVersionBuffer[5]; }
        }

        [Category("System"), Description("I²C Flags"), DisplayName("I2C Flags")]
        [ReadOnly(true)]
        [Tab("System")]
        public Int32 I2CFlags
        {
            get { return bVersionBuffer[6]; }
        }

        #region Tab "Extras"

        [Category("Video"), Description("Videomodus des OSD"), DisplayName("Modus")]
        [ReadOnly(false)]
        [Tab("Extras")]
        public VideoMode VidMode
        {
            // Byte 3 is cast to VideoMode without a range check, so an unknown byte gives an enum
            // value with no named member.
            get { return (VideoMode)bBuffer[3]; }
            set { bBuffer[3] = (byte)value; }
        }

        [Category("Maßsystem"), Description("Zu verwendendes Einheitensystem (Metrisch oder Imperial)"), DisplayName("Einheiten")]
        [ReadOnly(false)]
        [Tab("Extras")]
        public MetricSystem MetricSys
        {
            get { return (MetricSystem)bBuffer[4]; }
            set { bBuffer[4] = (byte)value; }
        }

        [Category("Allgemein"), Description("Callsign zur Funkidentifikation (wird im Callsign-Panel angezeigt)"), DisplayName("Callsign")]
        [Tab("Extras")]
        public String Callsign
        {
            get
            {
                // Bytes 5 to 14 hold the callsign; an image whose first callsign byte is zero
                // reads back as an empty string.
                String strReturn = Encoding.UTF8.GetString(bBuffer, 5, 10);
                if (String.IsNullOrEmpty(strReturn) || strReturn.StartsWith("\0", StringComparison.Ordinal))
                {
                    strReturn = "";
                }
                return strReturn;
            }
            set
            {
                // Encodes the whole value, but only its first 10 bytes can be copied.
                byte[] bCallsign = Encoding.UTF8.GetBytes(value);
                // Cleared first, so a shorter callsign leaves none of the old one behind.
                Array.Clear(bBuffer, 5, 10);
                // Taking the smaller length keeps the copy inside bytes 5–14.
                Array.Copy(bCallsign, 0, bBuffer, 5, Math.Min(bCallsign.Length,10));
                // Byte 14 is then forced to zero, so at most 9 bytes of text survive: a 12-byte
                // callsign keeps its first 9 bytes and a zero terminator.
                bBuffer[14] = 0;
            }
        }

        [Tab("Extras")]
        [Category("Video"), Description("Helligkeit der weissen Zeichen im OSD"), DisplayName("Helligkeit")]
        public Int32 OSDBrightness
        {
            get
            {
                // Byte 15 is read signed; the setter passes the value through Limiter.Limit with
                // bounds 0 and 3 before the byte cast.
                return (SByte)bBuffer[15];
            }
            set
            {
                bBuffer[15] = (byte)Limiter.Limit(value,0,3);
            }
        }

        [Tab("Extras")]
        [Category("Warnungen"), Description("Sinkt der Batteriestand unter diese Schwelle, wird eine Warnung angezeigt."), DisplayName("Batteriewarnung ab %")]
        public Int32 BatteryWarning
        {
            get
            {
                // Byte 16, passed through Limiter.Limit with bounds 0 and 100 on write.
                return (SByte)bBuffer[16];
            }
            set
            {
                bBuffer[16] = (byte)Limiter.Limit(value,0,100);
            }
        }

        [Tab("Extras")]
        [Category("Warnungen"), Description("Wird diese Geschwindigkeit überschritten, wird eine Warnung angezeigt. In km/h oder mp/h abhängig vom eingestellten Maßsystem"), DisplayName("Geschwindigkeitslimit")]
        public Int32 SpeedWarning
        {
            get
            {
                // Byte 17, with the same 0 and 100 bounds on write.
                return (SByte)bBuffer[17];
            }
            set
            {      
                bBuffer[17] = (byte)Limiter.Limit(value,0,100);
            }
        }

        [Tab("Extras")]
        [Category("Schalter"), Description("EXT-Kanal, mit dem die Bildschirme des OSD gewechselt werden können."), DisplayName("Schirmwechsel EXT Kanal")]
        public CopterPort2.PortChannel2 ScreenSwitch
        {
            // Bytes 18 to 21 store enum values directly: the switch channel, then three FLIGHTMODE
            // values.
            get { return (CopterPort2.PortChannel2)bBuffer[18]; }
            set { bBuffer[18] = (byte)value; }
        }

        [Tab("Extras")]
        [Category("Schalter"), Description("Ein= Schalterposition bestimmt angezeigten Schirm, Aus = Positionswechsel des Schalters geht zum nächsten Schirm"), DisplayName("Direktwahl")]
        public FLIGHTMODE RotationToggle
        {
            get { return (FLIGHTMODE)bBuffer[19]; }
            set { bBuffer[19] = (byte)value; }
        }

        [Tab("Extras")]
        [Category("Allgemein"), Description("Gibt an, ob das OSD zur LCD-Terminalemulation verwendet werden soll."), DisplayName("LCD Emulation")]
        public FLIGHTMODE LCDEmu
        {
            get { return (FLIGHTMODE)bBuffer[20]; }
            set { bBuffer[20] = (byte)value; }
        }

        [Tab("Extras")]
        [Category("Allgemein"), Description("Schaltet den Statistikbildschirm ein oder aus."), DisplayName("Statistikbildschirm")]
        public FLIGHTMODE StatsScreen
        {
            get { return (FLIGHTMODE)bBuffer[21]; }
            set { bBuffer[21] = (byte)value; }
        }

        #endregion

        #region Tab "Panels"

        /// <summary>
        /// Packs a panel into the current screen's block: the x byte carries the position in bits
        /// 0–6 and a hide flag in bit 7, and the y byte follows it.
        /// </summary>
        public void SetPanel(int iIndex, int x, int y, bool fShow)
        {
            if (fShow)
            {
                // Example: x = 10 shown stores 10; hidden stores 10 | 128 = 138. Positions above
                // 127 lose their high bits either way.
                x &= 127;
            }
            else
            {
                x |= 128;
            }
            // CurrentSetting is evaluated for each write, so both bytes land in the block of the
            // screen named in byte 2.
            bBuffer[CurrentSetting() + iIndex * 2] = (byte)x;
            bBuffer[CurrentSetting() + iIndex * 2 + 1] = (byte)y;
        }

        public bool GetPanelShow(int iIndex)
        {
            // The signed cast sign-extends bit 7 into the int, so the & 128 test still sees the
            // hide flag: 138 becomes -118, and -118 & 128 is 128, so the panel reads as hidden.
            Int32 x = (SByte)bBuffer[CurrentSetting() + iIndex * 2];

            return (x & 128) == 0;
        }

        public Int32 GetPanelX(int iIndex)
        {
            Int32 x = (SByte)bBuffer[CurrentSetting() + iIndex * 2];
            // Masking drops the hide flag: -118 & 127 gives back 10.
            x &= 127;
            return x;
        }

        public Int32 GetPanelY(int iIndex)
        {
            // The y byte is read signed, so y values above 127 come back negative.
            return (SByte)bBuffer[CurrentSetting() + iIndex * 2 + 1];
        }
        #endregion

        #region ICopterParameters Members

        /// <summary>
        /// Appends a child element named strName whose only content is strValue as text.
        /// </summary>
        private void CreateXmlElement(XmlDocument oDoc, XmlElement oElement, String strName, String strValue)
        {
            XmlElement attElement = oDoc.CreateElement(strName);
            attElement.AppendChild(oDoc.CreateTextNode(strValue));
            oElement.AppendChild(attElement);
        }

        /// <summary>
        /// Returns 0 when the XPath finds no node; non-numeric text makes Convert.ToInt32 throw.
        /// </summary>
        private int GetNodeValue(XmlDocument oDoc, String strName)
        {
            XmlNode oNode = oDoc.SelectSingleNode(strName);
            if (oNode == null)
            {
                return 0;
            }
            return Convert.ToInt32(oNode.InnerText);
        }

        /// <summary>
        /// Returns the empty string when no node matches.
        /// </summary>
        private String GetNodeText(XmlDocument oDoc, String strName)
        {
            XmlNode oNode = oDoc.SelectSingleNode(strName);
            if (oNode == null)
            {
                return "";
            }
            return (oNode.InnerText);
        }

        public bool LoadFromXML(XmlDocument oDoc)
        {
            return true;
        }

        public bool SaveToXML(XmlDocument oDoc)
        {
            XmlElement rootNode = oDoc.CreateElement("Parameters");

            return true;
        }

        #endregion
    }


}
