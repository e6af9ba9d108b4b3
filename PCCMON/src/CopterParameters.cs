/*
 * Holds one device's settings image and version data in memory and exposes them to a property
 * grid. Every editable property reads or writes bytes at fixed offsets in one shared 4096-byte
 * buffer. The per-setting and mixer values are located relative to the slot the editor has
 * selected. The buffer is filled from the device through CopyFromBuffer or from a .solmevia file
 * through Load, and written back out through Save. Port and mixer-entry objects hold a reference
 * to the same array, so they see every change without copying. A small XML form carries only the
 * per-setting controller values.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;


namespace PCCMON
{
    // Definiert das Tab-Attribut - Wird zur Aufteilung der EInstellparameter auf Reiter genutzt
    class Tab : Attribute
    {
        public Tab(string strTabname)
        {
            m_strTabName = strTabname;
        }

        /// <summary>
        /// Both accessors return the name passed to the constructor, so formatting the attribute as
        /// a string also yields the tab name.
        /// </summary>
        public string GetTabName() { return m_strTabName; }
        public override string ToString() { return m_strTabName; }

        private string m_strTabName;
    }

    /// <summary>
    /// Byte offsets below are absolute indexes into bBuffer unless a property adds them to
    /// CurrentSetting() or CurrentMixer().
    /// </summary>
    class CopterParameters : ICopterParameters
    {
        /// <summary>
        /// Stride between consecutive setting slots: a property at offset k of slot n lives at n *
        /// 22 + 4 + k.
        /// </summary>
        private const int iSettingSize = 22;
        /// <summary>
        /// A mixer slot is an 8-byte name, one orientation byte and eight 4-byte entries: 8 + 1 +
        /// 32 = 41.
        /// </summary>
        private const int iMixerSize = 41;

        /// <summary>
        /// Receives values written to properties whose setters must not touch the buffer, so grid
        /// edits to them are discarded.
        /// </summary>
        int iIgnored;
        /// <summary>
        /// Editor-side slot choice, independent of the device's active setting in byte 2; changing
        /// it moves every per-setting property to another slot.
        /// </summary>
        private int iCurSetting;
        /// <summary>
        /// Editor-side mixer choice; EditorMixer's setter must be used to change it so the mixer
        /// entries are re-pointed.
        /// </summary>
        private int iCurMixer;
        /// <summary>
        /// The single settings image; CopterPort and MixerEntry objects keep references to this
        /// exact array, so it is filled in place rather than replaced.
        /// </summary>
        private byte[] bBuffer = new byte[4096];
        /// <summary>
        /// Device version block; bytes 2 to 6 are exposed by the read-only System properties.
        /// </summary>
        private byte[] bVersionBuffer = new byte[50];
        private CopterPort[] oCopterPorts = new CopterPort[9];
        private MixerEntry[] oMixerEntries = new MixerEntry[8];

        public CopterParameters()
        {
            for (int iPort = 0; iPort < 9; iPort++)
            {
                oCopterPorts[iPort] = new CopterPort();
                // Each port shares the settings array and addresses it at indices 266 to 274,
                // directly before ACCSwitch at 275.
                oCopterPorts[iPort].bBuffer = bBuffer;
                oCopterPorts[iPort].iIndex = 266 + iPort;
            }

            for (int iEntry = 0; iEntry < 8; iEntry++)
            {
                oMixerEntries[iEntry] = new MixerEntry();
                oMixerEntries[iEntry].bBuffer = bBuffer;
                // iCurMixer is still 0 here, so the entries start at 171 + 9 = 180 and step by 4
                // up to 208.
                oMixerEntries[iEntry].iIndex = CurrentMixer() + 9 + iEntry * 4;
            }
        }

        public void CopyFromBuffer(byte[] bSourceBuffer, int iSize)
        {
            // Copies into the existing array so port and mixer objects stay attached; Array.Copy
            // throws if iSize exceeds either array's length.
            Array.Copy(bSourceBuffer, bBuffer, iSize);
        }

        public void CopyVersionsFromBuffer(byte[] bSourceBuffer, int iSize)
        {
            Array.Copy(bSourceBuffer, bVersionBuffer, iSize);
        }

        public byte[] Buffer
        {
            // Returns the live array, not a copy, so writes through it change every property and
            // sub-object at once.
            get { return bBuffer; }
        }

        /// <summary>
        /// File layout: the 8-byte ASCII tag "SOLMEVIA" (the first 8 bytes of "SOLMEVIA_0001"), then
        /// all 50 version bytes, then all 4096 settings bytes. Every save is therefore 4154 bytes long,
        /// however big the device's settings really are.
        /// </summary>
        public void Save()
        {
            SaveFileDialog oDialog = new SaveFileDialog();
            oDialog.AddExtension = true;
            oDialog.CheckPathExists = true;
            oDialog.DefaultExt = "solmevia";
            oDialog.Filter = "SOLMEVIA Settings (*.solmevia)|*.solmevia";
            oDialog.OverwritePrompt = true;

            DialogResult oResult = oDialog.ShowDialog();
            if (oResult == DialogResult.OK)
            {
                try
                {
                    // SaveFileDialog.OpenFile creates or truncates the chosen file, so an older,
                    // longer file is fully replaced.
                    using (Stream oStream = oDialog.OpenFile())
                    {
                        oStream.Write(Encoding.UTF8.GetBytes("SOLMEVIA_0001"), 0, 8);
                        oStream.Write(bVersionBuffer, 0, bVersionBuffer.Length);
                        oStream.Write(bBuffer, 0, bBuffer.Length);
                    }
                }
                catch (Exception ex)
                {
                    // The failure is only shown to the user; the method returns normally and
                    // callers cannot tell the save did not happen.
                    MessageBox.Show("Fehler: Die Datei konnte nicht geladen werden: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads the three parts in the same order Save writes them. A wrong tag or settings
        /// version leaves both buffers untouched.
        /// </summary>
        public void Load()
        {
            OpenFileDialog oDialog = new OpenFileDialog();
            byte[] bHeader = new byte[8];
            oDialog.AddExtension = true;
            oDialog.CheckPathExists = true;
            oDialog.DefaultExt = "solmevia";
            oDialog.Filter = "SOLMEVIA Settings (*.solmevia)|*.solmevia";

            DialogResult oResult = oDialog.ShowDialog();
            if (oResult == DialogResult.OK)
            {
                try
                {
                    using (Stream oStream = oDialog.OpenFile())
                    {
                        // The comparison needs all 8 bytes to decode exactly to the tag; anything
                        // else, including a short file, ends the load here.
                        oStream.Read(bHeader, 0, bHeader.Length);
                        if (Encoding.UTF8.GetString(bHeader) != "SOLMEVIA")
                        {
                            MessageBox.Show("Fehler: Die gewählte Datei ist keine gültige .solmevia Settings-Datei");
                            return;
                        }

                        // The file's version bytes are checked before they replace the version
                        // buffer, so a refused file leaves version and settings as they were.
                        byte[] bVersion = new byte[bVersionBuffer.Length];
                        oStream.Read(bVersion, 0, bVersion.Length);
                        // Byte 2 of the version block is the same byte SettingsVersion reports;
                        // only files carrying 61 there are accepted.
                        if (bVersion[2] != 61)
                        {
                            MessageBox.Show("Fehler: Die Version dieser .solmevia Settings Datei ist inkompatibel mit dieser Version des SOLMEVIA-Managers.");
                            return;
                        }

                        // Assigning a new array is fine here because nothing else holds a
                        // reference to the version buffer.
                        bVersionBuffer = bVersion;
                        // Read into the existing settings array, which keeps the ports and mixer
                        // entries pointing at the loaded data.
                        oStream.Read(bBuffer, 0, bBuffer.Length);
                    }
                }
                catch (Exception ex)
                {
                    // Covers open and read failures; buffers already replaced before the exception
                    // stay replaced.
                    MessageBox.Show("Fehler: Die Datei konnte nicht geladen werden: " + ex.Message);
                }
            }
        }

        public int CurrentSetting()
        {
            // Example: EditorSetting 2 gives 2 * 22 + 4 = 48, so PNick is byte 48 and DStickGier
            // byte 64.
            return iCurSetting * iSettingSize + 4;
        }

        public int CurrentMixer()
        {
            // Example: EditorMixer 1 gives 1 * 41 + 171 = 212; the name is bytes 212 to 219,
            // orientation 220 and the first entry starts at 221.
            return iCurMixer * iMixerSize + 171;
        }

        [Category("System")]
        [Tab("System")]
        [ReadOnly(true)]
        [DisplayName("Settings Version")]
        [Description("Aktuelle Versionsnummer der Settings")]
        public int SettingsRevision
        {
            // Bytes 0 and 1 read as a 16-bit value in the machine's byte order.
            get { return BitConverter.ToInt16(bBuffer, 0); }
            // Writes are discarded so the revision in the buffer cannot be changed from the grid.
            set { iIgnored = value; }
        }

        [Category("System")]
        [Tab("System")]
        [ReadOnly(true)]
        [DisplayName("Aktuelles Setting")]
        [Description("Die Nummer des am Kopter aktiven Settings")]
        public int CurSetting
        {
            // Byte 2 is the slot active on the device; it is read signed, so stored values above
            // 127 appear negative.
            get { return (sbyte)bBuffer[2]; }
            set { bBuffer[2] = (byte)value; }
        }

        [Category("System")]
        [Tab("System")]
        [ReadOnly(true)]
        [Browsable(false)]
        [DisplayName("Editor Setting")]
        [Description("Die Nummer des intern aktiven Settings")]
        public int EditorSetting
        {
            // No re-pointing is needed here, because every per-setting property calls
            // CurrentSetting() on each access.
            get { return iCurSetting; }
            set { iCurSetting = value; }
        }

        [Category("System")]
        [Tab("System")]
        [ReadOnly(true)]
        [Browsable(false)]
        [DisplayName("Editor Mixer")]
        [Description("Die Nummer des intern aktiven Mixers")]
        public int EditorMixer
        {
            get { return iCurMixer; }
            set
            {
                iCurMixer = value;
                // Mixer entries store an absolute index, so each one is recomputed against the new
                // CurrentMixer(); skipping this leaves them editing the previous mixer.
                for (int iEntry = 0; iEntry < 8; iEntry++)
                {
                    oMixerEntries[iEntry].bBuffer = bBuffer;
                    oMixerEntries[iEntry].iIndex = CurrentMixer() + 9 + iEntry * 4;
                }
            }
        }

        [Category("System")]
        [Tab("System")]
        [ReadOnly(true)]
        [DisplayName("Sender eingelernt")]
        [Description("Gibt an, ob die Fernsteuerung eingelernt wurde")]
        public int ReceiverSetUp
        {
            // Byte 3 is read signed, and writes go to iIgnored so the buffer stays unchanged.
            get { return (sbyte)bBuffer[3]; }
            set { iIgnored = value; }
        }

        [Category("System")]
        [Tab("System")]
        [ReadOnly(true)]
        [DisplayName("Mixer-Index")]
        [Description("Aktuell eingestellter Mixer")]
        public int CurMixer
        {
            // Byte 265 is the device's selected mixer and is separate from EditorMixer, which only
            // picks what the editor shows.
            get { return (sbyte)bBuffer[265]; }
            set { bBuffer[265] = (byte)value; }
        }

        [Category("System")]
        [Tab("System")]
        [ReadOnly(true)]
        [DisplayName("Settings Version")]
        [Description("Versionsnummer der Einstellungen")]
        public int SettingsVersion
        {
            // The version properties have no setters and only read the block filled by
            // CopyVersionsFromBuffer or Load.
            get { return bVersionBuffer[2]; }
        }

        [Category("System")]
        [Tab("System")]
        [ReadOnly(true)]
        [DisplayName("Software Version")]
        [Description("Revisionsnummer der Software")]
        public int SoftwareVersion
        {
            get { return bVersionBuffer[3]; }
        }

        [Category("System")]
        [Tab("System")]
        [ReadOnly(true)]
        [DisplayName("Settings Groesse")]
        [Description("Größe der Einstellungsdaten in Bytes")]
        public int SettingsSize
        {
            // A single byte cannot hold the size, so 255 is added; a stored 37 reports 292.
            get { return bVersionBuffer[4] + 255; }
        }

        [Category("System")]
        [Tab("System")]
        [ReadOnly(true)]
        [DisplayName("Debug Groesse")]
        [Description("Größe der Debugdaten in Bytes")]
        public int DebugSize
        {
            get { return bVersionBuffer[5]; }
        }

        [Category("System")]
        [Tab("System")]
        [ReadOnly(true)]
        [DisplayName("I2C Flags")]
        [Description("I²C Flags")]
        public int I2CFlags
        {
            // Reported unsigned, unlike most settings bytes.
            get { return bVersionBuffer[6]; }
        }

        [Category("Lageregler")]
        [Tab("Params")]
        [DisplayName("P Nick/Roll")]
        [Description("Proportionalwert für Nick und Roll")]
        public int PNick
        {
            // Offset 0 of the selected setting slot; read signed, and the setter passes the value
            // through Limiter.Limit with bounds 0 and 50 before truncating to a byte.
            get { return (sbyte)bBuffer[CurrentSetting()]; }
            set { bBuffer[CurrentSetting()] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Lageregler")]
        [Tab("Params")]
        [DisplayName("I Nick/Roll")]
        [Description("Integralwert für Nick und Roll")]
        public int INick
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 1]; }
            set { bBuffer[CurrentSetting() + 1] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Lageregler")]
        [Tab("Params")]
        [DisplayName("D Nick/Roll")]
        [Description("Differentialwert für Nick und Roll")]
        public int DNick
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 2]; }
            set { bBuffer[CurrentSetting() + 2] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Höhenregler")]
        [Tab("Params")]
        [DisplayName("P Höhe")]
        [Description("Proportionalwert für Höhenregler")]
        public int PHeight
        {
            // Height values occupy slot offsets 3 to 5, between the nick/roll triplet at 0 to 2
            // and the yaw triplet at 6 to 8.
            get { return (sbyte)bBuffer[CurrentSetting() + 3]; }
            set { bBuffer[CurrentSetting() + 3] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Höhenregler")]
        [Tab("Params")]
        [DisplayName("I Höhe")]
        [Description("Integralwert für Höhenregler")]
        public int IHeight
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 4]; }
            set { bBuffer[CurrentSetting() + 4] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Höhenregler")]
        [Tab("Params")]
        [DisplayName("D Höhe")]
        [Description("Differentialwert für Höhenregler")]
        public int DHeight
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 5]; }
            set { bBuffer[CurrentSetting() + 5] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Lageregler")]
        [Tab("Params")]
        [DisplayName("P Gier")]
        [Description("Proportionalwert für Gier")]
        public int PGier
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 6]; }
            set { bBuffer[CurrentSetting() + 6] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Lageregler")]
        [Tab("Params")]
        [DisplayName("I Gier")]
        [Description("Integralwert für Gier")]
        public int IGier
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 7]; }
            set { bBuffer[CurrentSetting() + 7] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Lageregler")]
        [Tab("Params")]
        [DisplayName("D Gier")]
        [Description("Differentialwert für Gier")]
        public int DGier
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 8]; }
            set { bBuffer[CurrentSetting() + 8] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Beschleunigungssensor")]
        [Tab("Params")]
        [DisplayName("P ACC")]
        [Description("Proportionalwert für den ACC-Absolutwinkel Regler. Steuert die Rückstellgeschwindigkeit in die Neutrallage")]
        public int PACC
        {
            // Offsets 18, 20 and 21 are the last used in the 22-byte slot; no property reads
            // offsets 12 to 14, 17 or 19.
            get { return (sbyte)bBuffer[CurrentSetting() + 18]; }
            set { bBuffer[CurrentSetting() + 18] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Flugmodus")]
        [Tab("Params")]
        [DisplayName("ACC Modus")]
        [Description("Steuert den ACC Sensor. Aus= immer aus, Ein = immer ein oder kontrollierbar per Schalter (unter 'Extras' einstellbar)")]
        public FLIGHTMODE FLMODE
        {
            get { return (FLIGHTMODE)bBuffer[CurrentSetting() + 20]; }
            // The getter casts the raw byte to the enum unsigned, while the setter casts the enum
            // to sbyte before applying the 0 to 50 bounds.
            set { bBuffer[CurrentSetting() + 20] = (byte)Limiter.Limit((sbyte)value, 0, 50); }
        }

        [Category("Beschleunigungssensor")]
        [Tab("Params")]
        [DisplayName("ACC Stick")]
        [Description("Multiplikator für Nick/Roll wenn im ACC-Modus geflogen wird. Skaliert die unter P/I/E Stick angegebenen Werte für den ACC-Modus")]
        public int PStickACC
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 21]; }
            // Bounds 5 to 120 stay below 128, so the signed read returns exactly what was stored.
            set { bBuffer[CurrentSetting() + 21] = (byte)Limiter.Limit(value, 5, 120); }
        }

        [Category("Stickempfindlichkeit")]
        [Tab("Params")]
        [DisplayName("P Stick")]
        [Description("Stickmultiplikator für Nick/Roll")]
        public int PStick
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 9]; }
            // The lower bound is 1 here, unlike the 0 used for the other stick values; the yaw
            // stick multiplier at offset 15 does the same.
            set { bBuffer[CurrentSetting() + 9] = (byte)Limiter.Limit(value, 1, 50); }
        }

        [Category("Stickempfindlichkeit")]
        [Tab("Params")]
        [DisplayName("D Stick")]
        [Description("Stick Direktbeimischung für Nick/Roll")]
        public int DStick
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 10]; }
            set { bBuffer[CurrentSetting() + 10] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Stickempfindlichkeit")]
        [Tab("Params")]
        [DisplayName("E Stick")]
        [Description("Stick Exponentialfaktor für Nick/Roll")]
        public int EStick
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 11]; }
            set { bBuffer[CurrentSetting() + 11] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Stickempfindlichkeit")]
        [Tab("Params")]
        [DisplayName("P Stick Gier")]
        [Description("Stickmultiplikator für Gier")]
        public int PStickGier
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 15]; }
            set { bBuffer[CurrentSetting() + 15] = (byte)Limiter.Limit(value, 1, 50); }
        }

        [Category("Stickempfindlichkeit")]
        [Tab("Params")]
        [DisplayName("D Stick Gier")]
        [Description("Stick Direktbeimischung für Gier")]
        public int DStickGier
        {
            get { return (sbyte)bBuffer[CurrentSetting() + 16]; }
            set { bBuffer[CurrentSetting() + 16] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Category("Gyros")]
        [Tab("Gyro")]
        [DisplayName("Filterfrequenz")]
        [Description("Gyro Filterfrequenz. Je niedriger, desto mehr Vibrationen werden gefiltert, aber desto schwammiger reagiert der Kopter auf Störeinflüsse.")]
        public int FFilter
        {
            // Bytes 257 and 258 form a 16-bit value; the setter applies bounds 50 to 300 before
            // converting to short.
            get { return BitConverter.ToInt16(bBuffer, 257); }
            set { Array.Copy(BitConverter.GetBytes((short)Limiter.Limit(value, 50, 300)), 0, bBuffer, 257, 2); }
        }

        [Category("Akku")]
        [Tab("Sicherheit")]
        [DisplayName("Akku-Warnschwelle")]
        [Description("Falls diese Akkuspannung (in mV) unterschritten wird, beginnt der Summer der SOLMEVIA zu piepen.")]
        public int LoBatt
        {
            // Stored in units of 10 mV: a write of 11105 stores 1110 and reads back as 11100,
            // dropping the last digit.
            get { return BitConverter.ToInt16(bBuffer, 259) * 10; }
            set { Array.Copy(BitConverter.GetBytes((short)(Limiter.Limit(value, 5000, 20000) / 10)), 0, bBuffer, 259, 2); }
        }

        [Category("Failsafe")]
        [Tab("Sicherheit")]
        [DisplayName("Notgas")]
        [Description("Gaswert der eingestellt wird, wenn kein Fernsteuersignal mehr empfangen wird.")]
        public int FailsafeGas
        {
            get { return BitConverter.ToInt16(bBuffer, 261); }
            // Bytes 261 and 262, bounded 40 to 512.
            set { Array.Copy(BitConverter.GetBytes((short)Limiter.Limit(value, 40, 512)), 0, bBuffer, 261, 2); }
        }

        [Category("Failsafe")]
        [Tab("Sicherheit")]
        [DisplayName("Dauer Notgas")]
        [Description("Zeit (Sekunden), für die das Notgas gegeben wird, nachdem kein Fernsteuersignal mehr empfangen wurde.")]
        public int FailsafeTime
        {
            get { return BitConverter.ToInt16(bBuffer, 263); }
            // Bytes 263 and 264, bounded 1 to 300 seconds.
            set { Array.Copy(BitConverter.GetBytes((short)Limiter.Limit(value, 1, 300)), 0, bBuffer, 263, 2); }
        }

        [Category("Not-Aus")]
        [Tab("Sicherheit")]
        [DisplayName("Not-Aus EXT Kanal")]
        [Description("EXT-Kanal, auf den die Not-Aus Funktion für die Motore gelegt wird.")]
        public CopterPort.PortChannel KillSwitch
        {
            // Byte 256 is cast straight to the port channel enum with no range check in either
            // direction.
            get { return (CopterPort.PortChannel)bBuffer[256]; }
            set { bBuffer[256] = (byte)value; }
        }

        [Category("Motore")]
        [Tab("Motore")]
        [DisplayName("Ansprechfaktor")]
        [Description("Maximale Anzahl von Schritten für einen Motor pro Millisekunde")]
        public int MotorSteps
        {
            get { return (sbyte)bBuffer[255]; }
            // After the 30 to 120 bounds, integer division rounds down to a multiple of 5: 47 is
            // stored as 45.
            set { bBuffer[255] = (byte)(Limiter.Limit(value, 30, 120) / 5 * 5); }
        }

        [Category("Ausgänge")]
        [Tab("Extras")]
        // The trailing space: Mono's PropertyGrid drops a category that holds a property of its own name.
        [DisplayName("Ausgänge ")]
        [Description("Einstellungen für die schaltbaren Ausgänge")]
        [TypeConverter(typeof(CopterPortListConverter))]
        public CopterPort[] Ports
        {
            // Returns the same array the constructor built; a replacement array must hold ports
            // bound to bBuffer for edits to reach the buffer.
            get { return oCopterPorts; }
            set { oCopterPorts = value; }
        }

        [Category("Beschleunigungssensor")]
        [Tab("Extras")]
        [DisplayName("ACC Schalter EXT Kanal")]
        [Description("EXT-Kanal, mit dem der Beschleunigungssensor geschaltet werden kann.")]
        public CopterPort.PortChannel ACCSwitch
        {
            // ACCSwitch at 275 and BaroSwitch at 276 sit just after the nine port bytes.
            get { return (CopterPort.PortChannel)bBuffer[275]; }
            set { bBuffer[275] = (byte)value; }
        }

        [Category("Beschleunigungssensor")]
        [Tab("Extras")]
        [DisplayName("Trimwert Roll")]
        [Description("Beschleunigungssensor-Trimwert in 1/10°. Positive Werte trimmen nach Rechts.")]
        public int ACCTrimRoll
        {
            get { return (sbyte)bBuffer[277]; }
            // Negative values are stored in two's complement: -5 becomes byte 251 and reads back
            // as -5 through the sbyte cast.
            set { bBuffer[277] = (byte)Limiter.Limit(value, -127, 127); }
        }

        [Category("Beschleunigungssensor")]
        [Tab("Extras")]
        [DisplayName("Trimwert Nick")]
        [Description("Beschleunigungssensor-Trimwert in 1/10°. Positive Werte trimmen nach Vorne.")]
        public int ACCTrimPitch
        {
            get { return (sbyte)bBuffer[278]; }
            set { bBuffer[278] = (byte)Limiter.Limit(value, -127, 127); }
        }

        [Category("Höhenregler")]
        [Tab("Extras")]
        [DisplayName("Höhenschalter EXT Kanal")]
        [Description("EXT-Kanal, mit dem der Höhenregler geschaltet werden kann. Gleicher Schalter wie für ACC definiert einen 3-Stufen Schalter.")]
        public CopterPort.PortChannel BaroSwitch
        {
            get { return (CopterPort.PortChannel)bBuffer[276]; }
            set { bBuffer[276] = (byte)value; }
        }

        [Category("Kamera")]
        [Tab("Extras")]
        [DisplayName("Rollservo Neutralpunkt")]
        [Description("Servo-Nullpunkt für Rollausgleich")]
        public int GimbRollNull
        {
            get { return (sbyte)bBuffer[279]; }
            // The four gimbal bytes 279 to 282 all use the same signed -127 to 127 handling.
            set { bBuffer[279] = (byte)Limiter.Limit(value, -127, 127); }
        }

        [Category("Kamera")]
        [Tab("Extras")]
        [DisplayName("Rollservo Wegbereich")]
        [Description("Servo-Bereich für Rollausgleich (je größer desto intensiver werden die Nick-/Rollbewegungen auf das Servo übertragen).\rNegative Werte invertieren die Servobewegung")]
        public int GimbRollTravel
        {
            get { return (sbyte)bBuffer[280]; }
            set { bBuffer[280] = (byte)Limiter.Limit(value, -127, 127); }
        }

        [Category("Kamera")]
        [Tab("Extras")]
        [DisplayName("Nickservo Neutralpunkt")]
        [Description("Servo-Nullpunkt für Nickausgleich")]
        public int GimbPitchNull
        {
            get { return (sbyte)bBuffer[281]; }
            set { bBuffer[281] = (byte)Limiter.Limit(value, -127, 127); }
        }

        [Category("Kamera")]
        [Tab("Extras")]
        [DisplayName("Nickservo Wegbereich")]
        [Description("Servo-Bereich für Nickausgleich (je größer desto intensiver werden die Nick-/Rollbewegungen auf das Servo übertragen).\rNegative Werte invertieren die Servobewegung")]
        public int GimbPitchTravel
        {
            get { return (sbyte)bBuffer[282]; }
            set { bBuffer[282] = (byte)Limiter.Limit(value, -127, 127); }
        }

        [Category("Mixer")]
        [Tab("Mixer")]
        [DisplayName("Name")]
        [Description("Name des Mixers")]
        public string Mixername
        {
            get
            {
                // Always decodes 8 bytes, so a name shorter than that keeps its trailing NUL
                // characters in the returned string.
                string strName = Encoding.UTF8.GetString(bBuffer, CurrentMixer(), 8);
                // A slot whose first byte is 0 counts as unnamed and shows "Leer".
                if (string.IsNullOrEmpty(strName) || strName.StartsWith("\0", StringComparison.Ordinal))
                {
                    strName = "Leer";
                }
                return strName;
            }
            set
            {
                // The field is cleared first, so a shorter name leaves none of the old name's
                // bytes behind. At most 8 bytes are copied.
                byte[] bName = Encoding.UTF8.GetBytes(value);
                Array.Clear(bBuffer, CurrentMixer(), 8);
                Array.Copy(bName, 0, bBuffer, CurrentMixer(), Math.Min(bName.Length, 8));
                // Forcing the eighth byte to 0 leaves at most 7 visible name bytes: "ABCDEFGHI" is
                // stored as "ABCDEFG".
                bBuffer[CurrentMixer() + 7] = 0;
            }
        }

        [Category("Mixer")]
        [Tab("Mixer")]
        [Browsable(false)]
        [DisplayName("Orientierung")]
        [Description("Ausrichtung der SOLMEVIA im aktuellen Mixer")]
        public int MixerOrientation
        {
            get { return bBuffer[CurrentMixer() + 8]; }
            // Byte 8 of the mixer slot, read unsigned and bounded 0 to 7 on write.
            set { bBuffer[CurrentMixer() + 8] = (byte)Limiter.Limit(value, 0, 7); }
        }

        [Category("Mixer")]
        [Tab("Mixer")]
        [DisplayName("Mischertabelle")]
        [Description("Einstellungen für die einzelnen Motoren")]
        [TypeConverter(typeof(MixerListConverter))]
        public MixerEntry[] Mixers
        {
            // These entries follow EditorMixer only when it is changed through its setter.
            get { return oMixerEntries; }
            set { oMixerEntries = value; }
        }

        private void CreateXmlElement(XmlDocument oDoc, XmlElement oElement, string strName, string strValue)
        {
            // Adds one child element holding strValue as its text under oElement.
            XmlElement oChild = oDoc.CreateElement(strName);
            oChild.AppendChild(oDoc.CreateTextNode(strValue));
            oElement.AppendChild(oChild);
        }

        private int GetNodeValue(XmlDocument oDoc, string strName)
        {
            // Paths are absolute, starting at the document's /Parameters root.
            XmlNode oNode = oDoc.SelectSingleNode(strName);
            if (oNode == null)
            {
                // A missing element gives 0, which the property setters then receive like any
                // other value.
                return 0;
            }
            // Non-numeric text makes Convert.ToInt32 throw, and the exception leaves LoadFromXML
            // partway through.
            return Convert.ToInt32(oNode.InnerText);
        }

        private string GetNodeText(XmlDocument oDoc, string strName)
        {
            XmlNode oNode = oDoc.SelectSingleNode(strName);
            if (oNode == null)
            {
                // Returns an empty string rather than null when the element is absent.
                return "";
            }
            return oNode.InnerText;
        }

        public bool LoadFromXML(XmlDocument oDoc)
        {
            int iVersion = 1;
            // The initial 1 is always overwritten; a file without a Version element yields 0 and
            // so also skips the version-2 block.
            iVersion = GetNodeValue(oDoc, "/Parameters/Version");

            // Values go through the property setters, so they land in the slot chosen by
            // EditorSetting and get the same bounds as grid edits.
            PNick = GetNodeValue(oDoc, "/Parameters/P_PitchRoll");
            INick = GetNodeValue(oDoc, "/Parameters/I_PitchRoll");
            DNick = GetNodeValue(oDoc, "/Parameters/D_PitchRoll");
            PGier = GetNodeValue(oDoc, "/Parameters/P_Yaw");
            IGier = GetNodeValue(oDoc, "/Parameters/I_Yaw");
            DGier = GetNodeValue(oDoc, "/Parameters/D_Yaw");
            PStick = GetNodeValue(oDoc, "/Parameters/PStick");
            DStick = GetNodeValue(oDoc, "/Parameters/DStick");
            EStick = GetNodeValue(oDoc, "/Parameters/EStick");
            PStickGier = GetNodeValue(oDoc, "/Parameters/PStick_Yaw");
            DStickGier = GetNodeValue(oDoc, "/Parameters/DStick_Yaw");

            // Height, ACC and flight-mode values are read only for version 2 or later; older files
            // leave those bytes as they were.
            if (iVersion > 1)
            {
                PHeight = GetNodeValue(oDoc, "/Parameters/P_Height");
                IHeight = GetNodeValue(oDoc, "/Parameters/I_Height");
                DHeight = GetNodeValue(oDoc, "/Parameters/D_Height");
                PACC = GetNodeValue(oDoc, "/Parameters/P_ACC");
                PStickACC = GetNodeValue(oDoc, "/Parameters/PStick_ACC");
                FLMODE = (FLIGHTMODE)GetNodeValue(oDoc, "/Parameters/ACC_MODE");
            }

            // Returns true on every path that completes.
            return true;
        }

        public bool SaveToXML(XmlDocument oDoc)
        {
            // Only the per-setting controller values are written; system, safety, port and mixer
            // data are not part of the XML.
            XmlElement oRoot = oDoc.CreateElement("Parameters");
            // The version is written as 2 so LoadFromXML reads the height and ACC block back.
            CreateXmlElement(oDoc, oRoot, "Version", "2");
            CreateXmlElement(oDoc, oRoot, "P_PitchRoll", PNick.ToString());
            CreateXmlElement(oDoc, oRoot, "I_PitchRoll", INick.ToString());
            CreateXmlElement(oDoc, oRoot, "D_PitchRoll", DNick.ToString());
            CreateXmlElement(oDoc, oRoot, "P_Yaw", PGier.ToString());
            CreateXmlElement(oDoc, oRoot, "I_Yaw", IGier.ToString());
            CreateXmlElement(oDoc, oRoot, "D_Yaw", DGier.ToString());
            CreateXmlElement(oDoc, oRoot, "PStick", PStick.ToString());
            CreateXmlElement(oDoc, oRoot, "DStick", DStick.ToString());
            CreateXmlElement(oDoc, oRoot, "EStick", EStick.ToString());
            CreateXmlElement(oDoc, oRoot, "PStick_Yaw", PStickGier.ToString());
            CreateXmlElement(oDoc, oRoot, "DStick_Yaw", DStickGier.ToString());
            CreateXmlElement(oDoc, oRoot, "P_Height", PHeight.ToString());
            CreateXmlElement(oDoc, oRoot, "I_Height", IHeight.ToString());
            CreateXmlElement(oDoc, oRoot, "D_Height", DHeight.ToString());
            CreateXmlElement(oDoc, oRoot, "P_ACC", PACC.ToString());
            CreateXmlElement(oDoc, oRoot, "PStick_ACC", PStickACC.ToString());
            CreateXmlElement(oDoc, oRoot, "ACC_MODE", ((int)FLMODE).ToString());
            // oDoc must not already have a root element, because XmlDocument accepts only one and
            // AppendChild throws otherwise.
            oDoc.AppendChild(oRoot);
            return true;
        }
    }
}
