/*
 * Keeps a copter's settings as a 4096-byte raw block plus a 50-byte version block, and exposes
 * them as properties grouped for a property grid by Tab and Category attributes. Data comes in
 * through CopyFromBuffer, CopyVersionsFromBuffer or Load from a .solmevia file. It is read and
 * edited through the properties, and goes out through Buffer, Save or SaveToXML. Per-setting and
 * per-mixer properties work out their offset from EditorSetting and EditorMixer on every access,
 * while the system, safety and extras values sit at fixed absolute offsets. The port and
 * mixer-entry objects hold a reference to the same settings array, so that array is always filled
 * in place and never replaced.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.IO;
using System.Xml;

namespace PCCMON
{
    /// <summary>
    /// Holds one raw settings block plus a separate version block. Every property reads or writes
    /// bytes at fixed offsets in the settings block, so the offsets here must match the block
    /// exchanged through CopyFromBuffer and Buffer.
    /// </summary>
    class CopterParameters0016 : ICopterParameters
    {
        /// <summary>
        /// Bytes per setting. Setting n starts at n * 22 + 4, and each setting property reads at an
        /// offset from 0 to 21 inside that range.
        /// </summary>
        private const int iSettingSize = 22;
        /// <summary>
        /// Bytes per mixer: 8 name bytes, 1 orientation byte, then 8 entries of 4 bytes each (8 + 1
        /// + 32 = 41).
        /// </summary>
        private const int iMixerSize = 41;
        /// <summary>
        /// Receives writes to properties that are shown read-only, such as SettingsRevision and
        /// ReceiverSetUp, so those setters exist but never change bBuffer.
        /// </summary>
        private int iIgnored;
        /// <summary>
        /// Editor-side setting index used by CurrentSetting. It is kept apart from CurSetting,
        /// which is the copter's own active setting stored in byte 2.
        /// </summary>
        private int iCurSetting;
        /// <summary>
        /// Editor-side mixer index used by CurrentMixer. It is not stored in the buffer and is
        /// separate from CurMixer at byte 265.
        /// </summary>
        private int iCurMixer;
        /// <summary>
        /// The ports and mixer entries are given this same array in the constructor, so it is never
        /// replaced. CopyFromBuffer and Load copy into it so those shared references stay valid.
        /// </summary>
        private byte[] bBuffer = new byte[4096];
        /// <summary>
        /// Filled by CopyVersionsFromBuffer and Load, and read only by the version properties.
        /// Unlike bBuffer, Load replaces this array outright, since nothing else holds a reference
        /// to it.
        /// </summary>
        private byte[] bVersionBuffer = new byte[50];

        /// <summary>
        /// One object per output port. Each one shares bBuffer and keeps the absolute offset of its
        /// own byte.
        /// </summary>
        private CopterPort[] oCopterPorts = new CopterPort[9];
        /// <summary>
        /// One object per mixer-table row. Each row spans 4 bytes, and EditorMixer points all of
        /// them at the chosen mixer.
        /// </summary>
        private MixerEntry[] oMixerEntries = new MixerEntry[8];

        public CopterParameters0016()
        {
            // Nine ports read consecutive bytes 266 to 274, one per port.
            for (int i=0; i<9; i++)
            {
                oCopterPorts[i] = new CopterPort();
                // The port gets the live array rather than a copy, so its edits land directly in
                // the settings block that Buffer returns.
                oCopterPorts[i].bBuffer = bBuffer;
                oCopterPorts[i].iIndex = 266 + i;
            }
            // iCurMixer is still 0 here, so the entries start at 171 + 9 = 180 and run 180, 184,
            // ..., 208. EditorMixer moves them when another mixer is chosen.
            for (int i = 0; i < 8; i++)
            {
                oMixerEntries[i] = new MixerEntry();
                // Same shared reference as the ports, so editing a mixer row changes bBuffer
                // directly.
                oMixerEntries[i].bBuffer = bBuffer;
                oMixerEntries[i].iIndex = CurrentMixer()+9 + i * 4;
            }
        }

        /// <summary>
        /// Copies only the first iSize bytes. The rest of the buffer keeps its earlier content, and
        /// iSize above 4096 throws.
        /// </summary>
        public void CopyFromBuffer(Byte[] bSourceBuffer, int iSize)
        {
            Array.Copy(bSourceBuffer, bBuffer, iSize);
        }

        public void CopyVersionsFromBuffer(Byte[] bSourceBuffer, int iSize)
        {
            // The version block is 50 bytes, so Array.Copy throws for any iSize above 50.
            Array.Copy(bSourceBuffer, bVersionBuffer, iSize);
        }

        public Byte[] Buffer
        {
            // Returns the live settings array. Anything a caller writes into it shows up at once
            // in every property, port and mixer entry.
            get { return bBuffer; }
        }

        /// <summary>
        /// File layout: an 8-byte signature, then the whole 50-byte version block, then the whole
        /// 4096-byte settings block. Load reads the parts back in this order.
        /// </summary>
        public void Save()
        {
            // The dialog adds the .solmevia extension when it is missing and asks before
            // overwriting an existing file.
            SaveFileDialog oDlg = new SaveFileDialog();
            oDlg.AddExtension = true;
            oDlg.CheckPathExists = true;
            oDlg.DefaultExt = "solmevia";
            oDlg.Filter = "SOLMEVIA Settings (*.solmevia)|*.solmevia";
            oDlg.OverwritePrompt = true;

            DialogResult dr = oDlg.ShowDialog();
            // Cancelling the dialog writes nothing and keeps the buffers as they are.
            if (dr == DialogResult.OK)
            {
                try
                {
                    // OpenFile opens the chosen file for writing, and the using block closes it
                    // even when a write throws.
                    using (Stream oStream = oDlg.OpenFile())
                    {
                        // The signature is plain ASCII, so its UTF-8 form is exactly 8 bytes.
                        oStream.Write(Encoding.UTF8.GetBytes("SOLMEVIA_0001"), 0, 8);
                        // The version block comes before the settings block. Load depends on this
                        // order when it reads the file back.
                        oStream.Write(bVersionBuffer, 0, bVersionBuffer.Length);
                        oStream.Write(bBuffer, 0, bBuffer.Length);
                    }
                }
                catch (Exception exc) { MessageBox.Show("Fehler: Die Datei konnte nicht geladen werden: " + exc.Message); }
            }
        }

        /// <summary>
        /// Reads the signature first, then the version block, and checks the version before it
        /// touches either buffer. A file with the wrong signature or version leaves both as they
        /// were.
        /// </summary>
        public void Load()
        {
            OpenFileDialog oDlg = new OpenFileDialog();
            // Holds exactly the 8 signature bytes that Save writes.
            byte[] bSig = new byte[8];

            oDlg.AddExtension = true;
            oDlg.CheckPathExists = true;
            oDlg.DefaultExt = "solmevia";
            oDlg.Filter = "SOLMEVIA Settings (*.solmevia)|*.solmevia";

            DialogResult dr = oDlg.ShowDialog();
            if (dr == DialogResult.OK)
            {
                try
                {
                    using (Stream oStream = oDlg.OpenFile())
                    {
                        // Only the first 8 bytes are compared against "SOLMEVIA", so the suffix of
                        // the longer string passed to Save never reaches the file.
                        oStream.Read(bSig, 0, bSig.Length);
                        if (Encoding.UTF8.GetString(bSig) != "SOLMEVIA")
                        {
                            MessageBox.Show("Fehler: Die gewählte Datei ist keine gültige .solmevia Settings-Datei");
                            return;
                        }
                        // The version block is read into a temporary array so that a rejected file
                        // leaves bVersionBuffer untouched.
                        Byte[] bVersion = new Byte[bVersionBuffer.Length];
                        oStream.Read(bVersion, 0, bVersion.Length);
                        // Byte 2 of the version block just read from the file, checked before it
                        // replaces the version buffer. This check applies to the file, not to the
                        // connected copter.
                        if (bVersion[2] != 62)
                        {
                            MessageBox.Show("Fehler: Die Version dieser .solmevia Settings Datei ist inkompatibel mit dieser Version des SOLMEVIA-Managers.");
                            return;
                        }
                        // Replacing the version array is fine here because no other object keeps a
                        // reference to it.
                        bVersionBuffer = bVersion;
                        // Reads into the existing settings array instead of assigning a new one,
                        // so the ports and mixer entries still see the loaded data.
                        oStream.Read(bBuffer, 0, bBuffer.Length);
                    }
                    
                }
                catch (Exception exc) { MessageBox.Show("Fehler: Die Datei konnte nicht geladen werden: " + exc.Message); }
            }
        }

        /// <summary>
        /// Start of the active setting in bBuffer, e.g. EditorSetting 2 gives 2 * 22 + 4 = 48.
        /// Every per-setting property depends on it, so changing EditorSetting redirects all of
        /// them.
        /// </summary>
        public int CurrentSetting()
        {
            // Example: EditorSetting 0 gives 4, so setting 0 covers bytes 4 to 25 and sits right
            // after the four header bytes 0 to 3.
            return iCurSetting* iSettingSize + 4;
        }

        /// <summary>
        /// Start of the active mixer, e.g. EditorMixer 1 gives 1 * 41 + 171 = 212. The name is at
        /// +0, the orientation at +8 and the entries from +9.
        /// </summary>
        public int CurrentMixer()
        {
            // The three parts of a mixer add up to iMixerSize. Changing that layout means updating
            // the +8 and +9 offsets used by MixerOrientation, Mixername and the entry loops.
            return iCurMixer * iMixerSize + 171;
        }

        /// <summary>
        /// Reads bytes 0 and 1 as a signed 16-bit value in host byte order. Edits from the grid go
        /// to iIgnored, so they never change the buffer.
        /// </summary>
        [Tab("System"), ReadOnly(true), Category("System"), DisplayName("Settings Version"), Description("Aktuelle Versionsnummer der Settings")]
        public int SettingsRevision { get { return BitConverter.ToInt16(bBuffer, 0); } set { iIgnored = value; } }

        /// <summary>
        /// The cast to sbyte makes a raw byte above 127 read as negative, for example 255 reads as
        /// -1. The setter stores only the low byte of the value.
        /// </summary>
        [Category("System"), Tab("System"), ReadOnly(true), DisplayName("Aktuelles Setting"), Description("Die Nummer des am Kopter aktiven Settings")]
        public int CurSetting { get { return (sbyte)bBuffer[2]; } set { bBuffer[2] = (byte)value; } }

        /// <summary>
        /// Accepts any int without a check. The offset is worked out from this value on every
        /// property access, so changing it moves all per-setting properties together.
        /// </summary>
        [DisplayName("Editor Setting"), Browsable(false), Category("System"), Tab("System"), ReadOnly(true), Description("Die Nummer des intern aktiven Settings")]
        public int EditorSetting { get { return iCurSetting; } set { iCurSetting = value; } }

        [DisplayName("Editor Mixer"), Category("System"), Tab("System"), ReadOnly(true), Browsable(false), Description("Die Nummer des intern aktiven Mixers")]
        public int EditorMixer 
        { 
            get { return iCurMixer; } 
            // The entries cache their offset, so after changing iCurMixer they must be pointed at
            // the new mixer. Otherwise the table keeps showing mixer 0.
            set 
            { 
                iCurMixer = value;
                for (int i = 0; i < 8; i++)
                {
                    // Setting the array again keeps the rows bound to bBuffer even after the
                    // Mixers setter has put a different array of entries in place.
                    oMixerEntries[i].bBuffer = bBuffer;
                    // Example: EditorMixer 1 puts the rows at 212 + 9 = 221, then 225, and so on
                    // up to 249.
                    oMixerEntries[i].iIndex = CurrentMixer() + 9 + i * 4;
                }
            } 
        }

        /// <summary>
        /// Byte 3 is read as signed, and its setter goes to iIgnored, so the value can only change
        /// through CopyFromBuffer or Load.
        /// </summary>
        [ReadOnly(true), DisplayName("Sender eingelernt"), Category("System"), Tab("System"), Description("Gibt an, ob die Fernsteuerung eingelernt wurde")]
        public int ReceiverSetUp { get { return (sbyte)bBuffer[3]; } set { iIgnored = value; } }
        /// <summary>
        /// Byte 265 records the copter's selected mixer. Writing it does not move the mixer rows;
        /// only EditorMixer does that.
        /// </summary>
        [Category("System"), ReadOnly(true), Tab("System"), DisplayName("Mixer-Index"), Description("Aktuell eingestellter Mixer")]
        public int CurMixer { get { return (sbyte)bBuffer[265]; } set { bBuffer[265] = (byte)value; } }


        /// <summary>
        /// Version-block bytes 2 to 6 are read unsigned, with no sbyte cast, so each of these
        /// properties returns a value from 0 to 255.
        /// </summary>
        [DisplayName("Settings Version"), Category("System"), ReadOnly(true), Tab("System"), Description("Versionsnummer der Einstellungen")]
        public int SettingsVersion { get { return bVersionBuffer[2]; } }

        [Category("System"), ReadOnly(true), Tab("System"), Description("Revisionsnummer der Software"), DisplayName("Software Version")]
        public int SoftwareVersion { get { return bVersionBuffer[3]; } }
        [Category("System"), ReadOnly(true), Tab("System"), Description("Größe der Einstellungsdaten in Bytes"), DisplayName("Settings Groesse")]
        public int SettingsSize { get { return bVersionBuffer[4]+255; } }
     
        [Tab("System"), ReadOnly(true), Category("System"), DisplayName("Debug Groesse"), Description("Größe der Debugdaten in Bytes")]
        public int DebugSize { get { return bVersionBuffer[5]; } }

        [Tab("System"), ReadOnly(true), Category("System"), DisplayName("I2C Flags"), Description("I²C Flags")]
        public int I2CFlags { get { return bVersionBuffer[6]; } }
                   
        /// <summary>
        /// Every per-setting property follows this pattern: it reads the byte at CurrentSetting()
        /// plus a fixed offset as sbyte and writes it back after Limiter.Limit with its own bounds.
        /// Example: with EditorSetting 1 this reads byte 26 + 0 = 26.
        /// </summary>
        [Tab("Params"), Category("Lageregler"), DisplayName("P Nick/Roll"), Description("Proportionalwert für Nick und Roll")]
        public int PNick { get { return (sbyte)bBuffer[CurrentSetting()]; } set { bBuffer[CurrentSetting()] = (byte)Limiter.Limit(value, 0, 50); } }
        [Tab("Params"), Category("Lageregler"), DisplayName("I Nick/Roll"), Description("Integralwert für Nick und Roll")]
        public int INick { get { return (sbyte)bBuffer[CurrentSetting() + 1]; } set { bBuffer[CurrentSetting() + 1] = (byte)Limiter.Limit(value, 0, 50); } }
        [Tab("Params"), Category("Lageregler"), DisplayName("D Nick/Roll"), Description("Differentialwert für Nick und Roll")]
        public int DNick { get { return (sbyte)bBuffer[CurrentSetting() + 2]; } set { bBuffer[CurrentSetting() + 2] = (byte)Limiter.Limit(value, 0, 50); } }
        /// <summary>
        /// The height controller uses offsets 3 to 5 of the setting, so its values sit between the
        /// pitch/roll and the yaw controllers.
        /// </summary>
        [Tab("Params"), Category("Höhenregler"), DisplayName("P Höhe"), Description("Proportionalwert für Höhenregler")]
        public int PHeight { get { return (sbyte)bBuffer[CurrentSetting() + 3]; } set { bBuffer[CurrentSetting() + 3] = (byte)Limiter.Limit(value, 0, 50); } }
        [Tab("Params"), Category("Höhenregler"), DisplayName("I Höhe"), Description("Integralwert für Höhenregler")]
        public int IHeight { get { return (sbyte)bBuffer[CurrentSetting() + 4]; } set { bBuffer[CurrentSetting() + 4] = (byte)Limiter.Limit(value, 0, 50); } }
        [Tab("Params"), Category("Höhenregler"), DisplayName("D Höhe"), Description("Differentialwert für Höhenregler")]
        public int DHeight { get { return (sbyte)bBuffer[CurrentSetting() + 5]; } set { bBuffer[CurrentSetting() + 5] = (byte)Limiter.Limit(value, 0, 50); } }
        [Tab("Params"), Category("Lageregler"), DisplayName("P Gier"), Description("Proportionalwert für Gier")]
        public int PGier { get { return (sbyte)bBuffer[CurrentSetting() + 6]; } set { bBuffer[CurrentSetting() + 6] = (byte)Limiter.Limit(value, 0, 50); } }
        [Tab("Params"), Category("Lageregler"), DisplayName("I Gier"), Description("Integralwert für Gier")]
        public int IGier { get { return (sbyte)bBuffer[CurrentSetting() + 7]; } set { bBuffer[CurrentSetting() + 7] = (byte)Limiter.Limit(value, 0, 50); } }
        [Tab("Params"), Category("Lageregler"), DisplayName("D Gier"), Description("Differentialwert für Gier")]
        public int DGier { get { return (sbyte)bBuffer[CurrentSetting() + 8]; } set { bBuffer[CurrentSetting() + 8] = (byte)Limiter.Limit(value, 0, 50); } }
        /// <summary>
        /// Offset 18. No property in this class uses offsets 12 to 14, 17 or 19 of a setting.
        /// </summary>
        [Tab("Params"), Category("Beschleunigungssensor"), DisplayName("P ACC"), Description("Proportionalwert für den ACC-Absolutwinkel Regler. Steuert die Rückstellgeschwindigkeit in die Neutrallage")]
        public int PACC { get { return (sbyte)bBuffer[CurrentSetting() + 18]; } set { bBuffer[CurrentSetting() + 18] = (byte)Limiter.Limit(value, 0, 50); } }
        /// <summary>
        /// Byte +20 holds on/off flags: bit 0 is ACC, bit 2 the compass, bit 3 compass fix, bit 4
        /// vario height and bit 6 GPS. Each setter ORs in or ANDs out only its own bit, so 0xFE
        /// clears bit 0 and leaves the other flags alone.
        /// </summary>
        [Tab("Params"), Category("Flugmodus"), DisplayName("ACC Modus"), Description("Steuert den ACC Sensor. Aus= immer aus, Ein = immer ein oder kontrollierbar per Schalter (unter 'Extras' einstellbar)")]
        public FLIGHTMODE FLMODE { get { return ((bBuffer[CurrentSetting() + 20] & 0x1) == 0x1) ? FLIGHTMODE.Ein : FLIGHTMODE.Aus; } set { if (value == FLIGHTMODE.Ein) bBuffer[CurrentSetting() + 20] |= 0x1; else bBuffer[CurrentSetting() + 20] &= 0xFE; } }
        /// <summary>
        /// The mask 0x4 and its complement 0xFB touch only bit 2 of the shared flag byte.
        /// </summary>
        [Tab("Params"), Category("Flugmodus"), DisplayName("Kompass"), Description("Steuert den Kompass. Aus= immer aus, Ein = immer ein")]
        public FLIGHTMODE Compass { get { return ((bBuffer[CurrentSetting() + 20] & 0x4) == 0x4) ? FLIGHTMODE.Ein : FLIGHTMODE.Aus; } set { if (value == FLIGHTMODE.Ein) bBuffer[CurrentSetting() + 20] |= 0x4; else bBuffer[CurrentSetting() + 20] &= 0xFB; } }
        /// <summary>
        /// The mask 0x8 and its complement 0xF7 touch only bit 3.
        /// </summary>
        [Tab("Params"), Category("Flugmodus"), DisplayName("Kompass Fix"), Description("Steuert ob der Kompass beim Loslassen des Gierknüppels den Copter immer in seine Startausrichtung zurückdreht")]
        public FLIGHTMODE CompassFix { get { return ((bBuffer[CurrentSetting() + 20] & 0x8) == 0x8) ? FLIGHTMODE.Ein : FLIGHTMODE.Aus; } set { if (value == FLIGHTMODE.Ein) bBuffer[CurrentSetting() + 20] |= 0x8; else bBuffer[CurrentSetting() + 20] &= 0xF7; } }
        /// <summary>
        /// Bit 6 uses the mask 0x40. Clearing it with 0xBF leaves the ACC, compass and vario bits
        /// unchanged.
        /// </summary>
        [Tab("Params"), Category("Flugmodus"), DisplayName("GPS"), Description("Steuert das GPS-Modul. Aus= immer aus, Ein = immer ein oder kontrollierbar per Schalter (unter 'Extras' einstellbar)")]
        public FLIGHTMODE GPS { get { return ((bBuffer[CurrentSetting() + 20] & 0x40) == 0x40) ? FLIGHTMODE.Ein : FLIGHTMODE.Aus; } set { if (value == FLIGHTMODE.Ein) bBuffer[CurrentSetting() + 20] |= 0x40; else bBuffer[CurrentSetting() + 20] &= 0xBF; } }
        [Tab("Params"), Category("Flugmodus"), DisplayName("Vario-Höhenregler"), Description("Schaltet den Höhenregler in den VARIO-Modus. Aus= Höhenbegrenzer, Ein = Vario-Höhenregelung per Gasknüppel")]
        public FLIGHTMODE HeightVario { 
            get { return ((bBuffer[CurrentSetting() + 20] & 0x10) == 0x10) ? FLIGHTMODE.Ein : FLIGHTMODE.Aus; } 
            set { 
                // Bit 4 uses the mask 0x10. Clearing it uses 0xEF, which keeps bits 0, 2, 3 and 6.
                if (value == FLIGHTMODE.Ein) bBuffer[CurrentSetting() + 20] |= 0x10; 
                else bBuffer[CurrentSetting() + 20] &= 0xEF; } }
        [Tab("Params"), Category("Beschleunigungssensor"), DisplayName("ACC Stick"), Description("Multiplikator für Nick/Roll wenn im ACC-Modus geflogen wird. Skaliert die unter P/I/E Stick angegebenen Werte für den ACC-Modus")]
        public int PStickACC { get { return (sbyte)bBuffer[CurrentSetting() + 21]; } set { bBuffer[CurrentSetting() + 21] = (byte)Limiter.Limit(value, 5, 120); } }
        [Tab("Params"), Category("Stickempfindlichkeit"), DisplayName("P Stick"), Description("Stickmultiplikator für Nick/Roll")]
        public int PStick { get { return (sbyte)bBuffer[CurrentSetting() + 9]; } set { bBuffer[CurrentSetting() + 9] = (byte)Limiter.Limit(value, 1, 50); } }
        [Tab("Params"), Category("Stickempfindlichkeit"), DisplayName("D Stick"), Description("Stick Direktbeimischung für Nick/Roll")]
        public int DStick { get { return (sbyte)bBuffer[CurrentSetting() + 10]; } set { bBuffer[CurrentSetting() + 10] = (byte)Limiter.Limit(value, 0, 50); } }
        [Tab("Params"), Category("Stickempfindlichkeit"), DisplayName("E Stick"), Description("Stick Exponentialfaktor für Nick/Roll")]
        public int EStick { get { return (sbyte)bBuffer[CurrentSetting() + 11]; } set { bBuffer[CurrentSetting() + 11] = (byte)Limiter.Limit(value, 0, 50); } }
        /// <summary>
        /// The yaw stick factor has the same lower bound of 1 as PStick, while DStickGier at offset
        /// 16 may be 0.
        /// </summary>
        [Tab("Params"), Category("Stickempfindlichkeit"), DisplayName("P Stick Gier"), Description("Stickmultiplikator für Gier")]
        public int PStickGier { get { return (sbyte)bBuffer[CurrentSetting() + 15]; } set { bBuffer[CurrentSetting() + 15] = (byte)Limiter.Limit(value, 1, 50); } }
        [Tab("Params"), Category("Stickempfindlichkeit"), DisplayName("D Stick Gier"), Description("Stick Direktbeimischung für Gier")]
        public int DStickGier { get { return (sbyte)bBuffer[CurrentSetting() + 16]; } set { bBuffer[CurrentSetting() + 16] = (byte)Limiter.Limit(value, 0, 50); } }

        [Tab("Gyro"), Category("Gyros"), DisplayName("Filterfrequenz"), Description("Gyro Filterfrequenz. Je niedriger, desto mehr Vibrationen werden gefiltert, aber desto schwammiger reagiert der Kopter auf Störeinflüsse.")]
        public int FFilter { get { return BitConverter.ToInt16(bBuffer, 257); } set { Array.Copy(BitConverter.GetBytes((Int16)Limiter.Limit(value, 50, 300)), 0, bBuffer, 257, 2); } }

        [Tab("Sicherheit"), Category("Akku"), DisplayName("Akku-Warnschwelle"), Description("Falls diese Akkuspannung (in mV) unterschritten wird, beginnt der Summer der SOLMEVIA zu piepen.")]
        public int LoBatt { get { return BitConverter.ToInt16(bBuffer, 259) * 10; } set { Array.Copy(BitConverter.GetBytes((Int16)(Limiter.Limit(value, 5000, 20000)/10)), 0, bBuffer, 259, 2); } }
        [Tab("Sicherheit"), Category("Failsafe"), DisplayName("Notgas"), Description("Gaswert der eingestellt wird, wenn kein Fernsteuersignal mehr empfangen wird.")]
        public int FailsafeGas { get { return BitConverter.ToInt16(bBuffer, 261); } set { Array.Copy(BitConverter.GetBytes((Int16)Limiter.Limit(value, 40, 512)), 0, bBuffer, 261, 2); } }
        [Tab("Sicherheit"), Category("Failsafe"), DisplayName("Dauer Notgas"), Description("Zeit (Sekunden), für die das Notgas gegeben wird, nachdem kein Fernsteuersignal mehr empfangen wurde.")]
        public int FailsafeTime { get { return BitConverter.ToInt16(bBuffer, 263); } set { Array.Copy(BitConverter.GetBytes((Int16)Limiter.Limit(value, 1, 300)), 0, bBuffer, 263, 2); } }

        [Tab("Sicherheit"), Category("Not-Aus"), DisplayName("Not-Aus EXT Kanal"), Description("EXT-Kanal, auf den die Not-Aus Funktion für die Motore gelegt wird.")]
        public CopterPort.PortChannel KillSwitch { get { return (CopterPort.PortChannel)bBuffer[256]; } set { bBuffer[256] = (byte)value; } }

        [Tab("Motore"), Category("Motore"), DisplayName("Ansprechfaktor"), Description("Maximale Anzahl von Schritten für einen Motor pro Millisekunde")]
        public int MotorSteps { get { return (sbyte)bBuffer[255]; } set { bBuffer[255] = (byte)((Limiter.Limit(value, 30, 120) / 5) * 5); } }

        // The trailing space: Mono's PropertyGrid drops a category that holds a property of its own name.
        [Tab("Extras"), Category("Ausgänge"), DisplayName("Ausgänge "), Description("Einstellungen für die schaltbaren Ausgänge")]
        [TypeConverter(typeof(CopterPortListConverter))]
        public CopterPort[] Ports { get { return oCopterPorts; } set { oCopterPorts = value; } }

        [Tab("Extras"), Category("Beschleunigungssensor"), DisplayName("ACC Schalter EXT Kanal"), Description("EXT-Kanal, mit dem der Beschleunigungssensor geschaltet werden kann.")]
        public CopterPort.PortChannel ACCSwitch { get { return (CopterPort.PortChannel)bBuffer[275]; } set { bBuffer[275] = (byte)value; } }
        [Tab("Extras"), Category("Beschleunigungssensor"), DisplayName("Trimwert Roll"), Description("Beschleunigungssensor-Trimwert in 1/10°. Positive Werte trimmen nach Rechts.")]
        public int ACCTrimRoll { get { return (sbyte)bBuffer[277]; } set { bBuffer[277] = (byte)Limiter.Limit(value,-127,127); } }
        [Tab("Extras"), Category("Beschleunigungssensor"), DisplayName("Trimwert Nick"), Description("Beschleunigungssensor-Trimwert in 1/10°. Positive Werte trimmen nach Vorne.")]
        public int ACCTrimPitch { get { return (sbyte)bBuffer[278]; } set { bBuffer[278] = (byte)Limiter.Limit(value, -127, 127); } }
        [Tab("Extras"), Category("Höhenregler"), DisplayName("Höhenschalter EXT Kanal"), Description("EXT-Kanal, mit dem der Höhenregler geschaltet werden kann. Gleicher Schalter wie für ACC definiert einen 3-Stufen Schalter.")]
        public CopterPort.PortChannel BaroSwitch { get { return (CopterPort.PortChannel)bBuffer[276]; } set { bBuffer[276] = (byte)value; } }
        [Tab("Extras"), Category("GPS"), DisplayName("GPS EXT Kanal"), Description("EXT-Kanal, mit dem das GPS gesteuert wird (Stufe 0 = GPS aus, Stufe 1 = GPS Position Hold, Stufe 2 = Wegpunkte / Coming Home)")]
        public CopterPort.PortChannel GPSSwitch { get { return (CopterPort.PortChannel)bBuffer[283]; } set { bBuffer[283] = (byte)value; } }
        [Tab("Extras"), Category("Heading Free"), DisplayName("Heading Free Schalter EXT Kanal"), Description("EXT-Kanal, mit dem die Heading Free Funktion geschaltet werden kann.")]
        public CopterPort.PortChannel CarefreeSwitch { get { return (CopterPort.PortChannel)bBuffer[287]; } set { bBuffer[287] = (byte)value; } }
        [Tab("Extras"), Category("Kompass"), DisplayName("Deklination"), Description("Magnetische Deklination für die momentane geographische Position (in 1/10°)")]
        public int Declination { get { return BitConverter.ToInt16(bBuffer, 285); } set { Array.Copy(BitConverter.GetBytes((Int16)Limiter.Limit(value, -1800, 1800)), 0, bBuffer, 285, 2); } }
        [Tab("Extras"), Category("GPS"), DisplayName("P GPS"), Description("Proportionalwert für GPS")]
        public int PGPS { get { return (sbyte)bBuffer[289]; } set { bBuffer[289] = (byte)Limiter.Limit(value, 0, 100); } }
        [Tab("Extras"), Category("GPS"), DisplayName("I GPS"), Description("Integralwert für GPS")]
        public int IGPS { get { return (sbyte)bBuffer[290]; } set { bBuffer[290] = (byte)Limiter.Limit(value, 0, 100); } }
        [Tab("Extras"), Category("GPS"), DisplayName("D GPS"), Description("Differentialwert für GPS")]
        public int DGPS { get { return (sbyte)bBuffer[291]; } set { bBuffer[291] = (byte)Limiter.Limit(value, 0, 100); } }
        [Tab("Extras"), Category("GPS"), DisplayName("GPS Max Speed"), Description("Maximale Geschwindigkeit, die der Copter beim Coming Home fliegen darf (in km/h)")]
        public int SGPS { get { return (sbyte)bBuffer[292]; } set { bBuffer[292] = (byte)Limiter.Limit(value, 3, 50); } }
        [Tab("Extras"), Category("GPS"), DisplayName("GPS Gain"), Description("Verstärkung für GPS-Regler")]
        public int GGPS { get { return (sbyte)bBuffer[293]; } set { bBuffer[293] = (byte)Limiter.Limit(value, 0, 100); } }
        [Tab("Extras"), Category("GPS"), DisplayName("GPS Stick T"), Description("Zeit (in 1/20 Sekunden), die der Nick-/Roll-Knüppel neutral stehen muss, damit der Copter eine neue Position zum Halten übernimmt.")]
        public int STGPS { get { return (sbyte)bBuffer[294]; } set { bBuffer[294] = (byte)(Limiter.Limit(value, 0, 100)); } }

        [Tab("Extras"), Category("Kamera"), DisplayName("Rollservo Neutralpunkt"), Description("Servo-Nullpunkt für Rollausgleich")]
        public int GimbRollNull { get { return (sbyte)bBuffer[279]; } set { bBuffer[279] = (byte)Limiter.Limit(value, -127, 127); } }
        [Tab("Extras"), Category("Kamera"), DisplayName("Rollservo Wegbereich"), Description("Servo-Bereich für Rollausgleich (je größer desto intensiver werden die Nick-/Rollbewegungen auf das Servo übertragen).\rNegative Werte invertieren die Servobewegung")]
        public int GimbRollTravel { get { return (sbyte)bBuffer[280]; } set { bBuffer[280] = (byte)Limiter.Limit(value, -127, 127); } }
        [Tab("Extras"), Category("Kamera"), DisplayName("Nickservo Neutralpunkt"), Description("Servo-Nullpunkt für Nickausgleich")]
        public int GimbPitchNull { get { return (sbyte)bBuffer[281]; } set { bBuffer[281] = (byte)Limiter.Limit(value, -127, 127); } }
        [Tab("Extras"), Category("Kamera"), DisplayName("Nickservo Wegbereich"), Description("Servo-Bereich für Nickausgleich (je größer desto intensiver werden die Nick-/Rollbewegungen auf das Servo übertragen).\rNegative Werte invertieren die Servobewegung")]
        public int GimbPitchTravel { get { return (sbyte)bBuffer[282]; } set { bBuffer[282] = (byte)Limiter.Limit(value, -127, 127); } }

        [Tab("Mixer"), Category("Mixer"), DisplayName("Name"), Description("Name des Mixers")]
        public string Mixername { 
            get 
            {
                // Decodes all 8 name bytes, so trailing zero bytes stay in the string. A name
                // whose first byte is zero is shown as "Leer".
                string name = Encoding.UTF8.GetString(bBuffer, CurrentMixer(), 8);
                if (String.IsNullOrEmpty(name) || name.StartsWith("\0", StringComparison.Ordinal))
                    name = "Leer";
                return name;
            }
            set
            {
                // The field is cleared first, so a shorter name leaves no older bytes after it.
                // At most 8 bytes are copied. Byte 7 is then always set to zero.
                Byte[] nameBytes = Encoding.UTF8.GetBytes(value);
                Array.Clear(bBuffer, CurrentMixer(), 8);
                // Example: a 9-byte name such as "HexaQuadX" copies only 8 bytes, and zeroing byte
                // 7 then leaves "HexaQua" as the stored name.
                Array.Copy(nameBytes, 0, bBuffer, CurrentMixer(), Math.Min(nameBytes.Length, 8));
                bBuffer[CurrentMixer() + 7] = 0;
            } 
        }
        [Tab("Mixer"), Category("Mixer"), DisplayName("Orientierung"), Description("Ausrichtung der SOLMEVIA im aktuellen Mixer"), Browsable(false)]
        public int MixerOrientation { get { return bBuffer[CurrentMixer() + 8]; } set { bBuffer[CurrentMixer() + 8] = (byte)Limiter.Limit(value, 0, 7); } }
        [Tab("Mixer"), Category("Mixer"), DisplayName("Mischertabelle"), Description("Einstellungen für die einzelnen Motoren")]
        [TypeConverter(typeof(MixerListConverter))]
        public MixerEntry[] Mixers { get { return oMixerEntries; } set { oMixerEntries = value; } }

        private void CreateXmlElement(XmlDocument oDoc, XmlElement oElement, string strName, string strValue)
        {
            // The new element belongs to oDoc but is attached only to oElement. It becomes part of
            // the document once SaveToXML appends the root.
            XmlElement oSubElem = oDoc.CreateElement(strName);
            oSubElem.AppendChild(oDoc.CreateTextNode(strValue));
            oElement.AppendChild(oSubElem);
        }

        /// <summary>
        /// A missing node gives 0, which the property setters then clamp to their own lower bound.
        /// Text that is not a number makes Convert throw.
        /// </summary>
        private int GetNodeValue(XmlDocument oDoc, string strName)
        {
            // The paths passed in are absolute from the document root, so the document must have a
            // Parameters root element.
            XmlNode oNode = oDoc.SelectSingleNode(strName);
            if (oNode == null) return 0;
            else return Convert.ToInt32(oNode.InnerText);
        }

        private string GetNodeText(XmlDocument oDoc, string strName)
        {
            XmlNode oNode = oDoc.SelectSingleNode(strName);
            // A missing node gives an empty string instead of null.
            if (oNode == null) return "";
            else return oNode.InnerText;
        }

        /// <summary>
        /// Writes through the properties, so every value is clamped and lands in the current
        /// EditorSetting. A missing Version node gives 0, so only the pitch, roll, yaw and stick
        /// values are read.
        /// </summary>
        public bool LoadFromXML(XmlDocument oDoc)
        {
            int iVersion = 1;

            // Version
            iVersion = GetNodeValue(oDoc, "/Parameters/Version");

            // Example: a value of "75" is clamped by PNick to 50, and a missing node gives 0,
            // which stays 0.
            PNick = GetNodeValue(oDoc, "/Parameters/P_PitchRoll");
            INick = GetNodeValue(oDoc, "/Parameters/I_PitchRoll");
            DNick = GetNodeValue(oDoc, "/Parameters/D_PitchRoll");
            PGier = GetNodeValue(oDoc, "/Parameters/P_Yaw");
            IGier = GetNodeValue(oDoc, "/Parameters/I_Yaw");
            DGier = GetNodeValue(oDoc, "/Parameters/D_Yaw");

            // A missing PStick node gives 0, which the setter raises to its lower bound of 1.
            PStick = GetNodeValue(oDoc, "/Parameters/PStick");
            DStick = GetNodeValue(oDoc, "/Parameters/DStick");
            EStick = GetNodeValue(oDoc, "/Parameters/EStick");
            PStickGier = GetNodeValue(oDoc, "/Parameters/PStick_Yaw");
            DStickGier = GetNodeValue(oDoc, "/Parameters/DStick_Yaw");

            // The height, ACC and flight-mode values are only read from version 2 documents. Older
            // documents leave these bytes unchanged.
            if (iVersion > 1)
            {
                PHeight = GetNodeValue(oDoc, "/Parameters/P_Height");
                IHeight = GetNodeValue(oDoc, "/Parameters/I_Height");
                DHeight = GetNodeValue(oDoc, "/Parameters/D_Height");
                PACC = GetNodeValue(oDoc, "/Parameters/P_ACC");
                PStickACC = GetNodeValue(oDoc, "/Parameters/PStick_ACC");
                // The int is cast to the enum. The setter sets the bit only for FLIGHTMODE.Ein,
                // and any other value clears it.
                FLMODE = (FLIGHTMODE)GetNodeValue(oDoc, "/Parameters/ACC_MODE");
            }
            // Always returns true. A bad number makes Convert throw before this line is reached,
            // so false is never returned.
            return true;
        }

        /// <summary>
        /// Always writes version 2 with all fields, so LoadFromXML reads the full set back. The
        /// element is appended as the document root, so the document must not already have one.
        /// </summary>
        public bool SaveToXML(XmlDocument oDoc)
        {
            // The element is built separately, filled with every child, and only then attached to
            // the document as its root.
            XmlElement oElem = oDoc.CreateElement("Parameters");

            // Version
            CreateXmlElement(oDoc, oElem, "Version", "2");

            CreateXmlElement(oDoc, oElem, "P_PitchRoll", PNick.ToString());
            CreateXmlElement(oDoc, oElem, "I_PitchRoll", INick.ToString());
            CreateXmlElement(oDoc, oElem, "D_PitchRoll", DNick.ToString());
            CreateXmlElement(oDoc, oElem, "P_Yaw", PGier.ToString());
            CreateXmlElement(oDoc, oElem, "I_Yaw", IGier.ToString());
            CreateXmlElement(oDoc, oElem, "D_Yaw", DGier.ToString());
            CreateXmlElement(oDoc, oElem, "PStick", PStick.ToString());
            CreateXmlElement(oDoc, oElem, "DStick", DStick.ToString());
            CreateXmlElement(oDoc, oElem, "EStick", EStick.ToString());
            CreateXmlElement(oDoc, oElem, "PStick_Yaw", PStickGier.ToString());
            CreateXmlElement(oDoc, oElem, "DStick_Yaw", DStickGier.ToString());

            CreateXmlElement(oDoc, oElem, "P_Height", PHeight.ToString());
            CreateXmlElement(oDoc, oElem, "I_Height", IHeight.ToString());
            CreateXmlElement(oDoc, oElem, "D_Height", DHeight.ToString());
            CreateXmlElement(oDoc, oElem, "P_ACC", PACC.ToString());
            CreateXmlElement(oDoc, oElem, "PStick_ACC", PStickACC.ToString());
            // The enum is written as its int value, which matches the cast back in LoadFromXML.
            CreateXmlElement(oDoc, oElem, "ACC_MODE", ((int)FLMODE).ToString());

            // Throws if oDoc already has a root element, since an XML document can have only one.
            oDoc.AppendChild(oElem);
            return true;
        }

    }
}
