/*
 * Handles the main window's events for a tool that edits, stores and transfers device settings and
 * shows live data. Most editing handlers write a control's value into the shared g_oParameters
 * object and then call RefreshSettingsTabs, which pushes the object's values back into the grids,
 * combos and orientation picture. Parameter and mixer files are XML documents, and mixer files are
 * read back through the same element paths they are written with. The OpenGL view draws a
 * four-arm, four-rotor model tilted by the fDBAnglePitch and fDBAngleRoll fields. The OSD list and
 * the osd editor keep panel selection, visibility and position in step with the stored OSD
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace PCCMON
{
    public partial class Form1 : Form
    {
        public delegate void AddPoints(float[] val);

        /// <summary>
        /// Draws the orientation picture. A green square is filled around the centre with a small
        /// red square on one corner to show the rotation, and a fixed red line runs from the centre
        /// up to the top edge.
        /// </summary>
        private void pictureBoxFront_Paint(object sender, PaintEventArgs e)
        {
            Brush b = Brushes.Green;
            Graphics g = e.Graphics;

            int w = pictureBoxFront.Width / 2;
            int h = pictureBoxFront.Height / 2;
            // Half of the half-width, so the square's side 2*gsize is half the control's width;
            // for a width of 200, w is 100 and gsize is 50.
            int gsize = w * 8 / 16;

            g.TranslateTransform(w, h);
            // Each trackbar step is 45 degrees, offset by 45: a value of 0 turns the square by
            // 45°, 1 by 0°, and 2 by -45°.
            g.RotateTransform(45 - trackBarDegrees.Value * 45);
            g.FillRectangle(b, -gsize, -gsize, gsize * 2, gsize*2);
            g.FillRectangle(Brushes.Red, -gsize, -gsize, gsize/4, gsize/4);
            // The line below is drawn without rotation, so it stays vertical as a fixed reference.
            g.ResetTransform();

            g.DrawLine(Pens.Red, w, h, w, -h);
        }

        private void toolStripScope_Click(object sender, EventArgs e)
        {

        }

        private void ScopeTabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tab index 1 enables dashboard updates and index 2 enables navigation updates. Any
            // other tab clears both flags.
            fDashboardEnabled = ScopeTabs.SelectedIndex == 1;
            fNaviboardEnabled = ScopeTabs.SelectedIndex == 2;
            if (ScopeTabs.SelectedIndex == 3)
            {
                // The update list is rebuilt each time the update tab (index 3) is opened.
                RefreshUpdateList();
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The serial control tab stays only if Ctrl is held while the form loads.
            if ((ModifierKeys & Keys.Control) != Keys.Control)
            {
                // Nur im Expertenmodus
                ScopeTabs.TabPages.Remove(tabSerialControl);
            }

            // The built-in world map is loaded when no map is stored or when the stored map fails
            // to load, which LoadImage reports by returning false.
            if(String.IsNullOrEmpty(Properties.Settings.Default.LastNaviMap))
                cockpit.LoadImage("SOLMEVIA_Manager_World.jpg");
            else
                if (!cockpit.LoadImage(Properties.Settings.Default.LastNaviMap))
                    cockpit.LoadImage("SOLMEVIA_Manager_World.jpg");

            SetupOSDTab();
            // Sets the starting tick count from which later debug timing is measured.
            iLastDbgTicks = Environment.TickCount;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The GL handlers are attached after base.OnLoad, which raises the form's Load event
            // and so runs Form1_Load first.
            glControl1.Resize += glControl1_Resize;
            glControl1.Paint += glControl1_Paint;
            glControl1.Load += glControl1_Load;
        }

        private void tbOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // open a settings image (.solmevia / .osd) from a file
                g_oParameters.Load();
                // The grids and combos still show the old values until this refresh reads the
                // newly loaded parameters.
                RefreshSettingsTabs();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Öffnen der Datei:\r\n" + ex.Message);
            }            
        }

        private void tbSave_Click(object sender, EventArgs e)
        {
            try
            {
                // save the settings image to a file
                g_oParameters.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Speichern der Datei:\r\n" + ex.Message);
            }
        }

        private void toolStripReceive_Click(object sender, EventArgs e)
        {
            // simply set the flag that we want to receive, the real
            // action will be performed in the timer event
            fMustRequestSettings = true;
        }

        /// <summary>
        /// Pushes the state of g_oParameters into the settings controls. Setting the combo indexes
        /// from code raises their SelectedIndexChanged handlers, which write back the same index
        /// and refresh again. That nested refresh ends because the index no longer changes.
        /// </summary>
        private void RefreshSettingsTabs()
        {
            SettingsTabFlags flags = g_oTelemetryHandler.TabsToShow;

            if (g_oParameters == null) return;

            // PropertyGrid.Refresh re-reads the values of the object shown in the grid, so edits
            // made to g_oParameters appear.
            propertyGridParams.Refresh();
            propertyGridMotors.Refresh();
            propertyGridGyros.Refresh();
            propertyGridSafety.Refresh();
            propertyGridExtras.Refresh();
            propertyGridMixer.Refresh();
            propertyGridInfo.Refresh();

            trackBarDegrees.Value = g_oParameters.MixerOrientation;
            comboMixer.SelectedIndex = g_oParameters.CurMixer;
            comboSettings.SelectedIndex = g_oParameters.CurSetting;
            RefreshOrientation();

            // The OSD panel layout is refreshed only when the telemetry handler's TabsToShow flags
            // include Panels.
            if ((flags & SettingsTabFlags.Panels) != 0)
            {
                RefreshOSDPanels();
            }
        }

        private void RefreshOrientation()
        {
            // The trackbar holds steps, not degrees; a value of 3 is shown as "135°".
            int iDegrees = trackBarDegrees.Value * 45;
            labelDegrees.Text = iDegrees.ToString() + "°";
            pictureBoxFront.Invalidate();
        }

        private void trackBarDegrees_Scroll(object sender, EventArgs e)
        {
            if (g_oParameters == null) return;

            // The trackbar's Scroll event comes only from the user, so setting Value in
            // RefreshSettingsTabs does not run this handler again.
            g_oParameters.MixerOrientation = trackBarDegrees.Value;
            RefreshOrientation();
            RefreshSettingsTabs();
        }

        private void comboMixer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (g_oParameters == null) return;

            // The editor index and the current index are both set to the chosen mixer.
            g_oParameters.EditorMixer = comboMixer.SelectedIndex;
            g_oParameters.CurMixer = comboMixer.SelectedIndex;
            RefreshSettingsTabs();
        }

        private void comboSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (g_oParameters == null) return;

            // As with the mixer, both the editor index and the current index follow the combo.
            g_oParameters.EditorSetting = comboSettings.SelectedIndex;
            g_oParameters.CurSetting = comboSettings.SelectedIndex;
            RefreshSettingsTabs();
        }
        
        private void toolStripTransmit_Click(object sender, EventArgs e)
        {
            RequestSettingsTransfer();
        }

        private void plotterItems_DoubleClick(object sender, EventArgs e)
        {
        }

        private void tableLayoutPanel4_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Asks for a .pcp file, lets g_oParameters fill an XML document, and writes it indented in
        /// UTF-8. Cancelling the dialog writes nothing. Any failure, including a failed open or a
        /// failed SaveToXML, ends in a message box.
        /// </summary>
        private void buttonSaveParams_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.CheckPathExists = true;
            sfd.DefaultExt = ".pcp";
            sfd.Filter = "SOLMEVIA Parameters (*.pcp)|*.pcp";
            sfd.OverwritePrompt = true;

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

            try
            {
                DialogResult dr = sfd.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    g_oParameters.SaveToXML(doc);
                    // The stream from OpenFile is handed to the writer, and disposing the writer
                    // closes that stream too, also after a failed write.
                    using (System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(
                        sfd.OpenFile(),
                        System.Text.Encoding.UTF8
                    ))
                    {
                        xw.Formatting = System.Xml.Formatting.Indented;
                        doc.WriteTo(xw);
                        xw.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Speichern der Datei:\r\n" + ex.Message);
            }
        }

        private void buttonLoadParams_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.AddExtension = true;
            ofd.CheckPathExists = true;
            ofd.DefaultExt = ".pcp";
            ofd.Filter = "SOLMEVIA Parameters (*.pcp)|*.pcp";

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            try
            {
                DialogResult dr = ofd.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    // The XML is parsed before g_oParameters is touched, so a file that is not
                    // well-formed leaves the parameters unchanged.
                    doc.Load(ofd.FileName);

                    g_oParameters.LoadFromXML(doc);
                    RefreshSettingsTabs();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Öffnen der Datei:\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Appends &lt;strName&gt;strValue&lt;/strName&gt; as the last child of oElement, for
        /// example &lt;Gas&gt;25&lt;/Gas&gt; under a Motor_0 element.
        /// </summary>
        private void CreateXmlElement(System.Xml.XmlDocument oDoc, System.Xml.XmlElement oElement, string strName, string strValue)
        {
            System.Xml.XmlElement newElm = oDoc.CreateElement(strName);
            newElm.AppendChild(oDoc.CreateTextNode(strValue));
            oElement.AppendChild(newElm);
        }

        /// <summary>
        /// Reads the integer at an XPath. A missing node gives 0, and text that is not an integer
        /// makes Convert.ToInt32 throw, which the callers' catch blocks turn into a message box.
        /// </summary>
        private int GetNodeValue(System.Xml.XmlDocument oDoc, string strName)
        {
            System.Xml.XmlNode node = oDoc.SelectSingleNode(strName);
            if (node == null) return 0;

            return Convert.ToInt32(node.InnerText);
        }

        private string GetNodeText(System.Xml.XmlDocument oDoc, string strName)
        {
            System.Xml.XmlNode node = oDoc.SelectSingleNode(strName);
            // A missing node gives an empty string rather than null.
            if (node == null) return "";

            return node.InnerText;
        }

        /// <summary>
        /// Reads a .pcm mixer file written by buttonSaveMixer. The values are assigned one by one,
        /// so an exception partway through leaves the earlier fields already changed. Elements
        /// missing from the file set their fields to 0 or an empty name.
        /// </summary>
        private void buttonLoadMixer_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.AddExtension = true;
            ofd.CheckPathExists = true;
            ofd.DefaultExt = ".pcm";
            ofd.Filter = "SOLMEVIA Mixer (*.pcm)|*.pcm";

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            try
            {
                DialogResult dr = ofd.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    doc.Load(ofd.FileName);

                    g_oParameters.Mixername = GetNodeText(doc, "/Mischer/Name");
                    g_oParameters.MixerOrientation = GetNodeValue(doc, "/Mischer/Orientation");
                    // There are always eight motor entries, Motor_0 to Motor_7, the same count the
                    // save handler writes.
                    for (int i = 0; i < 8; ++i)
                    {
                        g_oParameters.Mixers[i].Gas =  GetNodeValue(doc, "/Mischer/Motor_" + i.ToString() + "/Gas");
                        // The file element is named Pitch while the field is Nick, and the save
                        // handler uses the same mapping.
                        g_oParameters.Mixers[i].Nick = GetNodeValue(doc, "/Mischer/Motor_" + i.ToString() + "/Pitch");
                        g_oParameters.Mixers[i].Roll = GetNodeValue(doc, "/Mischer/Motor_" + i.ToString() + "/Roll");
                        g_oParameters.Mixers[i].Yaw =  GetNodeValue(doc, "/Mischer/Motor_" + i.ToString() + "/Yaw");
                    }
                    RefreshSettingsTabs();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Öffnen der Datei:\r\n" + ex.Message);
            }

        }

        /// <summary>
        /// Builds the mixer XML by hand: a Mischer root holding Version 1, Name, Orientation and
        /// eight Motor_i elements with Gas, Pitch, Roll and Yaw. These are the paths
        /// buttonLoadMixer reads; the Version value is written but not read back there.
        /// </summary>
        private void buttonSaveMixer_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.CheckPathExists = true;
            sfd.DefaultExt = ".pcm";
            sfd.Filter = "SOLMEVIA Mixer (*.pcm)|*.pcm";
            sfd.OverwritePrompt = true;

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            try
            {
                DialogResult dr = sfd.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    System.Xml.XmlElement mixer = doc.CreateElement("Mischer");

                    CreateXmlElement(doc, mixer, "Version", "1");
                    CreateXmlElement(doc, mixer, "Name", g_oParameters.Mixername);
                    CreateXmlElement(doc, mixer, "Orientation", g_oParameters.MixerOrientation.ToString());
                    for (int i = 0; i < 8; ++i)
                    {
                        System.Xml.XmlElement motor = doc.CreateElement("Motor_" + i.ToString());
                        CreateXmlElement(doc, motor, "Gas",   g_oParameters.Mixers[i].Gas.ToString());
                        CreateXmlElement(doc, motor, "Pitch", g_oParameters.Mixers[i].Nick.ToString());
                        CreateXmlElement(doc, motor, "Roll",  g_oParameters.Mixers[i].Roll.ToString());
                        CreateXmlElement(doc, motor, "Yaw",   g_oParameters.Mixers[i].Yaw.ToString());
                        mixer.AppendChild(motor);
                    }

                    // The root has to be attached to the document before WriteTo, or nothing would
                    // be written.
                    doc.AppendChild(mixer);

                    using (System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(
                        sfd.OpenFile(),
                        System.Text.Encoding.UTF8
                    ))
                    {
                        xw.Formatting = System.Xml.Formatting.Indented;
                        doc.WriteTo(xw);
                        xw.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Speichern der Datei:\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the update list. Updater fills in its entries first, and a local-file entry is
        /// added last with key "a" and image index 0.
        /// </summary>
        private void RefreshUpdateList()
        {
            listViewUpdates.Items.Clear();

            Updater.GetFirmwareList(listViewUpdates);

            ListViewItem li = listViewUpdates.Items.Add("a", "(Lokal)", 0);
            li.SubItems.Add("-");
            li.SubItems.Add("Auswählen, um eine Datei von der Festplatte dieses Computers zu verwenden...");
            // This selects the first row, which is the first firmware entry when Updater added any
            // and the local entry otherwise. The selection enables the update button through
            // listViewUpdates_SelectedIndexChanged.
            listViewUpdates.Items[0].Selected = true;
        }

        /// <summary>
        /// Whatever row is selected, the update file is taken from the file dialog and sent over
        /// the port chosen in toolStripComPorts. Errors from the disconnect, from a missing port
        /// selection or from the update itself end in a message box.
        /// </summary>
        private void buttonUpdateNow_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.AddExtension = true;
            ofd.CheckPathExists= true;
            ofd.DefaultExt = ".pcu";
            ofd.Filter = "SOLMEVIA Update (*pcu)|*.pcu";

            try
            {
                DialogResult res = ofd.ShowDialog();
                if (res == DialogResult.OK)
                {
                    // We need to disconnect before, to free the COM Port
                    Disconnect();

                    // Perform the update, a progress bar needs to be shown
                    // in a seperate windows
                    Updater.UpdateFrom(ofd.FileName, toolStripComPorts.SelectedItem.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Update: " + ex.Message);
            }
        }

        private void listViewUpdates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Button "Aktualisieren" nur freigeben, wenn was also Update selektiert ist 
            buttonUpdateNow.Enabled = listViewUpdates.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Maps the zoom percentage to the plotter's symmetric range: 100% gives ±200, 400% gives
        /// ±50, and 10% gives ±2000. Larger zoom means a narrower range.
        /// </summary>
        private void SetZoom()
        {
            float max = (200f / iZoom) * 100.0f;

            plotter1.Min = -(int)max;
            plotter1.Max = (int)max;
            toolStripPercent.Text = iZoom.ToString() + "%";
        }

        /// <summary>
        /// A left click zooms in by 10 points, any other button zooms out by 10, and the result is
        /// clamped to the 10 to 400 range used by the toolbar buttons.
        /// </summary>
        private void toolStripPercent_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                iZoom += 10;
                if (iZoom > 400)
                    iZoom = 400;
                SetZoom();
            }
            else
            {
                iZoom -= 10;
                if (iZoom < 10)
                    iZoom = 10;
                SetZoom();
            }
        }

        /// <summary>
        /// Shared ValueChanged handler for every serial-control trackbar, chosen by comparing
        /// sender. Each branch shows the value in its label and sends it with its command.
        /// </summary>
        private void trackBarSer_ValueChanged(object sender, EventArgs e)
        {
            if (sender == tbSerGas)
            {
                lSerGas.Text = tbSerGas.Value.ToString();
                // The cast to sbyte keeps only the low byte, so trackbar values outside -128..127
                // would arrive wrapped.
                SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_GAS, (sbyte)tbSerGas.Value);
            }
            else if (sender == tbSerRoll)
            {
                lSerRoll.Text = tbSerRoll.Value.ToString();
                SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_ROLL, (sbyte)tbSerRoll.Value);
            }
            else if (sender == tbSerPitch)
            {
                // The pitch trackbar writes to the label named lSerNick and sends EDIT_PITCH,
                // while the pitch D trackbar further down sends EDIT_NICKD.
                lSerNick.Text = tbSerPitch.Value.ToString();
                SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_PITCH, (sbyte)tbSerPitch.Value);
            }
            else if (sender == tbSerYaw)
            {
                lSerYaw.Text = tbSerYaw.Value.ToString();
                SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_YAW, (sbyte)tbSerYaw.Value);
            }
            else if (sender == tbSerExt1)
            {
                lSerExt1.Text = tbSerExt1.Value.ToString();
                SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_EXT1, (sbyte)tbSerExt1.Value);
            }
            else if (sender == tbSerExt2)
            {
                lSerExt2.Text = tbSerExt2.Value.ToString();
                SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_EXT2, (sbyte)tbSerExt2.Value);
            }
            else if (sender == tbSerExt3)
            {
                lSerExt3.Text = tbSerExt3.Value.ToString();
                SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_EXT3, (sbyte)tbSerExt3.Value);
            }
            else if (sender == tbSerExt4)
            {
                lSerExt4.Text = tbSerExt4.Value.ToString();
                SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_EXT4, (sbyte)tbSerExt4.Value);
            }
            else if (sender == tbSerRollD)
            {
                lSerRollD.Text = tbSerRollD.Value.ToString();
                SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_ROLLD, (sbyte)tbSerRollD.Value);
            }
            else if (sender == tbSerPitchD)
            {
                lSerNickD.Text = tbSerPitchD.Value.ToString();
                SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_NICKD, (sbyte)tbSerPitchD.Value);
            }
            else if (sender == tbSerHeadD)
            {
                lSerHeading.Text = tbSerHeadD.Value.ToString();
                SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_YAWD, (sbyte)tbSerHeadD.Value);
            }
        }

        private void bSerMotorStart_Click(object sender, EventArgs e)
        {
            // Start and stop both use EDIT_MOTORSTART, with 1 for start and 0 for stop.
            SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_MOTORSTART, 1);
        }

        private void bSerMotorStop_Click(object sender, EventArgs e)
        {
            SendSerialCommand(PCCckInterface.PC_SERIAL_COMMAND.EDIT_MOTORSTART, 0);
        }

        private void glControl1_Paint(object sender, PaintEventArgs e)
        {
            // The control's context is made current first so that the GL calls in Render draw into
            // this control.
            glControl1.MakeCurrent();
            Render();
        }

        void glControl1_Load(object sender, EventArgs e)
        {
            // Runs the resize handler once so the viewport and projection are set before the first
            // paint.
            glControl1_Resize(glControl1, EventArgs.Empty);
            GL.ClearColor(0f, 0f, 0f, 0f);
            // With depth testing on, nearer faces hide farther ones no matter in which order
            // Render emits them.
            GL.Enable(EnableCap.DepthTest);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Color4(1f, 1f, 1f, 1f);
            GL.ShadeModel(ShadingModel.Smooth);
        }

        void glControl1_Resize(object sender, EventArgs e)
        {
            OpenTK.GLControl c = sender as OpenTK.GLControl;

            // A height of 0 is raised to 1, which keeps the aspect ratio below from dividing by
            // zero when the control is collapsed.
            if (c.ClientSize.Height == 0)
                c.ClientSize = new Size(c.ClientSize.Width, 1);

            GL.Viewport(0, 0, c.ClientSize.Width, c.ClientSize.Height);
            float aspect_ratio = (float)glControl1.Width / glControl1.Height;
            // A 45° vertical field of view (π/4) with near plane 1 and far plane 64; the model is
            // scaled in Render to fit in front of the camera.
            OpenTK.Matrix4 perspective = OpenTK.Matrix4.CreatePerspectiveFieldOfView((float)Math.PI / 4, aspect_ratio, 1, 64);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref perspective);
        }

        /// <summary>
        /// Emits the 24 vertices of an axis-aligned box between two corners as six quads: bottom
        /// y0, top y1, then the z0, z1, x0 and x1 faces. It must be called between GL.Begin(Quads)
        /// and GL.End.
        /// </summary>
        protected void Cube(float x0, float y0, float z0, float x1, float y1, float z1)
        {
            GL.Vertex3(x0, y0, z0);
            GL.Vertex3(x1, y0, z0);
            GL.Vertex3(x1, y0, z1);
            GL.Vertex3(x0, y0, z1);

            GL.Vertex3(x0, y1, z0);
            GL.Vertex3(x1, y1, z0);
            GL.Vertex3(x1, y1, z1);
            GL.Vertex3(x0, y1, z1);

            GL.Vertex3(x0, y0, z0);
            GL.Vertex3(x1, y0, z0);
            GL.Vertex3(x1, y1, z0);
            GL.Vertex3(x0, y1, z0);

            GL.Vertex3(x0, y0, z1);
            GL.Vertex3(x1, y0, z1);
            GL.Vertex3(x1, y1, z1);
            GL.Vertex3(x0, y1, z1);

            GL.Vertex3(x0, y0, z0);
            GL.Vertex3(x0, y1, z0);
            GL.Vertex3(x0, y1, z1);
            GL.Vertex3(x0, y0, z1);

            GL.Vertex3(x1, y0, z0);
            GL.Vertex3(x1, y1, z0);
            GL.Vertex3(x1, y1, z1);
            GL.Vertex3(x1, y0, z1);
        }

        /// <summary>
        /// Emits the side wall only, with no end caps, of an upright cylinder with its base centre
        /// at (x0, y0, z0) and height h. It uses iNumSegments quads and, like Cube, must run inside
        /// a Quads block.
        /// </summary>
        protected void Cylinder(float x0, float y0, float z0, float h, float r, int iNumSegments)
        {
            // With 50 segments each step is 2π/50, about 0.126 rad or 7.2°. Segment i runs from
            // angle i to angle i+1, so the last one closes the ring at 2π.
            float angle_incr = (float)(2.0 * Math.PI) / iNumSegments;

            for (int i = 0; i < iNumSegments; i++)
            {
                float pt1_x = x0 + (float)Math.Sin(angle_incr * i) * r;
                float pt2_x = x0 + (float)Math.Sin(angle_incr * (i+1)) * r;
                float pt1_z = z0 + (float)Math.Cos(angle_incr * i) * r;
                float pt2_z = z0 + (float)Math.Cos(angle_incr * (i + 1)) * r;

                GL.Vertex3(pt1_x, y0, pt1_z);
                GL.Vertex3(pt1_x, y0 + h, pt1_z);
                GL.Vertex3(pt2_x, y0 + h, pt2_z);
                GL.Vertex3(pt2_x, y0, pt2_z);
            }
        }

        /// <summary>
        /// Draws one frame. The camera is set at z = -3 looking at the origin, the model is tilted
        /// by the pitch and roll angles in degrees, and all parts are drawn in a single Quads block
        /// before the buffers are swapped.
        /// </summary>
        private void Render()
        {
            Matrix4 lookat = Matrix4.LookAt(-3 * Vector3.UnitZ, Vector3.Zero, 20 * Vector3.UnitY);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref lookat);

            // Pitch turns about the X axis and roll about the Z axis. The calls multiply in order,
            // so the roll is applied to the model before the pitch.
            GL.Rotate(fDBAnglePitch, new Vector3d(1, 0, 0));
            GL.Rotate(fDBAngleRoll, new Vector3d(0, 0, 1));

            // Because the quad is flipped around
            GL.Rotate(180, new Vector3d(0, 1, 0));
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

            // The model is built about 20 units wide in each direction, and the 0.05 scale brings
            // that to about ±1 unit in front of the camera.
            GL.Scale(0.05, 0.05, 0.05);

            GL.Begin(BeginMode.Quads);

            // top arm
            GL.Color3(0.8f, 0.8f, 0.8f); Cube(0.5f, -0.5f, -0.5f, 20.0f, 0.5f, 0.5f);
            // side arm (left)
            GL.Color3(0.8f, 0.8f, 0.8f); Cube(-0.5f, -0.5f, -0.5f, -20.0f, 0.5f, 0.5f);
            // side arm (right)
            GL.Color3(0.8f, 0.8f, 0.8f); Cube(0.5f, -0.5f, 0.5f, -0.5f, 0.5f, 20.0f);

            // The fourth arm, along -Z, is drawn red instead of grey so the model's heading can be
            // seen.
            GL.Color3(0.9f, 0.0f, 0.0f); Cube(0.5f, -0.5f, -0.5f, -0.5f, 0.5f, -20.0f);
            
            // board
            GL.Color3(0.2f, 0.2f, 0.2f); Cube(-5.0f, 0.5f, -5.0f, 5.0f, 0.6f, 5.0f);
            // Two thin plates, above and below the arms, form the board.
            GL.Color3(0.2f, 0.2f, 0.2f); Cube(-5.0f, -0.5f, -5.0f, 5.0f, -0.6f, 5.0f);

            // Rotors
            GL.Color3(0.0f, 0.5f, 0.9f); Cylinder(0.0f,  0.5f, -18.0f, 1.5f, 1.4f, 50);
            // The four rotors sit at a radius of 18 on the arm axes, just above the arms at y =
            // 0.5.
            GL.Color3(0.0f, 0.5f, 0.9f); Cylinder(0.0f,  0.5f, 18.0f, 1.5f, 1.4f, 50);
            GL.Color3(0.0f, 0.5f, 0.9f); Cylinder(18.0f, 0.5f, 0.0f, 1.5f, 1.4f, 50);
            GL.Color3(0.0f, 0.5f, 0.9f); Cylinder(-18.0f, 0.5f, 0.0f, 1.5f, 1.4f, 50);

            GL.End();
            // Shows the finished frame by swapping the control's front and back buffers.
            glControl1.SwapBuffers();
        }

        private void toolStrip_OpenMap_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.AddExtension = true;
            ofd.CheckPathExists = true;
            ofd.DefaultExt = ".jpg";
            ofd.Filter = "JPG Map File (*.jpg)|*.jpg";

            try
            {
                DialogResult res = ofd.ShowDialog();
                if (res == DialogResult.OK)
                {
                    // The path is kept only for a map that loaded, so the map reloads on the
                    // next start.
                    if (cockpit.LoadImage(ofd.FileName))
                    {
                        Properties.Settings.Default.LastNaviMap = ofd.FileName;
                        Properties.Settings.Default.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler: " + ex.Message);
            }
        }

        private void toolStripButton_ScopeStartStop_Click(object sender, EventArgs e)
        {
            // The Checked state of toolStripScope decides whether a click stops or starts the
            // plotter.
            if (toolStripScope.Checked)
                StopPlotter();
            else
                StartPlotter();
        }

        private void toolStrip_ZoomInScope_Click(object sender, EventArgs e)
        {
            // Uses the same 10-point step and 400% upper limit as a left click on the percentage
            // label.
            iZoom += 10;
            if (iZoom > 400)
                iZoom = 400;
            SetZoom();
        }

        private void toolStrip_ZoomOutScope_Click(object sender, EventArgs e)
        {
            iZoom -= 10;
            if (iZoom < 10)
                iZoom = 10;
            SetZoom();
        }

        private void tbSerGas_Scroll(object sender, EventArgs e)
        {
        }

        private void buttonViewGrid_CheckedChanged(object sender, EventArgs e)
        {
            osd.ShowGrid = buttonViewGrid.Checked;
            // Invalidate makes the osd editor repaint with the new setting.
            osd.Invalidate();
        }

        private void buttonAnimate_CheckedChanged(object sender, EventArgs e)
        {
            osd.Animate(buttonAnimate.Checked);
            osd.Invalidate();
        }

        private void buttonLoadImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.AddExtension = true;
            ofd.CheckPathExists = true;
            ofd.DefaultExt = ".jpg";
            ofd.Filter = "JPG Map File (*.jpg)|*.jpg";

            try
            {
                DialogResult res = ofd.ShowDialog();
                if (res == DialogResult.OK)
                {
                    // des Image sollte eigentlich ein Parameter des OSD Parameters sein
                    // aber im Moment speichern wir es hier in den Einstellungen.
                    // Effektiv bringt es sonst auch keine Vorteile. Also halt so...
                    osd.LoadImage(ofd.FileName);
                    // The application settings are saved after the image loads; this handler
                    // itself assigns no setting.
                    Properties.Settings.Default.Save();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler: " + ex.Message);
            }

        }

        private void panelList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so e.NewValue gives the state being
            // set. The panel is found by the item's display text.
            osd.ShowHidePanel(panelList.Items[e.Index].ToString(), e.NewValue == CheckState.Checked);
            osd.Invalidate();
        }

        private void panelList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected.
            if (panelList.SelectedIndex != -1)
            {
                osd.SelectPanel(panelList.Items[panelList.SelectedIndex].ToString());
                osd.Invalidate();
            }
        }

        /// <summary>
        /// Returns the index of the first list item whose text equals the panel name, or -1 when
        /// the name is null or not in the list.
        /// </summary>
        private int GetPanelDisplayIndex(string strPanel)
        {
            int idx = -1;
            if (strPanel != null)
            {
                for (int i = 0; i < panelList.Items.Count; ++i)
                {
                    if (panelList.Items[i].ToString() == strPanel)
                    {
                        idx = i;
                        break;
                    }
                }
            }
            return idx;
        }

        private void osd_SelectedItemChanged(object sender, EventArgs e)
        {
            // Im UI selektieren wir nur ein Panel wenn genau ein Element
            // selektiert ist. Ansonsten kann man die aktuelle Liste gar nicht
            // bedienen.
            string strPanel = osd.SelectedPanel;
            int iIndex = -1;

            if (strPanel != null)
            {
                iIndex = GetPanelDisplayIndex(strPanel);
                if (iIndex == -1)
                {
                    // Panel ist nicht in der UI Liste.
                    iIndex = 0;
                    // Every row is deselected before ClearSelected, covering both single- and
                    // multi-select lists.
                    while (iIndex < panelList.Items.Count)
                    {
                        panelList.SetSelected(iIndex, false);
                        iIndex++;
                    }
                    panelList.ClearSelected();
                    return;
                }

                // Setting SelectedIndex raises panelList_SelectedIndexChanged, which selects the
                // same panel in osd again.
                panelList.SelectedIndex = iIndex;
            }
            else
            {
                // Es ist nichts selektiert.
                iIndex = 0;
                while (iIndex < panelList.Items.Count)
                {
                    panelList.SetSelected(iIndex, false);
                    iIndex++;
                }
                panelList.ClearSelected();
            }
        }

        private void osd_PanelMoved(object sender, EventArgs e)
        {
            // The moved panel arrives as sender. Its index, column, line and visibility are stored
            // in g_oParameters, which must be an OSDParameters for the cast to work.
            posedt.Panel p = (posedt.Panel)sender;
            if (p == null) return;

            ((OSDParameters)g_oParameters).SetPanel(p.Index, p.Col, p.Line, p.Visible);
        }

        /// <summary>
        /// Lays out every listed panel from the stored OSD parameters: it moves the panel, sets its
        /// visibility, and mirrors that visibility in the list's check box.
        /// </summary>
        private void RefreshOSDPanels()
        {
            posedt.Panel oPanel = null;
            int idx = 0;
            while (idx < panelList.Items.Count)
            {
                string strName = panelList.Items[idx].ToString();
                // The panel is looked up by the list item's text, and its Index selects the stored
                // entry.
                oPanel = osd.GetPanel(strName);
                
                // Moved first, so that the PanelMoved of ShowHidePanel stores the panel's own place.
                osd.MovePanel(strName, ((OSDParameters)g_oParameters).GetPanelX(oPanel.Index), ((OSDParameters)g_oParameters).GetPanelY(oPanel.Index));
                osd.ShowHidePanel(strName, ((OSDParameters)g_oParameters).GetPanelShow(oPanel.Index));
                // If this changes the check state, ItemCheck runs panelList_ItemCheck, which
                // applies the same visibility to osd again.
                panelList.SetItemChecked(idx, ((OSDParameters)g_oParameters).GetPanelShow(oPanel.Index));
                idx++;
            }
            osd.Invalidate();
        }

        private void toolStrip_Simulate_Click(object sender, EventArgs e)
        {
            cockpit.Simulate();
        }

        private void toolStrip_ClearMap_Click(object sender, EventArgs e)
        {
            cockpit.ClearMap();
        }

        private void toolStrip_Select_Click(object sender, EventArgs e)
        {
            // Exactly one of the three edit-mode buttons is left checked, and it matches the mode
            // given to the cockpit.
            cockpit.Mode = pccck.SOLMEVIACockpit.EditMode.Select;
            toolStrip_Select.Checked = true;
            toolStrip_Waypoint.Checked = false;
            toolstrip_POI.Checked = false;
        }

        private void toolStrip_Waypoint_Click(object sender, EventArgs e)
        {
            cockpit.Mode = pccck.SOLMEVIACockpit.EditMode.Waypoint;
            toolStrip_Select.Checked = false;
            toolStrip_Waypoint.Checked = true;
            toolstrip_POI.Checked = false;
        }

        private void toolstrip_POI_Click(object sender, EventArgs e)
        {
            cockpit.Mode = pccck.SOLMEVIACockpit.EditMode.POI;
            toolStrip_Select.Checked = false;
            toolStrip_Waypoint.Checked = false;
            toolstrip_POI.Checked = true;
        }

        private void buttonScreen1_Click(object sender, EventArgs e)
        {
            ((OSDParameters)g_oParameters).CurSetting = 0;
            // After the screen number changes, the panel layout is re-read from the parameters.
            RefreshOSDPanels();
        }

        private void buttonScreen2_Click(object sender, EventArgs e)
        {
            ((OSDParameters)g_oParameters).CurSetting = 1;
            RefreshOSDPanels();
        }

        private void buttonScreen3_Click(object sender, EventArgs e)
        {
            ((OSDParameters)g_oParameters).CurSetting = 2;
            RefreshOSDPanels();
        }
    }
}
