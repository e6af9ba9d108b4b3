/*
 * Implements the connection side of the main window: it finds COM ports, connects to the copter
 * over a serial port or replays a log file, and decodes the incoming byte stream into settings,
 * plotter, dashboard and navigation displays. SerialConnect drives the handshake in a fixed order.
 * It opens the port at one of two baud rates, sends 'V' so RequestVersionData can pick the
 * parameter and telemetry handlers, sends 'D', then starts debugTimer and waits in WaitForSettings
 * until a settings frame arrives. debugTimer_Tick is the single reader. It reads through
 * BytesToRead, ReadByte and Read, which switch to the file whenever oFileStream is set. It scans
 * for '#' plus a type letter and checks each frame's XOR checksum before using it. The fields
 * fMustRequestSettings, bLastByte, iPlotterOffsets and g_oParameters are shared between the
 * handshake, the tick handler and the plotter selection tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading;
using System.Text;
using Microsoft.Win32.SafeHandles;
using System.ComponentModel.Design;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices.ComTypes;

using posedt;

namespace PCCMON
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rewrites entries from GetPortNames in place to the bare "COMn" name. For each n from 1
        /// to 255 for which QueryDosDevice returns nonzero, the first entry that starts with "COMn"
        /// and has no digit right after the prefix becomes exactly "COMn". For example, "COM3x"
        /// becomes "COM3", while "COM31" is left for n = 31.
        /// </summary>
        private void FixComPortNames(String[] portNames)
        {
            // Fix port names. Use QueryDosDevice to find out real name if necessary
            int iIndex;
            int iIndex2;

            Hashtable doneNames = new Hashtable(20);
            string s;
            StringBuilder sb = new StringBuilder(3000);

            // The upper bound of 255 covers every COM number the loop probes. Entries above it are
            // never rewritten.
            for (iIndex = 1; iIndex <= 255; iIndex++)
            {
                s = "COM" + iIndex.ToString();
                uint rc = QueryDosDevice(s, sb, 3000);

                if (rc != 0)
                {
                    for (iIndex2 = 0; iIndex2 < portNames.Length; iIndex2++)
                    {
                        // Only the first entry with this prefix is rewritten. The break stops one
                        // device name from overwriting several entries; a digit after the prefix
                        // (COM10 for COM1) is another port.
                        if (portNames[iIndex2].StartsWith(s) && !(portNames[iIndex2].Length > s.Length && Char.IsDigit(portNames[iIndex2][s.Length])))
                        {
                            portNames[iIndex2] = s;
                            break;
                        }
                    }
                    doneNames.Add(s, null);
                }
            }

        }


        /// <summary>
        /// Frame payload buffer shared by settings, dashboard and telemetry frames. A settings
        /// frame needs SettingsSize - 2 bytes, so that value must stay within 4096.
        /// </summary>
        private byte[] bBuffer = new byte[4096];
        /// <summary>
        /// Set while the tick handler should keep sending 'G'. It is cleared only when a settings
        /// frame passes its checksum, and WaitForSettings polls it.
        /// </summary>
        bool fMustRequestSettings = true;

        /// <summary>
        /// Plotter channel table. Only the first iNumPlotterOffsets slots are valid. A positive
        /// value selects a signed byte and a negative value selects a little-endian Int16, each two
        /// bytes before bBuffer's index.
        /// </summary>
        int[] iPlotterOffsets = new int[8];

        /// <summary>
        /// Maps a checked node's Tag offset to its TreeNode. The count is held at 8 or fewer to
        /// match iPlotterOffsets and the plotter colors.
        /// </summary>
        Hashtable oPlotterItems = new Hashtable(10);

        float[] oValBuffer = new float[8];

        /// <summary>
        /// Default handler until RequestVersionData gets one from HandlerFactory. Its TabsToShow
        /// decides which tabs SetupProperties shows.
        /// </summary>
        ITelemetryHandler g_oTelemetryHandler = new TelemetryHandlerDefault();

        int iZoom = 100;

        /// <summary>
        /// Sample values for the OSD preview that SetupOSDTab fills in.
        /// </summary>
        posedt.OSDDataSource oDataSource = new posedt.OSDDataSource();

        public Form1()
        {
            // The saved port name is read before the port list exists and is matched against it
            // once the list is filled.
            string strLastCOMPort = Properties.Settings.Default.LastComPort;

            InitializeComponent();

            Application.AddMessageFilter(plotterItems);

            //
            //	Scan available COM ports
            //
            try
            {
                this.oSerialPort = new SerialPort();
                String[] aNames = SerialPort.GetPortNames();

                // Try to fix some port names
                FixComPortNames(aNames);

                this.toolStripComPorts.Items.AddRange(aNames);

            }
            catch (Exception)
            {
            }

            // Selecting this entry makes toolStripConnect_Click open a log file instead of a port,
            // because it is the only entry starting with "(".
            toolStripComPorts.Items.Add("(Logdatei)");

            // The log-file entry is always present, so a count of 1 or less means no serial port
            // names were added.
            if (toolStripComPorts.Items.Count <= 1)
            {
                MessageBox.Show("Fehler: Es wurde keine serielle Schnittstelle gefunden. Bitte stecken Sie den FTDI-Adapter an, bevor sie den SOLMEVIA Manager starten.");
            }

            this.oSerialPort.Handshake = Handshake.None;
            this.oSerialPort.RtsEnable = false;
            this.oSerialPort.DtrEnable = false;

            // Reselects the last port that worked. If it is gone, the first entry is used, which
            // is the log-file entry when no ports exist.
            int iIndex2 = this.toolStripComPorts.FindStringExact(strLastCOMPort);

            if (iIndex2 >= 0)
                this.toolStripComPorts.SelectedIndex = iIndex2;
            else if (this.toolStripComPorts.Items.Count > 0)
                this.toolStripComPorts.SelectedIndex = 0;



            //
            //	Needed to make cell values show
            //
            this.plotter1.PerformLayout();
            //
            //	Initialize property pages
            //
            SetupProperties();
        }



        /// <summary>
        /// Only adds pages; a false flag does nothing. SetupProperties clears the tab control
        /// first, so hiding works by not re-adding. The order of the calls sets the tab order.
        /// </summary>
        internal void ShowHideTab(TabPage page, bool fShow)
        {
            if (fShow)
                this.ControlTabs.TabPages.Add(page);
        }


        /// <summary>
        /// This rebuilds the tab set from the current handler's flags. Each property grid shows
        /// g_oParameters filtered to the properties that carry its Tab attribute. It must run again
        /// whenever g_oParameters or g_oTelemetryHandler is replaced.
        /// </summary>
        internal void SetupProperties()
        {
            AttributeCollection browseAttributes;

            // Each flag in the handler's TabsToShow mask enables one page; for example, Params |
            // Safety shows only the parameter and safety tabs.
            SettingsTabFlags tabFlags = g_oTelemetryHandler.TabsToShow;

            // The tabs are cleared first because ShowHideTab only adds pages. Without the clear,
            // calling this again would add the same pages twice.
            // Mono crashes when a removed page holds the form's active control; it moves to the tab control.
            if (this.ControlTabs.Contains(this.ActiveControl))
                this.ActiveControl = this.ControlTabs;
            this.ControlTabs.TabPages.Clear();

            ShowHideTab(this.tabExtras, (tabFlags & SettingsTabFlags.Extras) != 0);
            ShowHideTab(this.tabParam, (tabFlags & SettingsTabFlags.Params) != 0);
            ShowHideTab(this.tabSafety, (tabFlags & SettingsTabFlags.Safety) != 0);
            ShowHideTab(this.tabGyros, (tabFlags & SettingsTabFlags.Gyros) != 0);
            ShowHideTab(this.tabMotors, (tabFlags & SettingsTabFlags.Motors) != 0);
            ShowHideTab(this.tabMixer, (tabFlags & SettingsTabFlags.Mixer) != 0);
            ShowHideTab(this.tabPanels, (tabFlags & SettingsTabFlags.Panels) != 0);
            ShowHideTab(this.tabInfo, (tabFlags & SettingsTabFlags.Info) != 0);


            // Each grid below gets the same g_oParameters object but a different attribute filter.
            // Property names come from the Tab strings, which differ from the page names (the Info
            // grid uses "System", the Motors grid uses "Motore"). If g_oParameters is null, as
            // SerialConnect sets it before the handshake, the grids show nothing.
            Attribute[] aoAttrs = new Attribute[2];

            aoAttrs[0] = BrowsableAttribute.Yes;
            aoAttrs[1] = new Tab("Params");

            browseAttributes = new AttributeCollection(aoAttrs);


            this.propertyGridParams.SelectedObject = g_oParameters;
            this.propertyGridParams.BrowsableAttributes = browseAttributes;

            aoAttrs = new Attribute[2];
            aoAttrs[0] = BrowsableAttribute.Yes;
            aoAttrs[1] = new Tab("Motore");

            browseAttributes = new AttributeCollection(aoAttrs);

            this.propertyGridMotors.SelectedObject = g_oParameters;
            this.propertyGridMotors.BrowsableAttributes = browseAttributes;

            aoAttrs = new Attribute[2];
            aoAttrs[0] = BrowsableAttribute.Yes;
            aoAttrs[1] = new Tab("Sicherheit");

            browseAttributes = new AttributeCollection(aoAttrs);

            this.propertyGridSafety.SelectedObject = g_oParameters;
            this.propertyGridSafety.BrowsableAttributes = browseAttributes;

            aoAttrs = new Attribute[2];
            aoAttrs[0] = BrowsableAttribute.Yes;
            aoAttrs[1] = new Tab("Extras");

            browseAttributes = new AttributeCollection(aoAttrs);

            this.propertyGridExtras.SelectedObject = g_oParameters;
            this.propertyGridExtras.BrowsableAttributes = browseAttributes;


            aoAttrs = new Attribute[2];
            aoAttrs[0] = BrowsableAttribute.Yes;
            aoAttrs[1] = new Tab("Gyro");

            browseAttributes = new AttributeCollection(aoAttrs);

            this.propertyGridGyros.SelectedObject = g_oParameters;
            this.propertyGridGyros.BrowsableAttributes = browseAttributes;

            aoAttrs = new Attribute[2];
            aoAttrs[0] = BrowsableAttribute.Yes;
            aoAttrs[1] = new Tab("Mixer");

            browseAttributes = new AttributeCollection(aoAttrs);

            this.propertyGridMixer.SelectedObject = g_oParameters;
            this.propertyGridMixer.BrowsableAttributes = browseAttributes;


            aoAttrs = new Attribute[2];
            aoAttrs[0] = BrowsableAttribute.Yes;
            aoAttrs[1] = new Tab("System");

            browseAttributes = new AttributeCollection(aoAttrs);

            this.propertyGridInfo.SelectedObject = g_oParameters;
            this.propertyGridInfo.BrowsableAttributes = browseAttributes;


            // Resets both combos to their first entry, so each combo needs at least one item when
            // this runs.
            comboMixer.SelectedIndex = 0;
            comboSettings.SelectedIndex = 0;
        }



        /// <summary>
        /// Registers a panel in two places: the checked list, whose check box starts at the panel's
        /// Visible state, and the OSD control that draws it.
        /// </summary>
        internal void AddPanel(String strName, posedt.Panel oPanel)
        {
            panelList.Items.Add(strName, oPanel.Visible);

            osd.AddPanel(strName, oPanel);
        }


        internal void SetupOSDTab()
        {
            // The charset file is looked for next to the executable. When the path holds no
            // backslash, the bare file name is used, so it resolves against the working directory.
            String strCharset = Application.ExecutablePath;

            int iLastSlash = strCharset.LastIndexOf('\\');

            if (-1 != iLastSlash)
            {
                strCharset = strCharset.Substring(0, iLastSlash + 1);
                strCharset += "P_OSD2.mcm";
            }
            else
            {
                strCharset = "P_OSD2.mcm";
            }

            this.osd.ShowGrid = true;
            this.osd.DataSource = oDataSource;
            this.osd.LoadCharset(strCharset);

            this.buttonViewGrid.Checked = this.osd.ShowGrid;

            // A factor of 1.0 shows distance, temperature and speed unscaled in the preview.
            oDataSource.DistConv = 1.0f;
            oDataSource.TempConv = 1.0f;
            oDataSource.SpeedConv = 1.0f;

            oDataSource.DistMetric = "\u008D";
            oDataSource.SpeedMetric = "\u0081";
            oDataSource.TempMetric = "\u001C";

            oDataSource.Numsat = 1;
            oDataSource.Pitch = 2;
            oDataSource.Roll = 3;
            oDataSource.Temperature = 25;
            oDataSource.Home_Distance = 4;
            oDataSource.Altitude = 17;
            oDataSource.Climb_Rate = -70;


            // Every panel is added through AddPanel, so the checked list and the OSD control get
            // the same entries in the same order.
            AddPanel("GPS Status", new posedt.PanelNumsat(0, 0, true));
            AddPanel("Home Direction", new posedt.PanelHome(24, 1, true));
            AddPanel("Horizon", new posedt.PanelHorizon(4, 4, true));
            AddPanel("Altitude", new posedt.PanelAltitude(0, 1, true));
            AddPanel("Speed", new posedt.PanelSpeed(0, 2, true));
            AddPanel("Home Distance", new posedt.PanelHomeDist(0, 3, true));
            AddPanel("Vario", new posedt.PanelVario(27, 4, true));
            AddPanel("Battery", new posedt.PanelBattery(1, 12, true));
            AddPanel("Pitch", new posedt.PanelPitch(1, 5, true));
            AddPanel("Roll", new posedt.PanelRoll(1, 6, true));
            AddPanel("Temperature", new posedt.PanelTemperature(20, 12, true));
            AddPanel("Compass", new posedt.PanelCompass(8, 11, true));
            AddPanel("Climb Rate", new posedt.PanelClimbRate(1, 7, false));
            AddPanel("Callsign", new posedt.PanelCallsign(0, 0, true));



        }




        //
        //	Stream-like interface for loading from either log file or serial port
        //
        internal int BytesToRead
        {
            get
            {
                // For a log file this returns the bytes left (Length minus Position, truncated to
                // int). Otherwise it returns the bytes in the serial receive buffer.
                return (oFileStream != null) ?
                    ((int)oFileStream.Length - (int)oFileStream.Position) :
                    oSerialPort.BytesToRead;
            }
        }


        /// <summary>
        /// Returns -1 at the end of a file. The serial path waits up to ReadTimeout for a byte and
        /// throws TimeoutException, which debugTimer_Tick catches.
        /// </summary>
        internal int ReadByte()
        {
            return (oFileStream != null) ? oFileStream.ReadByte() : oSerialPort.ReadByte();
        }

        /// <summary>
        /// Only a log file can end. For the serial port this is always false, so frame reads wait
        /// on the port instead.
        /// </summary>
        internal bool EndOfStream()
        {
            return (oFileStream != null) && (this.BytesToRead == 0);
        }

        /// <summary>
        /// Returns 0 at the end of the file because iCount is clamped to the bytes left. For
        /// example, asking for 42 bytes with 10 left reads 10. The serial path returns what has
        /// arrived, at least one byte, or throws TimeoutException after ReadTimeout.
        /// </summary>
        internal int Read(byte[] buffer, int iOffset, int iCount)
        {
            if (oFileStream != null)
            {
                if (iCount > BytesToRead)
                {
                    iCount = BytesToRead;

                    if (iCount == 0)
                        return 0;
                }
                return oFileStream.Read(buffer, iOffset, iCount);
            }

            return oSerialPort.Read(buffer, iOffset, iCount);
        }


        public void RequestDebugData()
        {
            // Shares the oSerialPort lock with SendSerialCommand, so a 'D' byte cannot land inside
            // a four-byte '$' command.
            lock (oSerialPort)
            {
                byte[] bCmdBuffer = new byte[1];

                bCmdBuffer[0] = (byte)'D';
                oSerialPort.Write(bCmdBuffer, 0, 1);
            }
        }



        /// <summary>
        /// Waits up to about four seconds until we got settings
        /// </summary>
        /// <returns>true if we got settings, otherwise false for timeout</returns>
        public Boolean WaitForSettings()
        {
            // 200 rounds of 20 ms give about four seconds, plus the time spent in DoEvents.
            // DoEvents lets debugTimer_Tick run on this thread, and that handler is what clears
            // fMustRequestSettings.
            int iTicks = 0;

            while ((iTicks < 200) && fMustRequestSettings)
            {
                iTicks++;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }

            return !fMustRequestSettings;
        }






        //
        //	V:	request version data
        //
        public bool RequestVersionData()
        {
            byte[] bCmdBuffer = new byte[1];
            byte[] bData = new byte[10];
            int iBytesRead;
            int iOffset;
            int ith;


            try
            {
                bCmdBuffer[0] = (byte)'V';

                // Drains stale bytes first so the eight bytes read below are the answer to 'V'.
                while (oSerialPort.BytesToRead > 0)
                    oSerialPort.ReadByte();


                oSerialPort.Write(bCmdBuffer, 0, 1);

                oSerialPort.BaseStream.Flush();

                iOffset = 0;


                // Waits up to 100 × 10 ms, about one second, for the first byte of the answer.
                for (ith = 0; (ith < 100) && (oSerialPort.BytesToRead == 0); ith++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }

                if ((oSerialPort.BytesToRead > 0))
                {
                    // Reads exactly eight bytes. If the device stops sending, Read throws
                    // TimeoutException after ReadTimeout and the method returns false.
                    while (iOffset < 8)
                    {
                        iBytesRead = oSerialPort.Read(bData, iOffset, 8 - iOffset);
                        iOffset += iBytesRead;
                    }

                    // Byte 7 must be 0xff to accept the answer. Any other value falls through to
                    // the failure delay below.
                    if ((iOffset == 8) && (bData[7] == 0xff))
                    {
                        Byte bSettingsSize, bSettingsVersion, bSoftwareVersion;

                        // The size byte is passed with 255 added; for example, bData[4] = 10 gives
                        // 265.
                        bSettingsSize = bData[4];
                        bSettingsVersion = bData[2];
                        bSoftwareVersion = bData[3];


                        // The handlers are chosen from the settings size, settings version and software
                        // version bytes. When no handler pair matches, the method still returns true,
                        // and g_oParameters can be left null. SerialConnect checks for that case.
                        if (HandlerFactory.CreateHandlers(bSettingsSize + 255, bSettingsVersion, bSoftwareVersion, out g_oParameters, out g_oTelemetryHandler))
                        {
                            // Handler setup runs in a set order: Initialize the new handler,
                            // rebuild the tabs for the new g_oParameters and TabsToShow, then copy
                            // the version bytes into the parameters.
                            g_oTelemetryHandler.Initialize();

                            SetupProperties();

                            g_oParameters.CopyVersionsFromBuffer(bData, 8);
                        }

                        return true;
                    }
                }


                // A failed attempt adds about one more second of message pumping before returning
                // false, so each failed baud-rate try lasts about two seconds.
                for (ith = 0; (ith < 100); ith++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }

                return false;
            }
            catch (TimeoutException)
            {
                return false;
            }
        }




        //
        //	P: request settings transfer
        //
        public bool RequestSettingsTransfer()
        {
            // Needs g_oParameters set, since its buffer and SettingsSize define the upload.
            byte[] bCmdBuffer = new byte[10];
            int iBytesRead;
            int iOffset;
            bool fTransferAnswer = false;

            byte[] bTxBuffer = g_oParameters.Buffer;

            bCmdBuffer[0] = (byte)'P';

            ProgressDialog oProgDlg = new ProgressDialog();

            // Stops the tick handler during the upload. Otherwise it would send 'G' or 'D'
            // requests and read the answer byte as frame data. It is turned back on at the end,
            // whether the upload succeeds or fails.
            debugTimer.Enabled = false;

            oProgDlg.labelProgress.Text = "Sende Einstellungen zum Copter...";
            oProgDlg.progressBar1.Value = 5;
            oProgDlg.SetupAndShow();
            oProgDlg.Update();
            Application.DoEvents();

            oSerialPort.Write(bCmdBuffer, 0, 1);

            System.Threading.Thread.Sleep(50);

            // Discards anything that arrived in the 50 ms after 'P', so the byte read at the end
            // is the answer to the upload.
            while (oSerialPort.BytesToRead > 0)
                oSerialPort.ReadByte();

            int iChk = 0;

            // The checksum is the XOR of bytes 0 to SettingsSize - 4, written to index
            // SettingsSize - 3. This is the same layout debugTimer_Tick checks on received
            // settings frames.
            for (int i = 0; i < g_oParameters.SettingsSize - 3; i++)
                iChk ^= bTxBuffer[i];

            bTxBuffer[g_oParameters.SettingsSize - 3] = (byte)iChk;

            // Sends SettingsSize - 2 bytes, checksum included, one at a time 5 ms apart. For
            // example, with SettingsSize 100 it sends bytes 0 to 97, and the checksum is at 97.
            for (int i = 0; i < g_oParameters.SettingsSize - 2; i++)
            {
                oSerialPort.Write(bTxBuffer, i, 1);
                // With SettingsSize 100, the last byte (i = 97) gives 9700 / 97 = 100, so the
                // value stays within 0 to 100.
                oProgDlg.progressBar1.Value = (i * 100) / (g_oParameters.SettingsSize - 3);
                oProgDlg.Update();
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }

            iOffset = 0;

            System.Threading.Thread.Sleep(50);

            // No answer within the read timeout counts as a refused transfer.
            try
            {
                while (iOffset < 1)
                {
                    // Expects one answer byte. ReadTimeout ends the wait with iOffset still 0.
                    iBytesRead = oSerialPort.Read(bCmdBuffer, iOffset, 1 - iOffset);
                    iOffset += iBytesRead;
                }
            }
            catch (TimeoutException)
            {
            }

            oProgDlg.progressBar1.Value = 100;
            oProgDlg.Update();
            Application.DoEvents();

            System.Threading.Thread.Sleep(200);

            oProgDlg.Done();

            debugTimer.Enabled = true;

            // The upload counts as accepted only if the answer byte is 0xff.
            if ((iOffset == 1) && (bCmdBuffer[0] == 0xff))
                fTransferAnswer = true;

            return fTransferAnswer;
        }



        /// <summary>
        /// Maps status bits 2 to 7 to short labels, each followed by a space; bits 0 and 1 are
        /// ignored. For example, 0x24 gives "FLY FIX " and 0 gives an empty string.
        /// </summary>
        public String StatusToText(byte bstatus)
        {
            String st;

            st = "";

            if ((bstatus & 0x04) != 0)
                st += "FLY ";
            if ((bstatus & 0x08) != 0)
                st += "PH ";
            if ((bstatus & 0x10) != 0)
                st += "CH ";
            if ((bstatus & 0x20) != 0)
                st += "FIX ";
            if ((bstatus & 0x40) != 0)
                st += "HOME ";
            if ((bstatus & 0x80) != 0)
                st += "LT ";

            return st;
        }



        /// <summary>
        /// Sends 'G'. The tick handler calls this every tenth tick until fMustRequestSettings is
        /// cleared, which happens only when a '#S' frame passes its checksum.
        /// </summary>
        public void RequestSettingsData()
        {
            byte[] bCmdBuffer = new byte[1];



            bCmdBuffer[0] = (byte)'G';
            oSerialPort.Write(bCmdBuffer, 0, 1);
            oSerialPort.BaseStream.Flush();



        }



        /// <summary>
        /// Does nothing when the port is closed. The frame is '$', the command, the parameter as a
        /// two's-complement byte (−1 becomes 0xFF), and the command again.
        /// </summary>
        public void SendSerialCommand(byte command, sbyte param)
        {
            if (!oSerialPort.IsOpen)
                return;

            byte[] bCmdBuffer = new byte[4];
            bCmdBuffer[0] = (byte)'$';
            bCmdBuffer[1] = command;
            bCmdBuffer[2] = (byte)param;
            bCmdBuffer[3] = command;

            lock (oSerialPort)
            {
                oSerialPort.Write(bCmdBuffer, 0, 4);
                oSerialPort.BaseStream.Flush();
            }
        }




        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set before closing so the read loops in debugTimer_Tick stop early.
            fClosing = true;

            try
            {
                if (oSerialPort.IsOpen)
                    oSerialPort.Close();
            }
            catch (Exception)
            {
            }
        }




        /// <summary>
        /// Reads and decodes up to five frames from the port or log file per tick. It also sends
        /// the periodic 'G' or 'D' request, and in file mode it paces the replay.
        /// </summary>
        private void debugTimer_Tick(object sender, EventArgs e)
        {
            byte bData;

            int iBytesRead;
            int iOffset;

            int iFrames = 0;

            try
            {
                // Wraps at 10000 so the counter stays small for the % 10 and % 3 checks below.
                iTicks++;

                if (iTicks >= 10000)
                    iTicks = 0;

                // Only in serial mode, every tenth tick: it asks for settings until they have
                // arrived, and for debug data after that.
                if ((iTicks % 10 == 0) && (oFileStream == null))
                {
                    if (fMustRequestSettings)
                    {
                        RequestSettingsData();
                    }
                    else
                    {
                        RequestDebugData();
                    }
                }

                if (oFileStream != null)
                {
                    // Log replay processes at most one batch per 50 ms of TickCount. Ticks in
                    // between only redraw the plotter, so a file plays back at a steady pace.
                    if (Environment.TickCount - iLastDbgTicks < 50)
                    {
                        plotter1.Update();
                        return;
                    }
                    else
                    {
                        iLastDbgTicks = Environment.TickCount;
                    }
                }


                // At most five frames per tick, so a full receive buffer cannot hold the UI thread
                // for long.
                while ((BytesToRead > 0) && !fClosing && (iFrames < 5))
                {
                    const int DashBoardLen = 40;
                    const int TelemetryLen = 35;

                    iFrames++;

                    bData = (byte)ReadByte();

                    // Skips bytes until a type letter appears or the previous byte was '#'.
                    // bLastByte is a field, so a '#' read at the end of one tick still pairs with
                    // the letter read on the next tick.
                    while ((BytesToRead > 0) && (bData != 'T') && (bData != 'D') && (bData != 'S') && (bLastByte != '#') && !fClosing)
                    {
                        bLastByte = bData;
                        bData = (byte)ReadByte();
                    }

                    // Settings frame: SettingsSize - 2 payload bytes after "#S", with the checksum
                    // at index SettingsSize - 3, matching what RequestSettingsTransfer sends.
                    if ((bData == 'S') && (bLastByte == '#'))
                    {
                        iOffset = 0;

                        // In file mode a truncated frame at the end of the log ends the tick. In
                        // serial mode Read waits, and a timeout lands in the catch below.
                        while (iOffset < g_oParameters.SettingsSize - 2)
                        {
                            if (EndOfStream())
                                return;
                            iBytesRead = Read(bBuffer, iOffset, g_oParameters.SettingsSize - 2 - iOffset);
                            iOffset += iBytesRead;
                        }


                        byte bChk = 0;

                        for (int i = 0; i < g_oParameters.SettingsSize - 3; i++)
                            bChk ^= bBuffer[i];

                        if(bChk == bBuffer[g_oParameters.SettingsSize-3])
                        {
                            // Only a frame that passes the checksum updates the parameters and
                            // ends the WaitForSettings loop. A bad frame leaves 'G' requests
                            // going.
                            g_oParameters.CopyFromBuffer(bBuffer, iOffset);

                            fMustRequestSettings = false;
                            RefreshSettingsTabs();
                        }

                    }

                    if ((bData == 'D') && (bLastByte == '#'))
                    {
                        iOffset = 0;


                        // Dashboard frame: 42 bytes after "#D". The XOR of bytes 0 to 40 must
                        // equal byte 41.
                        while (iOffset < DashBoardLen + 2)
                        {
                            if (EndOfStream())
                                return;
                            iBytesRead = Read(bBuffer, iOffset, DashBoardLen + 2 - iOffset);
                            iOffset += iBytesRead;
                        }


                        int iChk = 0;

                        for (int i = 0; i < DashBoardLen + 1; i++)
                            iChk ^= bBuffer[i];

                        if (fPlotterEnabled)
                        {
                            if ((byte)iChk == bBuffer[DashBoardLen + 1])
                            {
                                oValBuffer = new float[iNumPlotterOffsets];

                                for (int i = 0; i < iNumPlotterOffsets; i++)
                                {
                                    // Stored offsets are two above the bBuffer index. Tag 5 reads
                                    // the signed byte bBuffer[3], and tag -27 reads the Int16 at
                                    // bBuffer[25..26].
                                    if (iPlotterOffsets[i] > 0)
                                        oValBuffer[i] = (sbyte)bBuffer[iPlotterOffsets[i] - 2];
                                    else
                                        oValBuffer[i] = BitConverter.ToInt16(bBuffer, -iPlotterOffsets[i] - 2);
                                }

                                plotter1.Add(oValBuffer);

                                // Redrawing only when iFrames is a multiple of 3 lowers the
                                // redraw rate. At most one redraw happens per tick, on the third
                                // frame.
                                if (iFrames % 3 == 0)
                                    plotter1.Update();
                            }
                        }


                        if (fDashboardEnabled)
                        {
                            // The gauges update only on ticks where iTicks is a multiple of 3.
                            // Frames in between still feed the plotter but not the dashboard.
                            if (((byte)iChk == bBuffer[DashBoardLen + 1]) && ((iTicks % 3) == 0))
                            {
                                // Gas and pitch are negated before they reach their gauges; the
                                // other sticks are shown as sent.
                                dbGas.Value = -(sbyte)bBuffer[0];
                                dbYaw.Value = (sbyte)bBuffer[1];
                                dbRoll.Value = (sbyte)bBuffer[2];
                                dbNick.Value = -(sbyte)bBuffer[3];

                                dbExt1.Value = (sbyte)bBuffer[4];
                                dbExt2.Value = (sbyte)bBuffer[5];
                                dbExt3.Value = (sbyte)bBuffer[6];
                                dbExt4.Value = (sbyte)bBuffer[7];

                                // The raw Int16 is divided by 10 for fVoltage and the gauge, then
                                // by 10 again for the label. For example, raw 1234 gives fVoltage
                                // 123.4, gauge 123 and label "12.3".
                                fVoltage = BitConverter.ToInt16(bBuffer, 25) / 10.0f;
                                dbVoltage.Value = (int)fVoltage;

                                // Roll and pitch angles are raw values divided by 32, so raw 320
                                // is 10.0. The gauge uses integer division and the labels use the
                                // float. Yaw at offset 37 is used unscaled.
                                dbAngleRoll.Value = BitConverter.ToInt16(bBuffer, 33) / 32;
                                dbAngleNick.Value = BitConverter.ToInt16(bBuffer, 31) / 32;
                                dbAngleYaw.Value = BitConverter.ToInt16(bBuffer, 37);

                                fDBAngleRoll = BitConverter.ToInt16(bBuffer, 33) / 32.0f;
                                fDBAnglePitch = BitConverter.ToInt16(bBuffer, 31) / 32.0f;

                                this.glControl1.Invalidate();

                                dbAngleRollLabel.Text = String.Format("{0:F3}", fDBAngleRoll);
                                dbAngleNickLabel.Text = String.Format("{0:F3}", fDBAnglePitch);
                                dbVolt.Text = String.Format("{0:F1}", fVoltage / 10.0f);
                                dbAngleHeadingLabel.Text = BitConverter.ToInt16(bBuffer, 37).ToString();
                            }
                        }
                        else if (fNaviboardEnabled)
                        {
                            // When the dashboard is off but the navigation board is on, only
                            // heading and roll are kept. The heading feeds SetCopterPos when the
                            // next telemetry frame arrives.
                            flHeading = BitConverter.ToInt16(bBuffer, 37);
                            fDBAngleRoll = BitConverter.ToInt16(bBuffer, 33) / 32.0f;
                        }
                    }

                    // A telemetry frame carries 38 bytes after "#T", and the XOR of bytes 0 to 36
                    // must equal byte 37.
                    if ((bData == 'T') && (bLastByte == '#'))
                    {
                        //
                        //	TELEMETRY
                        //
                        iOffset = 0;

                        while (iOffset < TelemetryLen + 3)
                        {
                            if (EndOfStream())
                                return;
                            iBytesRead = Read(bBuffer, iOffset, TelemetryLen + 3 - iOffset);
                            iOffset += iBytesRead;
                        }

                        int iChk = 0;

                        for (int i = 0; i < TelemetryLen + 2; i++)
                            iChk ^= bBuffer[i];

                        if (fPlotterEnabled)
                        {
                            if ((byte)iChk == bBuffer[TelemetryLen + 2])
                            {
                                oValBuffer = new float[iNumPlotterOffsets];
                            }
                        }

                        if (fDashboardEnabled)
                        {
                            if ((byte)iChk == bBuffer[TelemetryLen + 2])
                            {
                                // Byte 34 selects which of the four extra gauges takes the Int16
                                // at offset 35. Values other than 1 to 4 are ignored.
                                sbyte temperature = (sbyte)bBuffer[33];
                                dbTemperatureLabel.Text = temperature.ToString() + " °C";


                                switch (bBuffer[34])
                                {
                                    case 1:
                                        dbExt5.Value = BitConverter.ToInt16(bBuffer, 35);
                                        break;
                                    case 2:
                                        dbExt6.Value = BitConverter.ToInt16(bBuffer, 35);
                                        break;
                                    case 3:
                                        dbExt7.Value = BitConverter.ToInt16(bBuffer, 35);
                                        break;
                                    case 4:
                                        dbExt8.Value = BitConverter.ToInt16(bBuffer, 35);
                                        break;
                                    default:
                                        break;
                                }

                            }
                        }

                        if (fNaviboardEnabled)
                        {
                            if ((byte)iChk == bBuffer[TelemetryLen + 2])
                            {
                                float flLat, flLon;
                                sbyte gpsNick, gpsRoll;
                                float flHeadingCourse;
                                float flGroundSpeed;
                                UInt32 timeOfDay;

                                // Longitude and latitude are Int32 values scaled by 10^7, so
                                // 485000000 is 48.5 degrees.
                                flLon = BitConverter.ToInt32(bBuffer, 0) / 10000000.0f;
                                flLat = BitConverter.ToInt32(bBuffer, 4) / 10000000.0f;

                                gpsNick = (sbyte)bBuffer[26];
                                gpsRoll = (sbyte)bBuffer[25];

                                flHeadingCourse = BitConverter.ToInt16(bBuffer, 12) / 100.0f;

                                nbCourse.Text = String.Format("{0:F1}", flHeadingCourse);


                                // A coordinate equal to 10000.0 skips the position update, leaving
                                // the previous text and map position.
                                if ((flLon != 10000.0f) && (flLat != 10000.0f))
                                {
                                    nbLon.Text = String.Format("{0:F5}", flLon);
                                    nbLat.Text = String.Format("{0:F5}", flLat);
                                    cockpit.SetCopterPos(flLat, flLon, flHeading, BitConverter.ToInt16(bBuffer, 28) / 10.0f, BitConverter.ToInt16(bBuffer, 30) / 10.0f, gpsNick, gpsRoll, flHeadingCourse);
                                }


                                // Height is the raw Int16 divided by 6.25, so raw 625 shows
                                // "100.0".
                                nbHeight.Text = String.Format("{0:F1}", BitConverter.ToInt16(bBuffer, 10) / 6.25f);

                                // The raw value / 100 is multiplied by 1.852, the kilometres per
                                // nautical mile, so raw 1000 gives 18.52 and shows "18.5".
                                flGroundSpeed = BitConverter.ToInt16(bBuffer, 8) / 100.0f * 1.852f;

                                nbSpeed.Text = String.Format("{0:F1}", flGroundSpeed);

                                timeOfDay = BitConverter.ToUInt32(bBuffer, 16);

                                // The time is packed as decimal digits hhmmsscc: 12345678 shows
                                // "12:34:56", and the last two digits are dropped.
                                nbTime.Text = String.Format("{0:00}", ((int)(timeOfDay / 1000000))) + ":" + String.Format("{0:00}", ((int)((timeOfDay/10000)% 100))) + ":" + String.Format("{0:00}", (int)((timeOfDay / 100)%100));

                                nbNumSat.Text = bBuffer[15].ToString();
                                nbDistWP.Text = String.Format("{0:F1}", (BitConverter.ToInt16(bBuffer, 28) / 10.0f));
                                nbHeadWP.Text = String.Format("{0:F1}", BitConverter.ToInt16(bBuffer, 30) / 10.0f);

                                nbState.Text = StatusToText(bBuffer[24]);

                            }
                        }
                    }

                    // Remembers the type letter so a later '#' check does not pair with a stale
                    // byte.
                    bLastByte = bData;
                }
            }
            catch (TimeoutException)
            {
            }

        }

        private void toolStripComPorts_Click(object sender, EventArgs e)
        {

        }

        private void label3_Click(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Closing the log file and setting oFileStream to null switches BytesToRead, ReadByte and
        /// Read back to the serial port. In serial mode fClosing is set only while Close runs and
        /// is reset afterwards.
        /// </summary>
        private void Disconnect()
        {
            debugTimer.Enabled = false;

            if (oFileStream != null)
            {
                oFileStream.Close();
                oFileStream.Dispose();
                oFileStream = null;
            }
            else
            {
                fClosing = true;

                try
                {
                    oSerialPort.Close();
                }
                catch (Exception)
                {
                }

                fClosing = false;
            }

            // Returns the toolbar and buttons to the disconnected state: the port list is enabled,
            // and transfer and parameter file actions are disabled.
            this.toolStripConnect.Checked = false;
            this.toolStripConnect.Image = global::PCCMON.Properties.Resources.Connect;
            this.toolStripComPorts.Enabled = true;
            this.toolStripReceive.Enabled = false;
            this.toolStripTransmit.Enabled = false;

            buttonLoadParams.Enabled = false;
            buttonSaveParams.Enabled = false;
            tbSave.Enabled = false;
            tbOpen.Enabled = false;

        }



        private void FileConnect()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // Configure open file dialog box
            openFileDialog.AddExtension = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.DefaultExt = ".pcl"; // Default file extension
            openFileDialog.Filter = "SOLMEVIA Logfile (*.pcl)|*.pcl"; // Filter files by extension

            try
            {
                // Show open file dialog box
                DialogResult result = openFileDialog.ShowDialog();

                // Process open file dialog box results
                if (result == DialogResult.OK)
                {
                    // Setting oFileStream routes every stream helper to the file. No version or
                    // settings handshake runs, and all transmit actions stay disabled.
                    this.oFileStream = openFileDialog.OpenFile();

                    this.toolStripConnect.Checked = true;
                    this.toolStripConnect.Image = global::PCCMON.Properties.Resources.Record;
                    this.toolStripComPorts.Enabled = false;
                    this.toolStripReceive.Enabled = false;
                    this.toolStripTransmit.Enabled = false;

                    buttonLoadParams.Enabled = false;
                    buttonSaveParams.Enabled = false;
                    tbSave.Enabled = false;
                    tbOpen.Enabled = false;

                    // Replay starts right away. Any exception from the dialog or from opening the
                    // file is swallowed, and the form stays disconnected.
                    debugTimer.Enabled = true;
                }
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Tries Open up to five times, about 200 ms apart, and only for IOException. On the fifth
        /// failure iTries becomes 5 and the exception is rethrown. Any other exception type
        /// propagates on the first try.
        /// </summary>
        private void OpenSerialPort()
        {
            int iTries = 0;

            while (true)
            {
                try
                {
                    oSerialPort.Open();
                    break;
                }
                catch (System.IO.IOException)
                {
                    System.Threading.Thread.Sleep(200);
                    Application.DoEvents();

                    iTries++;

                    if (iTries > 4)
                        throw;
                }
            }
        }


        private void SerialConnect()
        {
            ProgressDialog oProgressDlg = new ProgressDialog();
            int iAttempts = 0;
            bool fSuccess = false;

            // Needs a selected entry in the port list; SelectedItem is dereferenced right away.
            oSerialPort.PortName = this.toolStripComPorts.SelectedItem.ToString();

            try
            {
                //
                //	Show Progress Dialog and open port
                //
                oProgressDlg.labelProgress.Text = "Verbinde zum Copter...";
                oProgressDlg.progressBar1.Value = 10;
                oProgressDlg.SetupAndShow();
                oProgressDlg.Update();
                Application.DoEvents();

                System.Threading.Thread.Sleep(500);

                oProgressDlg.progressBar1.Value = 30;
                oProgressDlg.Update();
                Application.DoEvents();


                if (oSerialPort.IsOpen)
                    oSerialPort.Close();

                // A 5000 ms ReadTimeout bounds every blocking Read in the handshake and in the
                // tick handler.
                oSerialPort.ReadBufferSize = 16 * 1024;
                oSerialPort.ReadTimeout = 5000;
                oSerialPort.WriteTimeout = -1;
                oSerialPort.Handshake = Handshake.None;
                oSerialPort.StopBits = StopBits.One;
                oSerialPort.DataBits = 8;
                oSerialPort.DtrEnable = false;
                oSerialPort.RtsEnable = false;


                // Clears the parameters before the handshake so the grids show nothing. After the
                // loop, a null here shows that no handler pair matched.
                g_oParameters = null;
                SetupProperties();


                // Each attempt tries BAUD_HIGH and then BAUD_LOW, reopening the port for each.
                // With five attempts and about two seconds per failed try, a dead link takes about
                // 20 seconds. Cancel is checked only after the high-rate try.
                while (iAttempts < 5)
                {
                    oProgressDlg.Log("Frage Versionsinformationen ab...\r\n");

                    oSerialPort.BaudRate = BAUD_HIGH;
                    OpenSerialPort();

                    if (RequestVersionData())
                    {
                        fSuccess = true;
                        break;
                    }

                    if (oProgressDlg.fCancel)
                        break;

                    oSerialPort.BaseStream.Flush();
                    System.Threading.Thread.Sleep(50);

                    oSerialPort.Close();

                    oSerialPort.BaudRate = BAUD_LOW;
                    OpenSerialPort();

                    if (RequestVersionData())
                    {
                        fSuccess = true;
                        break;
                    }

                    oSerialPort.BaseStream.Flush();
                    System.Threading.Thread.Sleep(50);

                    oSerialPort.Close();

                    iAttempts++;

                    // Progress moves from 55 to 75 over the five attempts.
                    oProgressDlg.progressBar1.Value = 50 + (iAttempts * 5);
                    oProgressDlg.Update();
                    Application.DoEvents();
                }


                // Fails if no attempt got a valid version answer or the dialog was cancelled. No
                // message is shown when the user cancelled.
                if (!fSuccess)
                {
                    oSerialPort.Close();
                    oProgressDlg.Done();

                    if (!oProgressDlg.fCancel)
                        MessageBox.Show("Fehler: Verbindung zur Coptersteuerung konnte nicht hergestellt werden.\r\n");

                    return;
                }

                if (g_oParameters == null)
                {
                    // CreateHandlers left the telemetry handler null as well; the next
                    // SetupProperties needs one.
                    g_oTelemetryHandler = new TelemetryHandlerDefault();
                    oSerialPort.Close();
                    oProgressDlg.Done();

                    MessageBox.Show("Fehler: Diese Version des SOLMEVIA Manager ist nicht mit der am Copter installierten Firmware kompatibel. Die Verbindung wurde nicht hergestellt.\r\n");
                    return;
                }


                System.Threading.Thread.Sleep(200);

                // Asks for debug data once before the baud-rate change.
                this.RequestDebugData();

                //
                //	Make sure the write buffer is transmitted before switching baud rates
                //
                oSerialPort.BaseStream.Flush();
                System.Threading.Thread.Sleep(200);

                // If the version answer came at the low rate, the port is reopened at the high
                // rate, so data always flows at BAUD_HIGH once connected.
                if (oSerialPort.BaudRate != BAUD_HIGH)
                {
                    oSerialPort.Close();
                    oSerialPort.BaudRate = BAUD_HIGH;
                    System.Threading.Thread.Sleep(200);
                    OpenSerialPort();
                }

                // The port name is saved only after a compatible device answered, so the
                // constructor preselects a port that worked.
                Properties.Settings.Default.LastComPort = this.toolStripComPorts.SelectedItem.ToString();
                Properties.Settings.Default.Save();


                // Starting the timer with the flag set makes the tick handler send 'G' every tenth
                // tick. WaitForSettings then pumps messages until a settings frame is accepted.
                fMustRequestSettings = true;
                debugTimer.Enabled = true;

                //
                //	Request all of the current settings
                //
                oProgressDlg.Log("Hole aktuelle Einstellungen vom Copter...\r\n");
                oProgressDlg.progressBar1.Value = 90;
                oProgressDlg.Update();
                Application.DoEvents();

                if (!WaitForSettings())
                {
                    debugTimer.Enabled = false;
                    oSerialPort.Close();
                    oProgressDlg.Done();

                    if (!oProgressDlg.fCancel)
                        MessageBox.Show("Fehler: Aktuelle Einstellungen konnten nicht vom Copter geholt werden.\r\n");

                    return;
                }
            }
            catch (Exception e1)
            {
                // Also catches a rethrown IOException from OpenSerialPort and any failure during
                // the handshake. The message shows the exception text.
                MessageBox.Show("Serielle Schnittstelle konnte nicht geöffnet werden.\r\n" + e1.Message);
                oProgressDlg.Done();
                return;
            }

            oProgressDlg.progressBar1.Value = 100;
            oProgressDlg.Update();
            Application.DoEvents();
            System.Threading.Thread.Sleep(50);
            oProgressDlg.Done();


            this.toolStripConnect.Checked = true;
            this.toolStripConnect.Image = global::PCCMON.Properties.Resources.Record;
            this.toolStripComPorts.Enabled = false;
            this.toolStripReceive.Enabled = true;
            this.toolStripTransmit.Enabled = true;
            buttonLoadParams.Enabled = true;
            buttonSaveParams.Enabled = true;
            tbSave.Enabled = true;
            tbOpen.Enabled = true;

        }



        private void toolStripConnect_Click(object sender, EventArgs e)
        {
            if (!this.toolStripConnect.Checked)
            {
                // The log-file entry is the only one starting with "(", so it picks file replay;
                // every other entry is treated as a port name.
                if (this.toolStripComPorts.SelectedItem.ToString().StartsWith("("))
                    FileConnect();
                else
                    SerialConnect();
            }
            else
            {
                Disconnect();
            }
        }


        
        private void StartPlotter()
        {
            fPlotterEnabled = true;
            // The channel tree is locked while plotting, so iPlotterOffsets cannot change under
            // incoming frames.
            plotterItems.Enabled = false;
            toolStripScope.Checked = true;
        }



        private void StopPlotter()
        {
            fPlotterEnabled = false;
            plotterItems.Enabled = true;
            toolStripScope.Checked = false;
        }

        /// <summary>
        /// Keeps oPlotterItems and iPlotterOffsets in step with the checked nodes. Setting Checked
        /// to false here raises AfterCheck again, which takes the removal path and rebuilds the
        /// table.
        /// </summary>
        private void plotterItems_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode oNode = e.Node;

            // Nodes tagged 0 cannot be checked.
            if ((Convert.ToInt32(oNode.Tag) == 0) && oNode.Checked)
            {
                oNode.Checked = false;
                return;
            }


            if (!oNode.Checked)
            {
                // Removing a tag that is not in the table does nothing, which is what happens on
                // the re-entered call after a refused check.
                oPlotterItems.Remove(Convert.ToInt32(oNode.Tag));
                oNode.ForeColor = Color.PaleGoldenrod;

            }

            else if (oPlotterItems.Count < 8)
            {
                // Each node's Tag is its frame offset; its sign picks a byte or an Int16 channel
                // in debugTimer_Tick.
                oPlotterItems.Add(Convert.ToInt32(oNode.Tag), oNode);
            }
            else
            {
                oNode.Checked = false;
                return;
            }

            iNumPlotterOffsets = 0;

            TreeNode oTreeNode;

            // Channel order and colors follow the Hashtable's enumeration order, not the order the
            // nodes were checked. The count is held at 8 or fewer, so iPlotterOffsets and
            // DefaultColors are indexed 0 to 7.
            foreach (int iIndex in oPlotterItems.Keys)
            {
                oTreeNode = (TreeNode)oPlotterItems[iIndex];
                oTreeNode.ForeColor = plotter1.DefaultColors[iNumPlotterOffsets];

                iPlotterOffsets[iNumPlotterOffsets] = iIndex;
                iNumPlotterOffsets++;
            }

            // Clears the plot and resizes the sample buffer, so samples taken with a different
            // channel set are not mixed with new ones.
            plotter1.Clear();
            oValBuffer = new float[iNumPlotterOffsets];
        }




    }
}
