/*
 * Holds a copter's settings as a 4096-byte image plus a 50-byte version record, and exposes them
 * as attributed properties for a property grid, each property reading and writing fixed byte
 * offsets of that image. Image bytes arrive through CopyFromBuffer and the live array is handed
 * out by Buffer; Save and Load move the version record and image to and from a .solmevia file.
 * SaveToXML and LoadFromXML move a subset of the edited setting's values through an XML document.
 * Per-setting values sit in 22-byte blocks chosen by EditorSetting, and mixer data sits in 41-byte
 * blocks chosen by EditorMixer. The port and mixer entry objects hold references to the same image
 * array, so that array is filled in place and never replaced.
 */
using System;
using System.ComponentModel;
using System.Text;

namespace PCCMON
{
    class CopterParametersM0017 : ICopterParameters
    {
        /// <summary>
        /// Byte lengths of one per-setting block and one mixer block; a mixer block is an 8-byte
        /// name, one orientation byte and eight 4-byte mixer entries, 8 + 1 + 32 = 41.
        /// </summary>
        const int iSettingSize = 22, iMixerSize = 41;
        /// <summary>
        /// Sink for the setters of read-only properties; a value assigned there lands here and
        /// never reaches the image.
        /// </summary>
        int iIgnored;
        /// <summary>
        /// Settings image; its reference is shared with every port and mixer entry, so Load and
        /// CopyFromBuffer write into it rather than assigning a new array.
        /// </summary>
        byte[] bBuffer = new byte[4096];
        /// <summary>
        /// Version record; Load checks byte 2, and bytes 2 to 6 back the read-only system
        /// properties.
        /// </summary>
        byte[] bVersionBuffer = new byte[50];
        /// <summary>
        /// Indices of the setting block and mixer block the editor properties address; they only
        /// select offsets and are not stored in the image.
        /// </summary>
        int iCurSetting = 0, iCurMixer = 0;
        /// <summary>
        /// Each port and mixer entry is a view onto bBuffer at its own offset, set in the
        /// constructor.
        /// </summary>
        CopterPort2[] oCopterPorts = new CopterPort2[9];
        MixerEntry[] oMixerEntries = new MixerEntry[8];


        public CopterParametersM0017() {
            for (int a = 0; a < 9; a++) {
                oCopterPorts[a] = new CopterPort2();
                oCopterPorts[a].bBuffer = bBuffer;
                // Ports take one byte each, 282 to 290, directly after the copter's mixer index at
                // 281.
                oCopterPorts[a].iIndex = 282 + a;
            }
            for (int a = 0; a < 8; a++) {
                oMixerEntries[a] = new MixerEntry();
                oMixerEntries[a].bBuffer = bBuffer;
                // iCurMixer is still 0 here, so the entries land after mixer 0's name and
                // orientation at 196, 200 and so on up to 224.
                oMixerEntries[a].iIndex = this.CurrentMixer() + 9 + (a * 4);
            }
        }

        public void CopyFromBuffer(byte[] bSourceBuffer, int iSize) {
            // iSize must fit both arrays or Array.Copy throws; bytes past iSize keep their
            // previous values.
            Array.Copy(bSourceBuffer, bBuffer, iSize); 
        }

        public void CopyVersionsFromBuffer(byte[] bSourceBuffer, int iSize) {
            // Copies into the existing 50-byte record, so an iSize over 50 throws and a shorter
            // one leaves the remaining bytes as they were.
            Array.Copy(bSourceBuffer, bVersionBuffer, iSize);
        }

        public byte[] Buffer {
            // Returns the live array, not a copy, so writes through it change what every property,
            // port and mixer entry reports.
            get { return bBuffer; }
        }

        /// <summary>
        /// Asks for a file name, then writes an 8-byte header, the 50-byte version record and the
        /// full 4096-byte image, the layout Load reads back. A cancelled dialog writes nothing, and
        /// any exception from the stream is shown in a message box.
        /// </summary>
        public void Save() {
            var oSaveDialog = new System.Windows.Forms.SaveFileDialog();
            oSaveDialog.AddExtension = true;
            oSaveDialog.CheckPathExists = true;
            oSaveDialog.DefaultExt = "solmevia";
            oSaveDialog.Filter = "SOLMEVIA Settings (*.solmevia)|*.solmevia";
            oSaveDialog.OverwritePrompt = true;
            var oResult = oSaveDialog.ShowDialog();
            if(oResult == System.Windows.Forms.DialogResult.OK) {
                try {
                    using (var s = oSaveDialog.OpenFile()) {
                        // Only the first 8 encoded bytes are written, which is the ASCII text
                        // SOLMEVIA that Load compares against.
                        s.Write(System.Text.Encoding.UTF8.GetBytes("SOLMEVIA_0001"), 0, 8);
                        s.Write(this.bVersionBuffer, 0, this.bVersionBuffer.Length);
                        s.Write(this.bBuffer, 0, this.bBuffer.Length);
                    }
                } catch (Exception e) {
                    System.Windows.Forms.MessageBox.Show("Fehler: Die Datei konnte nicht geladen werden: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Reads the file in the order Save writes it and stops early on a wrong header or version,
        /// with the version record and the settings as they were.
        /// </summary>
        public void Load() {            
            var oOpenDialog = new System.Windows.Forms.OpenFileDialog();
            // Sized to the 8 header bytes Save writes.
            var bHeader = new byte[8];
            oOpenDialog.AddExtension = true;
            oOpenDialog.CheckPathExists = true;
            oOpenDialog.DefaultExt = "solmevia";
            oOpenDialog.Filter = "SOLMEVIA Settings (*.solmevia)|*.solmevia";

            var oResult = oOpenDialog.ShowDialog();
            if(oResult == System.Windows.Forms.DialogResult.OK) {
                try {
                    using (var s = oOpenDialog.OpenFile()) {
                        s.Read(bHeader, 0, bHeader.Length);
                        // A file shorter than 8 bytes leaves zeros in bHeader, so the comparison
                        // fails and neither buffer is touched.
                        if(System.Text.Encoding.UTF8.GetString(bHeader) != "SOLMEVIA") {
                            System.Windows.Forms.MessageBox.Show("Fehler: Die gewählte Datei ist keine gültige .solmevia Settings-Datei");
                            return;
                        }
                        // Read into a fresh array so a rejected record never reaches
                        // bVersionBuffer.
                        var bVersion = new byte[this.bVersionBuffer.Length];
                        s.Read(bVersion, 0, bVersion.Length);
                        // Only files whose version record carries settings version 63 at byte 2 are
                        // accepted; the record replaces the version buffer only then.
                        if(bVersion[2] != 63) {
                            System.Windows.Forms.MessageBox.Show("Fehler: Die Version dieser .solmevia Settings Datei ist inkompatibel mit dieser Version des SOLMEVIA-Managers.");
                            return;
                        }
                        this.bVersionBuffer = bVersion;
                        // Filled in place, so the ports and mixer entries that share the array see
                        // the loaded values without being rebound.
                        s.Read(this.bBuffer, 0, this.bBuffer.Length);
                    }
                } catch (Exception e) {
                    System.Windows.Forms.MessageBox.Show("Fehler: Die Datei konnte nicht geladen werden: " + e.Message);
                }
            }
        }
        /// <summary>
        /// Start of the edited setting's 22-byte block: setting 0 starts at 4, and setting 2 at 2 *
        /// 22 + 4 = 48.
        /// </summary>
        public int CurrentSetting() {
            return (iCurSetting * iSettingSize) + 4;
        }

        /// <summary>
        /// Start of the edited mixer's 41-byte block: mixer 0 starts at 187, mixer 1 at 228.
        /// </summary>
        public int CurrentMixer() {
            return (iCurMixer * iMixerSize) + 187;
        }

        [Tab("System"), Category("System"), DisplayName("Settings Version"), Description("Aktuelle Versionsnummer der Settings"), ReadOnly(true)]
        public int SettingsRevision {
            // Bytes 0 and 1 read as one Int16 in the machine's byte order, as BitConverter does.
            get { return BitConverter.ToInt16(bBuffer, 0); }
            // Assignments are discarded; the revision in the image stays as it was.
            set { iIgnored = value; }
        }

        [Tab("System"), Category("System"), DisplayName("Aktuelles Setting"), Description("Die Nummer des am Kopter aktiven Settings"), ReadOnly(true)]
        public int CurSetting {
            // Byte 2 is read as signed, so a stored 255 shows as -1; the setter writes the low
            // byte of the value.
            get { return (sbyte)bBuffer[2]; }
            set { bBuffer[2] = (byte)value; }
        }

        [Tab("System"), Category("System"), DisplayName("Editor Setting"), Description("Die Nummer des intern aktiven Settings"), ReadOnly(true), Browsable(false)]
        public int EditorSetting {
            // Only changes which block the per-setting properties address; they call
            // CurrentSetting on every access, so nothing needs rebinding.
            get { return iCurSetting; }
            set { iCurSetting = value; }
        }

        [Tab("System"), Category("System"), DisplayName("Editor Mixer"), Description("Die Nummer des intern aktiven Mixers"), ReadOnly(true), Browsable(false)]
        public int EditorMixer {
            get { return iCurMixer; }
            // Mixer entries hold absolute offsets, so they are recomputed here; with mixer 1 they
            // move to 237, 241 and so on up to 265, ending at the block's last byte 268.
            set { iCurMixer = value;
                for(int a = 0; a < 8; a++) {
                    oMixerEntries[a].bBuffer = bBuffer;
                    oMixerEntries[a].iIndex = this.CurrentMixer() + 9 + (a * 4);
                }
            }
        }


        [Tab("System"), Category("System"), DisplayName("Sender eingelernt"), Description("Gibt an, ob die Fernsteuerung eingelernt wurde"), ReadOnly(true)]
        public int ReceiverSetUp {
            // Byte 3 read as signed; assignments are discarded.
            get { return (sbyte)bBuffer[3]; }
            set { iIgnored = value; }
        }

        [Tab("System"), Category("System"), DisplayName("Mixer-Index"), Description("Aktuell eingestellter Mixer"), ReadOnly(true)]
        public int CurMixer {
            // Byte 281 is the mixer index stored on the copter, separate from the editor's
            // iCurMixer.
            get { return (sbyte)bBuffer[281]; }
            set { bBuffer[281] = (byte)value; }
        }


        [Tab("System"), Category("System"), DisplayName("Settings Version"), Description("Versionsnummer der Einstellungen"), ReadOnly(true)]
        public int SettingsVersion {
            // The version properties read bVersionBuffer, which changes only through
            // CopyVersionsFromBuffer or an accepted Load.
            get { return bVersionBuffer[2]; }
        }

        [Tab("System"), Category("System"), DisplayName("Software Version"), Description("Revisionsnummer der Software"), ReadOnly(true)]
        public int SoftwareVersion {
            get { return bVersionBuffer[3]; }
        }

        [Tab("System"), Category("System"), DisplayName("Settings Groesse"), Description("Größe der Einstellungsdaten in Bytes"), ReadOnly(true)]
        public int SettingsSize {
            // Adds 255 to record byte 4: a stored 10 gives 265.
            get { return bVersionBuffer[4] + 255; }
        }

        [Tab("System"), Category("System"), DisplayName("Debug Groesse"), Description("Größe der Debugdaten in Bytes"), ReadOnly(true)]
        public int DebugSize {
            get { return bVersionBuffer[5]; }
        }

        [Tab("System"), Category("System"), DisplayName("I2C Flags"), Description("I²C Flags"), ReadOnly(true)]
        public int I2CFlags {
            get { return bVersionBuffer[6]; }
        }

        [Tab("System"), Category("Kompass"), DisplayName("X-Offset"), Description("X-Offset des Kompasses"), ReadOnly(true)]
        public int MagXOfs {
            // Compass offsets lie outside the setting blocks, so every setting sees the same bytes
            // 184 to 186, each read as signed.
            get { return (sbyte)bBuffer[184]; }
        }

        [Tab("System"), Category("Kompass"), DisplayName("Y-Offset"), Description("Y-Offset des Kompasses"), ReadOnly(true)]
        public int MagYOfs {
            get { return (sbyte)bBuffer[185]; }
        }

        [Tab("System"), Category("Kompass"), DisplayName("Z-Offset"), Description("Z-Offset des Kompasses"), ReadOnly(true)]
        public int MagZOfs {
            get { return (sbyte)bBuffer[186]; }
        }



        [Tab("Params"), Category("Lageregler"), DisplayName("P Nick/Roll"), Description("Proportionalwert für Nick und Roll")]
        public int PNick {
            // Offset 0 of the edited block; the setter passes the value through Limiter.Limit with
            // bounds 0 and 50 and stores the low byte, so the signed read returns it unchanged.
            get { return (sbyte)bBuffer[CurrentSetting()]; }
            set { bBuffer[CurrentSetting()] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Tab("Params"), Category("Lageregler"), DisplayName("I Nick/Roll"), Description("Integralwert für Nick und Roll")]
        public int INick {
            // Offset 1 of the block, with the same bounds 0 to 50 as the other gains.
            get { return (sbyte)bBuffer[CurrentSetting() + 1]; }
            set { bBuffer[CurrentSetting() + 1] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Tab("Params"), Category("Lageregler"), DisplayName("D Nick/Roll"), Description("Differentialwert für Nick und Roll")]
        public int DNick {
            get { return (sbyte)bBuffer[CurrentSetting() + 2]; }
            set { bBuffer[CurrentSetting() + 2] = (byte)Limiter.Limit(value, 0, 50); }
        }


        [Tab("Params"), Category("Höhenregler"), DisplayName("P Höhe"), Description("Proportionalwert für Höhenregler")]
        public int PHeight {
            // Height gains occupy offsets 3 to 5 of the block.
            get { return (sbyte)bBuffer[CurrentSetting() + 3]; }
            set { bBuffer[CurrentSetting() + 3] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Tab("Params"), Category("Höhenregler"), DisplayName("I Höhe"), Description("Integralwert für Höhenregler")]
        public int IHeight {
            get { return (sbyte)bBuffer[CurrentSetting() + 4]; }
            set { bBuffer[CurrentSetting() + 4] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Tab("Params"), Category("Höhenregler"), DisplayName("D Höhe"), Description("Differentialwert für Höhenregler")]
        public int DHeight {
            get { return (sbyte)bBuffer[CurrentSetting() + 5]; }
            set { bBuffer[CurrentSetting() + 5] = (byte)Limiter.Limit(value, 0, 50); }
        }


        [Tab("Params"), Category("Lageregler"), DisplayName("P Gier"), Description("Proportionalwert für Gier")]
        public int PGier {
            // Yaw gains occupy offsets 6 to 8 of the block.
            get { return (sbyte)bBuffer[CurrentSetting() + 6]; }
            set { bBuffer[CurrentSetting() + 6] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Tab("Params"), Category("Lageregler"), DisplayName("I Gier"), Description("Integralwert für Gier")]
        public int IGier {
            get { return (sbyte)bBuffer[CurrentSetting() + 7]; }
            set { bBuffer[CurrentSetting() + 7] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Tab("Params"), Category("Lageregler"), DisplayName("D Gier"), Description("Differentialwert für Gier")]
        public int DGier {
            get { return (sbyte)bBuffer[CurrentSetting() + 8]; }
            set { bBuffer[CurrentSetting() + 8] = (byte)Limiter.Limit(value, 0, 50); }
        }


        [Tab("Params"), Category("Beschleunigungssensor"), DisplayName("P ACC"), Description("Proportionalwert für den ACC-Absolutwinkel Regler. Steuert die Rückstellgeschwindigkeit in die Neutrallage")]
        public int PACC {
            // ACC gain sits at offset 18 of the block, bounded 0 to 50.
            get { return (sbyte)bBuffer[CurrentSetting() + 18]; }
            set { bBuffer[CurrentSetting() + 18] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Tab("Params"), Category("Flugmodus"), DisplayName("ACC Modus"), Description("Steuert den ACC Sensor. Aus= immer aus, Ein = immer ein oder kontrollierbar per Schalter (unter 'Extras' einstellbar)")]
        public FLIGHTMODE FLMODE {
            // Offset 20 of the block holds flag bits; this property owns bit 0, and the clear mask
            // 0xfe keeps the other flags in that byte.
            get { return (bBuffer[CurrentSetting() + 20] & 1) == 1 ? FLIGHTMODE.Ein : FLIGHTMODE.Aus; }
            set {
                if(value == FLIGHTMODE.Ein) bBuffer[CurrentSetting() + 20] |= 1;
                else bBuffer[CurrentSetting() + 20] &= 0xfe;
            }
        }

        [Tab("Params"), Category("Flugmodus"), DisplayName("Kompass"), Description("Steuert den Kompass. Aus= immer aus, Ein = immer ein")]
        public FLIGHTMODE Compass {
            // Bit 2 (value 4) of the same flag byte; 0xfb clears only that bit.
            get { return (bBuffer[CurrentSetting() + 20] & 4) == 4 ? FLIGHTMODE.Ein : FLIGHTMODE.Aus; }
            set {
                if(value == FLIGHTMODE.Ein) bBuffer[CurrentSetting() + 20] |= 4;
                else bBuffer[CurrentSetting() + 20] &= 0xfb;
            }
        }


        [Tab("Params"), Category("Flugmodus"), DisplayName("Kompass Fix"), Description("Steuert ob der Kompass beim Loslassen des Gierknüppels den Copter immer in seine Startausrichtung zurückdreht")]
        public FLIGHTMODE CompassFix {
            // Bit 3 (value 8) of the flag byte; 0xf7 clears only that bit.
            get { return (bBuffer[CurrentSetting() + 20] & 8) == 8 ? FLIGHTMODE.Ein : FLIGHTMODE.Aus; }
            set {
                if(value == FLIGHTMODE.Ein) bBuffer[CurrentSetting() + 20] |= 8;
                else bBuffer[CurrentSetting() + 20] &= 0xf7;
            }
        }


        [Tab("Params"), Category("Flugmodus"), DisplayName("GPS"), Description("Steuert das GPS-Modul. Aus= immer aus, Ein = immer ein oder kontrollierbar per Schalter (unter 'Extras' einstellbar)")]
        public FLIGHTMODE GPS {
            // Bit 6 (value 64) of the flag byte; 0xbf clears only that bit.
            get { return (bBuffer[CurrentSetting() + 20] & 64) == 64 ? FLIGHTMODE.Ein : FLIGHTMODE.Aus; }
            set {
                if(value == FLIGHTMODE.Ein) bBuffer[CurrentSetting() + 20] |= 64;
                else bBuffer[CurrentSetting() + 20] &= 0xbf;
            }
        }

        [Tab("Params"), Category("Flugmodus"), DisplayName("Vario-Höhenregler"), Description("Schaltet den Höhenregler in den VARIO-Modus. Aus= Höhenbegrenzer, Ein = Vario-Höhenregelung per Gasknüppel")]
        public FLIGHTMODE HeightVario {
            // Bit 4 (value 16) of the flag byte; 0xef clears only that bit.
            get { return (bBuffer[CurrentSetting() + 20] & 16) == 16 ? FLIGHTMODE.Ein : FLIGHTMODE.Aus; }
            set {
                if(value == FLIGHTMODE.Ein) bBuffer[CurrentSetting() + 20] |= 16;
                else bBuffer[CurrentSetting() + 20] &= 0xef;
            }
        }

        [Tab("Params"), Category("Beschleunigungssensor"), DisplayName("ACC Stick"), Description("Multiplikator für Nick/Roll wenn im ACC-Modus geflogen wird. Skaliert die unter P/I/E Stick angegebenen Werte für den ACC-Modus")]
        public int PStickACC {
            get { return (sbyte)bBuffer[CurrentSetting() + 21]; }
            // Offset 21 takes 5 to 120, which still fits the signed read unchanged.
            set { bBuffer[CurrentSetting() + 21] = (byte)Limiter.Limit(value, 5, 120); }
        }

        [Tab("Params"), Category("Stickempfindlichkeit"), DisplayName("P Stick"), Description("Stickmultiplikator für Nick/Roll")]
        public int PStick {
            get { return (sbyte)bBuffer[CurrentSetting() + 9]; }
            // Offset 9 has a lower bound of 1, while DStick and EStick at offsets 10 and 11 go
            // down to 0.
            set { bBuffer[CurrentSetting() + 9] = (byte)Limiter.Limit(value, 1, 50); }
        }

        [Tab("Params"), Category("Stickempfindlichkeit"), DisplayName("D Stick"), Description("Stick Direktbeimischung für Nick/Roll")]
        public int DStick {
            get { return (sbyte)bBuffer[CurrentSetting() + 10]; }
            set { bBuffer[CurrentSetting() + 10] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Tab("Params"), Category("Stickempfindlichkeit"), DisplayName("E Stick"), Description("Stick Exponentialfaktor für Nick/Roll")]
        public int EStick {
            get { return (sbyte)bBuffer[CurrentSetting() + 11]; }
            set { bBuffer[CurrentSetting() + 11] = (byte)Limiter.Limit(value, 0, 50); }
        }


        [Tab("Params"), Category("Stickempfindlichkeit"), DisplayName("P Stick Gier"), Description("Stickmultiplikator für Gier")]
        public int PStickGier {
            // Yaw stick values sit at offsets 15 and 16; the P value again has a lower bound of 1.
            get { return (sbyte)bBuffer[CurrentSetting() + 15]; }
            set { bBuffer[CurrentSetting() + 15] = (byte)Limiter.Limit(value, 1, 50); }
        }

        [Tab("Params"), Category("Stickempfindlichkeit"), DisplayName("D Stick Gier"), Description("Stick Direktbeimischung für Gier")]
        public int DStickGier {
            get { return (sbyte)bBuffer[CurrentSetting() + 16]; }
            set { bBuffer[CurrentSetting() + 16] = (byte)Limiter.Limit(value, 0, 50); }
        }

        [Tab("Gyro"), Category("Gyros"), DisplayName("Filterfrequenz"), Description("Gyro Filterfrequenz. Je niedriger, desto mehr Vibrationen werden gefiltert, aber desto schwammiger reagiert der Kopter auf Störeinflüsse.")]
        public int FFilter {
            // Two-byte value at 273 and 274, outside the setting blocks, so one value covers all
            // settings; bounds are 50 to 300.
            get { return BitConverter.ToInt16(bBuffer, 273); }
            set { Array.Copy(BitConverter.GetBytes((short)Limiter.Limit(value, 50, 300)), 0, bBuffer, 273, 2); }
        }

        [Tab("Sicherheit"), Category("Akku"), DisplayName("Akku-Warnschwelle"), Description("Falls diese Akkuspannung (in mV) unterschritten wird, beginnt der Summer der SOLMEVIA zu piepen.")]
        public int LoBatt {
            get { return BitConverter.ToInt16(bBuffer, 275) * 10; }
            // Stored in units of 10 mV: 11105 becomes 1110 by integer division and reads back as
            // 11100; the bounds keep the stored value between 500 and 2000.
            set { Array.Copy(BitConverter.GetBytes((short)(Limiter.Limit(value, 5000, 20000) / 10)), 0, bBuffer, 275, 2); }
        }

        [Tab("Sicherheit"), Category("Failsafe"), DisplayName("Notgas"), Description("Gaswert der eingestellt wird, wenn kein Fernsteuersignal mehr empfangen wird.")]
        public int FailsafeGas {
            get { return BitConverter.ToInt16(bBuffer, 277); }
            // Two-byte value at 277 and 278 with bounds 40 to 512.
            set { Array.Copy(BitConverter.GetBytes((short)Limiter.Limit(value, 40, 512)), 0, bBuffer, 277, 2); }
        }

        [Tab("Sicherheit"), Category("Failsafe"), DisplayName("Dauer Notgas"), Description("Zeit (Sekunden), für die das Notgas gegeben wird, nachdem kein Fernsteuersignal mehr empfangen wurde.")]
        public int FailsafeTime {
            get { return BitConverter.ToInt16(bBuffer, 279); }
            // Two-byte value at 279 and 280 with bounds 1 to 300.
            set { Array.Copy(BitConverter.GetBytes((short)Limiter.Limit(value, 1, 300)), 0, bBuffer, 279, 2); }
        }

        [Tab("Sicherheit"), Category("Not-Aus"), DisplayName("Not-Aus EXT Kanal"), Description("EXT-Kanal, auf den die Not-Aus Funktion für die Motore gelegt wird.")]
        public CopterPort2.PortChannel2 KillSwitch {
            // The raw byte is cast to the port channel enum, so any stored byte value is accepted
            // and returned.
            get { return (CopterPort2.PortChannel2)bBuffer[272]; }
            set { bBuffer[272] = (byte)value; }
        }

        [Tab("Motore"), Category("Motore"), DisplayName("Ansprechfaktor"), Description("Maximale Anzahl von Schritten für einen Motor pro Millisekunde")]
        public int MotorSteps {
            get { return (sbyte)bBuffer[271]; }
            // Bounded to 30 to 120 and then rounded down to a multiple of 5: 47 becomes 45.
            set { bBuffer[271] = (byte)((Limiter.Limit(value, 30, 120) / 5) * 5); }
        }

        // The trailing space: Mono's PropertyGrid drops a category that holds a property of its own name.
        [Tab("Extras"), Category("Ausgänge"), TypeConverter(typeof(CopterPortListConverter2)), DisplayName("Ausgänge "), Description("Einstellungen für die schaltbaren Ausgänge")]
        public CopterPort2[] Ports {
            // Returns the shared array; an array installed by the setter keeps whatever buffer
            // reference and offset its elements carry, as this class does not rebind them.
            get { return oCopterPorts; }
            set { oCopterPorts = value; }
        }

        [Tab("Extras"), Category("Beschleunigungssensor"), DisplayName("ACC Schalter EXT Kanal"), Description("EXT-Kanal, mit dem der Beschleunigungssensor geschaltet werden kann.")]
        public CopterPort2.PortChannel2 ACCSwitch {
            get { return (CopterPort2.PortChannel2)bBuffer[291]; }
            // Channel bytes for the ACC, height, GPS and Heading Free switches are 291, 292, 314
            // and 318.
            set { bBuffer[291] = (byte)value; }
        }
        [Tab("Extras"), Category("Beschleunigungssensor"), DisplayName("Trimwert Roll"), Description("Beschleunigungssensor-Trimwert in 1/10°. Positive Werte trimmen nach Rechts.")]
        public int ACCTrimRoll {
            get { return (sbyte)bBuffer[293]; }
            // Negative trims pass the unchecked byte cast: -10 is stored as 246 and the signed
            // read returns -10.
            set { bBuffer[293] = (byte)(Limiter.Limit(value, -127, 127)); }
        }
        [Tab("Extras"), Category("Beschleunigungssensor"), DisplayName("Trimwert Nick"), Description("Beschleunigungssensor-Trimwert in 1/10°. Positive Werte trimmen nach Vorne.")]
        public int ACCTrimPitch {
            get { return (sbyte)bBuffer[294]; }
            set { bBuffer[294] = (byte)(Limiter.Limit(value, -127, 127)); }
        }

        [Tab("Extras"), Category("Höhenregler"), DisplayName("Höhenschalter EXT Kanal"), Description("EXT-Kanal, mit dem der Höhenregler geschaltet werden kann. Gleicher Schalter wie für ACC definiert einen 3-Stufen Schalter.")]
        public CopterPort2.PortChannel2 BaroSwitch {
            get { return (CopterPort2.PortChannel2)bBuffer[292]; }
            set { bBuffer[292] = (byte)value; }
        }

        [Tab("Extras"), Category("GPS"), DisplayName("GPS EXT Kanal"), Description("EXT-Kanal, mit dem das GPS gesteuert wird (Stufe 0 = GPS aus, Stufe 1 = GPS Position Hold, Stufe 2 = Wegpunkte / Coming Home)")]
        public CopterPort2.PortChannel2 GPSSwitch {
            get { return (CopterPort2.PortChannel2)bBuffer[314]; }
            set { bBuffer[314] = (byte)value; }
        }

        [Tab("Extras"), Category("Heading Free"), DisplayName("Heading Free Schalter EXT Kanal"), Description("EXT-Kanal, mit dem die Heading Free Funktion geschaltet werden kann.")]
        public CopterPort2.PortChannel2 CarefreeSwitch {
            get { return (CopterPort2.PortChannel2)bBuffer[318]; }
            set { bBuffer[318] = (byte)value; }
        }

        [Tab("Extras"), Category("Spezialfunktionen"), DisplayName("Lock Beeps"), Description("Gibt an, ob Piepsignale beim 'einrasten' von Kompass und GPS PH/CH erzeugt werden sollen")]
        public FLIGHTMODE Lockbeeps {
            // Inverted flag: bit 1 of byte 319 set means Aus and cleared means Ein, so the setter
            // sets the bit for Aus; 0xfd clears only that bit.
            get { return (bBuffer[319] & 2) == 2 ? FLIGHTMODE.Aus : FLIGHTMODE.Ein ; }
            set { if(value == FLIGHTMODE.Aus) bBuffer[319] |= 2; else bBuffer[319] &= 0xfd; }
        }
        [Tab("Extras"), Category("Spezialfunktionen"), DisplayName("Externer Kompass"), Description("Aktiviert einen externen Kompass (der interne Kompass wird deaktiviert)")]
        public FLIGHTMODE ExtCompass {
            get { return (bBuffer[319] & 8) == 8 ? FLIGHTMODE.Ein : FLIGHTMODE.Aus; }
            // Bit 3 of byte 319 uses the normal sense, set meaning Ein.
            set { if(value == FLIGHTMODE.Ein) bBuffer[319] |= 8; else bBuffer[319] &= 0xf7; }
        }
        [Tab("Extras"), Category("Servos"), DisplayName("Gierservo Neutralpunkt"), Description("Servo-Nullpunkt für Gierservo")]
        public int ServoYawNull {
            get { return (sbyte)bBuffer[316]; }
            // Yaw servo values at 316 and 317 are signed bytes, bounded to -127 to 127.
            set { bBuffer[316] = (byte)Limiter.Limit(value, -127, 127); }
        }
        [Tab("Extras"), Category("Servos"), DisplayName("Gierservo Wegbereich"), Description("Servo-Bereich für Gierservo (je größer, desto intensiver werden die Gierbewegungen auf das Servo übertragen).\rNegative Werte invertieren die Servobewegung")]
        public int ServoYawTravel {
            get { return (sbyte)bBuffer[317]; }
            set { bBuffer[317] = (byte)Limiter.Limit(value, -127, 127); }
        }

        [Tab("Extras"), Category("Kompass"), DisplayName("Deklination"), Description("Magnetische Deklination für die momentane geographische Position (in 1/10°)")]
        public int Declination {
            // Signed two-byte value at 312 and 313: -1800 is kept as its two's complement and read
            // back unchanged.
            get { return BitConverter.ToInt16(bBuffer, 312); }
            set { Array.Copy(BitConverter.GetBytes((short)Limiter.Limit(value, -1800, 1800)), 0, bBuffer, 312, 2); }
        }
        [Tab("Extras"), Category("GPS"), DisplayName("P GPS"), Description("Proportionalwert für GPS")]
        public int PGPS {
            get { return (sbyte)bBuffer[305]; }
            // GPS gains at 305 to 307 and gain 309 are bounded 0 to 100; speed at 308 is bounded 3
            // to 50.
            set { bBuffer[305] = (byte)Limiter.Limit(value, 0, 100); }
        }
        [Tab("Extras"), Category("GPS"), DisplayName("I GPS"), Description("Integralwert für GPS")]
        public int IGPS {
            get { return (sbyte)bBuffer[306]; }
            set { bBuffer[306] = (byte)Limiter.Limit(value, 0, 100); }
        }
        [Tab("Extras"), Category("GPS"), DisplayName("D GPS"), Description("Differentialwert für GPS")]
        public int DGPS {
            get { return (sbyte)bBuffer[307]; }
            set { bBuffer[307] = (byte)Limiter.Limit(value, 0, 100); }
        }
        [Tab("Extras"), Category("GPS"), DisplayName("GPS Max Speed"), Description("Maximale Geschwindigkeit, die der Copter beim Coming Home fliegen darf (in km/h)")]
        public int SGPS {
            get { return (sbyte)bBuffer[308]; }
            set { bBuffer[308] = (byte)Limiter.Limit(value, 3, 50); }
        }
        [Tab("Extras"), Category("GPS"), DisplayName("GPS Gain"), Description("Verstärkung für GPS-Regler")]
        public int GGPS {
            get { return (sbyte)bBuffer[309]; }
            set { bBuffer[309] = (byte)Limiter.Limit(value, 0, 100); }
        }

        [Tab("Extras"), Category("GPS"), DisplayName("GPS Stick T"), Description("Zeit (in 1/20 Sekunden), die der Nick-/Roll-Knüppel neutral stehen muss, damit der Copter eine neue Position zum Halten übernimmt.")]
        public int STGPS {
            get { return (sbyte)bBuffer[310]; }
            // Byte 310, bounded 0 to 100.
            set { bBuffer[310] = (byte)Limiter.Limit(value, 0, 100); }
        }

        [Tab("Extras"), Category("Kamera"), DisplayName("Rollservo Neutralpunkt"), Description("Servo-Nullpunkt für Rollausgleich")]
        public int GimbRollNull {
            get { return (sbyte)bBuffer[295]; }
            // Gimbal values at 295 to 298 are signed bytes bounded to -127 to 127.
            set { bBuffer[295] = (byte)Limiter.Limit(value, -127, 127); }
        }
        [Tab("Extras"), Category("Kamera"), DisplayName("Rollservo Wegbereich"), Description("Servo-Bereich für Rollausgleich (je größer desto intensiver werden die Nick-/Rollbewegungen auf das Servo übertragen).\rNegative Werte invertieren die Servobewegung")]
        public int GimbRollTravel {
            get { return (sbyte)bBuffer[296]; }
            set { bBuffer[296] = (byte)Limiter.Limit(value, -127, 127); }
        }
        [Tab("Extras"), Category("Kamera"), DisplayName("Nickservo Neutralpunkt"), Description("Servo-Nullpunkt für Nickausgleich")]
        public int GimbPitchNull {
            get { return (sbyte)bBuffer[297]; }
            set { bBuffer[297] = (byte)Limiter.Limit(value, -127, 127); }
        }
        [Tab("Extras"), Category("Kamera"), DisplayName("Nickservo Wegbereich"), Description("Servo-Bereich für Nickausgleich (je größer desto intensiver werden die Nick-/Rollbewegungen auf das Servo übertragen).\rNegative Werte invertieren die Servobewegung")]
        public int GimbPitchTravel {
            get { return (sbyte)bBuffer[298]; }
            set { bBuffer[298] = (byte)Limiter.Limit(value, -127, 127); }
        }

        [Tab("Mixer"), Category("Mixer"), DisplayName("Name"), Description("Name des Mixers")]
        public string Mixername {
            // Decodes the 8 name bytes at the block start; a name whose first byte is zero shows
            // as Leer, and otherwise any zero bytes after the text stay in the returned string.
            get { string s = Encoding.UTF8.GetString(bBuffer, this.CurrentMixer(), 8); if (String.IsNullOrEmpty(s) || s.StartsWith("\0", StringComparison.Ordinal)) s = "Leer"; return s; }
            // Clears the 8 bytes, copies at most 8 encoded bytes and then zeroes byte 7, so at
            // most 7 bytes survive: Hexacopter is kept as Hexacop. A null value makes
            // Encoding.GetBytes throw.
            set { byte[] name = Encoding.UTF8.GetBytes(value); Array.Clear(this.bBuffer, this.CurrentMixer(), 8); Array.Copy(name, 0, this.bBuffer, this.CurrentMixer(), Math.Min(name.Length, 8)); this.bBuffer[this.CurrentMixer() + 7] = 0; }
        }

        [Tab("Mixer"), Category("Mixer"), DisplayName("Orientierung"), Description("Ausrichtung der SOLMEVIA im aktuellen Mixer"), Browsable(false)]
        public int MixerOrientation {
            // Byte 8 of the mixer block, read unsigned and bounded 0 to 7 on write.
            get { return bBuffer[this.CurrentMixer() + 8]; }
            set { this.bBuffer[this.CurrentMixer() + 8] = (byte)Limiter.Limit(value, 0, 7); }
        }

        [Tab("Mixer"), Category("Mixer"), DisplayName("Mischertabelle"), Description("Einstellungen für die einzelnen Motoren"), TypeConverter(typeof(MixerListConverter))]
        public MixerEntry[] Mixers {
            get { return this.oMixerEntries; }
            // Entries of an array set here point wherever they were built to until EditorMixer is
            // next assigned, which rebinds the array held at that time.
            set { this.oMixerEntries = value; }
        }


        private void CreateXmlElement(System.Xml.XmlDocument oDoc, System.Xml.XmlElement oElement, string strName, string strValue) {
            // Adds a child element holding strValue as text under oElement.
            System.Xml.XmlElement oKid = oDoc.CreateElement(strName);
            oKid.AppendChild(oDoc.CreateTextNode(strValue));
            oElement.AppendChild(oKid);
        }

        private int GetNodeValue(System.Xml.XmlDocument oDoc, string strName) {
            // The path is absolute from the document root; a missing node gives 0, and text that
            // is not a number makes Convert.ToInt32 throw.
            System.Xml.XmlNode oNode = oDoc.SelectSingleNode(strName);
            if (oNode == null)
                return 0;
            else
                return Convert.ToInt32(oNode.InnerText);
        }

        private string GetNodeText(System.Xml.XmlDocument oDoc, string strName) {
            // Text counterpart of GetNodeValue, returning an empty string for a missing node.
            System.Xml.XmlNode oNode = oDoc.SelectSingleNode(strName);
            if (oNode == null)
                return "";
            else
                return oNode.InnerText;
        }

        /// <summary>
        /// Copies XML values into the setting selected by EditorSetting through the property
        /// setters, so each value meets that property's bounds; a missing node supplies 0, and for
        /// example a missing PStick becomes Limiter.Limit(0, 1, 50). The Version element decides
        /// which groups are read.
        /// </summary>
        public bool LoadFromXML(System.Xml.XmlDocument oDoc) {
            int iVersion = 1; 


            // Overwrites the initial 1: a document without Version yields 0, so only the first two
            // groups are read.
            iVersion = this.GetNodeValue(oDoc, "/Parameters/Version");

            this.PNick = this.GetNodeValue(oDoc, "/Parameters/P_PitchRoll");
            this.INick = this.GetNodeValue(oDoc, "/Parameters/I_PitchRoll");
            this.DNick = this.GetNodeValue(oDoc, "/Parameters/D_PitchRoll");
            this.PGier = this.GetNodeValue(oDoc, "/Parameters/P_Yaw");
            this.IGier = this.GetNodeValue(oDoc, "/Parameters/I_Yaw");
            this.DGier = this.GetNodeValue(oDoc, "/Parameters/D_Yaw");

            this.PStick = this.GetNodeValue(oDoc, "/Parameters/PStick");
            this.DStick = this.GetNodeValue(oDoc, "/Parameters/DStick");
            this.EStick = this.GetNodeValue(oDoc, "/Parameters/EStick");
            this.PStickGier = this.GetNodeValue(oDoc, "/Parameters/PStick_Yaw");
            this.DStickGier = this.GetNodeValue(oDoc, "/Parameters/DStick_Yaw");

            // Version 2 and later add the height and ACC gains and the ACC mode.
            if (iVersion > 1) {
                this.PHeight = this.GetNodeValue(oDoc, "/Parameters/P_Height");
                this.IHeight = this.GetNodeValue(oDoc, "/Parameters/I_Height");
                this.DHeight = this.GetNodeValue(oDoc, "/Parameters/D_Height");
                this.PACC = this.GetNodeValue(oDoc, "/Parameters/P_ACC");
                this.PStickACC = this.GetNodeValue(oDoc, "/Parameters/PStick_ACC");
                this.FLMODE = (FLIGHTMODE)this.GetNodeValue(oDoc, "/Parameters/ACC_MODE");
            }

            // Version 3 adds the remaining flight-mode flags; each integer is cast directly to
            // FLIGHTMODE and then written as a bit.
            if(iVersion > 2) {
                this.Compass = (FLIGHTMODE)this.GetNodeValue(oDoc, "/Parameters/Compass");
                this.CompassFix = (FLIGHTMODE)this.GetNodeValue(oDoc, "/Parameters/CompassFix");
                this.HeightVario = (FLIGHTMODE)this.GetNodeValue(oDoc, "/Parameters/HeightVario");
                this.GPS = (FLIGHTMODE)this.GetNodeValue(oDoc, "/Parameters/GPS");
            }
            // The only return gives true; a malformed number surfaces as an exception from
            // Convert.ToInt32.
            return true;
        }
        /// <summary>
        /// Writes a Parameters element with Version 3 and every value LoadFromXML reads, taken from
        /// the edited setting, so a round trip restores all of them. Flags are written as the
        /// integer of their enum value.
        /// </summary>
        public bool SaveToXML(System.Xml.XmlDocument oDoc) {
            System.Xml.XmlElement oElement = oDoc.CreateElement("Parameters");

            this.CreateXmlElement(oDoc, oElement, "Version", "3");

            this.CreateXmlElement(oDoc, oElement, "P_PitchRoll", PNick.ToString());
            this.CreateXmlElement(oDoc, oElement, "I_PitchRoll", INick.ToString());
            this.CreateXmlElement(oDoc, oElement, "D_PitchRoll", DNick.ToString());
            this.CreateXmlElement(oDoc, oElement, "P_Yaw", PGier.ToString());
            this.CreateXmlElement(oDoc, oElement, "I_Yaw", IGier.ToString());
            this.CreateXmlElement(oDoc, oElement, "D_Yaw", DGier.ToString());

            this.CreateXmlElement(oDoc, oElement, "PStick", PStick.ToString());
            this.CreateXmlElement(oDoc, oElement, "DStick", DStick.ToString());
            this.CreateXmlElement(oDoc, oElement, "EStick", EStick.ToString());
            this.CreateXmlElement(oDoc, oElement, "PStick_Yaw", PStickGier.ToString());
            this.CreateXmlElement(oDoc, oElement, "DStick_Yaw", DStickGier.ToString());

            this.CreateXmlElement(oDoc, oElement, "P_Height", PHeight.ToString());
            this.CreateXmlElement(oDoc, oElement, "I_Height", IHeight.ToString());
            this.CreateXmlElement(oDoc, oElement, "D_Height", DHeight.ToString());
            this.CreateXmlElement(oDoc, oElement, "P_ACC", PACC.ToString());
            this.CreateXmlElement(oDoc, oElement, "PStick_ACC", PStickACC.ToString());
            this.CreateXmlElement(oDoc, oElement, "ACC_MODE", ((int)FLMODE).ToString());

            this.CreateXmlElement(oDoc, oElement, "Compass", ((int)Compass).ToString());
            this.CreateXmlElement(oDoc, oElement, "CompassFix", ((int)CompassFix).ToString());
            this.CreateXmlElement(oDoc, oElement, "HeightVario", ((int)HeightVario).ToString());
            this.CreateXmlElement(oDoc, oElement, "GPS", ((int)GPS).ToString());


            // The element becomes the document's root, so oDoc must not already have a document
            // element, or XmlDocument throws.
            oDoc.AppendChild(oElement);
            return true;
        }
    }
}
