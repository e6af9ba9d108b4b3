/*
 * Declares the main window's controls and state fields, releases them in Dispose, and builds the
 * whole window in InitializeComponent. InitializeComponent creates each control, sets its
 * properties, hooks its events to handler methods of this class, and nests everything in tab
 * controls, table layouts and split containers. The left 40% of the window holds the parameter
 * tabs, and the right 60% holds the plotter, dashboard, navigation, update and serial-control
 * tabs. SuspendLayout and ResumeLayout wrap the setup so that layout is computed once, after every
 * control is in place. The timer, tooltip and image list belong to the components container, so
 * Dispose releases them through it.
 */
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using pccck;
using Slepov.WinForms;

namespace PCCMON
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Holds the designer-created non-control components. Disposing it releases everything
		/// added to it, which is why Dispose checks it for null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		/// <summary>
		/// Ticks every 10 ms into debugTimer_Tick. InitializeComponent never enables it, so it
		/// stays idle until something starts it.
		/// </summary>
		private System.Windows.Forms.Timer debugTimer;
		/// <summary>
		/// Holds five tabs that share imageListTabs. Switching between them raises
		/// ScopeTabs_SelectedIndexChanged.
		/// </summary>
		private System.Windows.Forms.TabControl ScopeTabs;
		private System.Windows.Forms.TabPage tabPlotter;
		private System.Windows.Forms.TabPage tabDashboard;
		private System.Windows.Forms.ToolStripButton toolStripConnect;
		/// <summary>
		/// Uses DropDownList style, so the user can pick only an existing entry and cannot type a
		/// port name. Its Click event is handled too.
		/// </summary>
		private System.Windows.Forms.ToolStripComboBox toolStripComPorts;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		/// <summary>
		/// The form adds this panel first and toolStrip1 last. Docking runs from the last-added
		/// control back to the first, so the tool strip takes the top edge, the status strip takes
		/// the bottom, and this table fills what is left, split 40/60.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TabControl ControlTabs;
		private System.Windows.Forms.TabPage tabParam;
		private System.Windows.Forms.TabPage tabSafety;
		private System.Windows.Forms.TabPage tabGyros;
		private System.Windows.Forms.TabPage tabMotors;
		private System.Windows.Forms.PropertyGrid propertyGridMotors;
		private System.Windows.Forms.TabPage tabMixer;
		private System.Windows.Forms.PropertyGrid propertyGridSafety;
		private System.Windows.Forms.PropertyGrid propertyGridGyros;
		/// <summary>
		/// Starts disabled, as do toolStripReceive, tbOpen and tbSave. Only the port list and the
		/// connect button work at startup.
		/// </summary>
		private System.Windows.Forms.ToolStripButton toolStripTransmit;
		private System.Windows.Forms.ToolStripButton toolStripReceive;
		private System.Windows.Forms.TabPage tabUpdate;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private BrariVo.SOLMEVIAGauge solmeviaGauge13;
		private BrariVo.SOLMEVIAGauge solmeviaGauge14;
		private BrariVo.SOLMEVIAGauge solmeviaGauge15;
		/// <summary>
		/// The eight rows have fixed heights of 70, 26, 26, 70, 170, 26, 22 and 22 pixels, 432
		/// pixels in all. Extra height in the tab does not stretch any gauge.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
		private BrariVo.SOLMEVIAGauge solmeviaGauge16;
		private BrariVo.SOLMEVIAGauge solmeviaGauge17;
		private BrariVo.SOLMEVIAGauge solmeviaGauge18;
		private BrariVo.SOLMEVIAGauge dbYaw;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Set to vertical at 30 by 64 pixels with 15 ticks, the same as dbNick. It docks left, so
		/// it does not stretch across the column.
		/// </summary>
		private BrariVo.SOLMEVIAGauge dbGas;
		private BrariVo.SOLMEVIAGauge dbRoll;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private BrariVo.SOLMEVIAGauge dbNick;
		private BrariVo.SOLMEVIAGauge dbExt1;
		private BrariVo.SOLMEVIAGauge dbExt2;
		private BrariVo.SOLMEVIAGauge dbExt4;
		private BrariVo.SOLMEVIAGauge dbExt3;
		/// <summary>
		/// Has a range of 0 to 170 with no zero mark. A value outside that range falls beyond the
		/// drawn scale.
		/// </summary>
		private BrariVo.SOLMEVIAGauge dbVoltage;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label12;
		/// <summary>
		/// Shows one row per firmware in a details view with three columns of 100, 60 and 400
		/// pixels. Multiselect is off, so at most one row is selected at a time.
		/// </summary>
		private System.Windows.Forms.ListView listViewUpdates;
		/// <summary>
		/// Starts disabled, so no update can start before a row is chosen.
		/// </summary>
		private System.Windows.Forms.Button buttonUpdateNow;
		private System.Windows.Forms.ColumnHeader chVersion;
		private System.Windows.Forms.ColumnHeader chType;
		private System.Windows.Forms.ColumnHeader chDesc;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TabPage tabExtras;
		private System.Windows.Forms.Label labelDegrees;
		/// <summary>
		/// Has a maximum of 7 and the default minimum of 0, which gives eight positions.
		/// labelDegrees starts at "0°" to match position 0.
		/// </summary>
		private System.Windows.Forms.TrackBar trackBarDegrees;
		/// <summary>
		/// Has a white background and spans all five rows of the right-hand column of
		/// tableLayoutPanel4. Its content comes from the pictureBoxFront_Paint handler.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBoxFront;
		private System.Windows.Forms.PropertyGrid propertyGridExtras;
		private System.Windows.Forms.ToolStripButton tbSave;
		private System.Windows.Forms.ToolStripButton tbOpen;
		/// <summary>
		/// Lists two entries and starts with no selection, so SelectedIndex stays -1 until the user
		/// picks one.
		/// </summary>
		private System.Windows.Forms.ComboBox comboMixer;
		private System.Windows.Forms.PropertyGrid propertyGridMixer;
		/// <summary>
		/// The left column is fixed at 170 pixels for the channel tree, and the plotter takes all
		/// remaining width.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		/// <summary>
		/// A checkbox tree whose three group nodes carry Tag 0. Each leaf carries a nonzero int:
		/// the receiver leaves are positive, and the leaves under the other two groups are
		/// negative. ExpandAll runs at setup, so every leaf is visible from the start.
		/// </summary>
		private TreeViewEx plotterItems;
		private Slepov.WinForms.Plotter plotter1;
		private System.Windows.Forms.TabPage tabInfo;
		private System.Windows.Forms.PropertyGrid propertyGridInfo;
		private System.Windows.Forms.TabPage tabPage7;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.TabPage tabPage8;
		private System.Windows.Forms.PropertyGrid propertyGrid2;
		private System.Windows.Forms.TabPage tabPage9;
		private System.Windows.Forms.PropertyGrid propertyGrid3;
		private System.Windows.Forms.TabPage tabPage10;
		private System.Windows.Forms.PropertyGrid propertyGrid4;
		private System.Windows.Forms.TabPage tabPage11;
		private System.Windows.Forms.PropertyGrid propertyGrid5;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.TabPage tabPage12;
		private System.Windows.Forms.PropertyGrid propertyGrid6;
		private System.Windows.Forms.TabPage tabPage13;
		private System.Windows.Forms.TabPage tabPage14;
		private System.Windows.Forms.PropertyGrid propertyGrid7;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.TabPage tabPage15;
		private System.Windows.Forms.PropertyGrid propertyGrid8;
		private System.Windows.Forms.TabPage tabPage16;
		private System.Windows.Forms.PropertyGrid propertyGrid9;
		private System.Windows.Forms.TabPage tabPage17;
		private System.Windows.Forms.PropertyGrid propertyGrid10;
		private System.Windows.Forms.TabPage tabPage18;
		private System.Windows.Forms.PropertyGrid propertyGrid11;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.ComboBox comboBox4;
		private System.Windows.Forms.TabPage tabPage19;
		private System.Windows.Forms.PropertyGrid propertyGrid12;
		private System.Windows.Forms.TabPage tabPage20;
		private System.Windows.Forms.Button buttonLoadMixer;
		/// <summary>
		/// The left column is 160 pixels and holds the combo, two buttons, the slider and the
		/// label, one per row. pictureBoxFront spans all five rows on the right, and the table is
		/// 190 pixels high.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.Button buttonSaveMixer;
		/// <summary>
		/// Added to tabParam before panel4. Because docking starts from the last-added control,
		/// panel4 takes its 32-pixel top strip first and this grid fills the rest. Swapping the two
		/// Add calls would put the grid under the panel.
		/// </summary>
		private System.Windows.Forms.PropertyGrid propertyGridParams;
		/// <summary>
		/// Offers seven fixed entries with no initial selection, so
		/// comboSettings_SelectedIndexChanged first fires on the user's first pick.
		/// </summary>
		private System.Windows.Forms.ComboBox comboSettings;
		private System.Windows.Forms.Panel panel4;
		/// <summary>
		/// Starts disabled, like buttonLoadParams.
		/// </summary>
		private System.Windows.Forms.Button buttonSaveParams;
		private System.Windows.Forms.Button buttonLoadParams;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label label10;
		/// <summary>
		/// Has a range of -90 to 90 with round drawing and 12 ticks, the same as dbAngleNick.
		/// </summary>
		private BrariVo.SOLMEVIAGauge dbAngleRoll;
		private System.Windows.Forms.Label label17;
		private BrariVo.SOLMEVIAGauge dbAngleNick;
		private System.Windows.Forms.Label dbAngleRollLabel;
		private System.Windows.Forms.Label dbAngleNickLabel;
		/// <summary>
		/// Starts with the text "100%" and reacts to MouseDown rather than Click.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel toolStripPercent;
		private System.Windows.Forms.TabPage tabNavi;
		private System.Windows.Forms.Label label18;
		/// <summary>
		/// Has a range of 0 to 360 with HUD style, 8 ticks and no zero mark.
		/// </summary>
		private BrariVo.SOLMEVIAGauge dbAngleYaw;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
		/// <summary>
		/// Lays out ten caption/value pairs at fixed positions. Captions sit at x=3 and values at
		/// x=95, with rows 22 pixels apart from y=6 down to y=204.
		/// </summary>
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label nbTime;
		private System.Windows.Forms.Label nbHeight;
		private System.Windows.Forms.Label nbNumSat;
		/// <summary>
		/// Like the other value labels in panel5, it gets no initial text and shows nothing until
		/// it is set.
		/// </summary>
		private System.Windows.Forms.Label nbLon;
		private System.Windows.Forms.Label nbLat;
		private System.Windows.Forms.TabPage tabSerialControl;
		/// <summary>
		/// Twelve rows: eleven slider rows with a 70-pixel caption, a stretching slider and a
		/// 50-pixel value label, then a last row with Start in column 0 and Stop in column 1.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
		private System.Windows.Forms.Button bSerMotorStart;
		private System.Windows.Forms.Button bSerMotorStop;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label30;
		/// <summary>
		/// Every one of the eleven sliders has a range of -127 to 127, a tick every 16 steps, and
		/// the shared trackBarSer_ValueChanged handler. That handler runs on both user and
		/// programmatic changes. Only this gas slider also has a Scroll handler, which fires on
		/// user moves alone.
		/// </summary>
		private System.Windows.Forms.TrackBar tbSerGas;
		private System.Windows.Forms.Label dbAngleHeadingLabel;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label lSerGas;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.TrackBar tbSerRoll;
		private System.Windows.Forms.Label lSerRoll;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.TrackBar tbSerYaw;
		private System.Windows.Forms.Label lSerYaw;
		private System.Windows.Forms.Label lSerNick;
		private System.Windows.Forms.TrackBar tbSerPitch;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.Label lSerExt1;
		private System.Windows.Forms.TrackBar tbSerExt1;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.TrackBar tbSerExt2;
		private System.Windows.Forms.Label lSerExt2;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.TrackBar tbSerExt3;
		private System.Windows.Forms.Label lSerExt3;
		private System.Windows.Forms.Label label46;
		private System.Windows.Forms.TrackBar tbSerExt4;
		private System.Windows.Forms.Label lSerExt4;
		private System.Windows.Forms.Label label48;
		private System.Windows.Forms.TrackBar tbSerRollD;
		private System.Windows.Forms.Label lSerRollD;
		private System.Windows.Forms.Label label50;
		private System.Windows.Forms.TrackBar tbSerPitchD;
		private System.Windows.Forms.Label lSerNickD;
		private System.Windows.Forms.Label label52;
		private System.Windows.Forms.TrackBar tbSerHeadD;
		private System.Windows.Forms.Label lSerHeading;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label nbCourse;
		private System.Windows.Forms.Label nbSpeed;
		private System.Windows.Forms.Label label37;
		/// <summary>
		/// Fills the column beside the 190-pixel panel5 and takes all remaining width.
		/// </summary>
		private pccck.SOLMEVIACockpit cockpit;
		/// <summary>
		/// Nine rows: six fixed 20-pixel label rows, and three gauge rows that share the rest at
		/// 33/33/34 percent. At 500 pixels tall, 380 remain, giving the gauges about 125, 125 and
		/// 129 pixels.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
		private System.Windows.Forms.Label dbVolt;
		private System.Windows.Forms.TabPage tabSettings2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
		/// <summary>
		/// Sits in the third dashboard column, which gets 36% of the width, the same as the gauge
		/// column.
		/// </summary>
		private OpenTK.GLControl glControl1;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripButton toolStrip_OpenMap;
		private System.Windows.Forms.ToolStripButton toolStrip_Waypoint;
		private System.Windows.Forms.ToolStripButton toolstrip_POI;
		/// <summary>
		/// Starts checked, while the waypoint and POI buttons start unchecked.
		/// </summary>
		private System.Windows.Forms.ToolStripButton toolStrip_Select;
		private System.Windows.Forms.ToolStripButton toolStrip_Simulate;
		private System.Windows.Forms.ToolStripButton toolStrip_ClearMap;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStrip toolStrip3;
		private System.Windows.Forms.ToolStripButton toolStripScope;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripButton toolStrip_ZoomInScope;
		/// <summary>
		/// Holds 16 by 16 images at 32-bit depth and is assigned to ScopeTabs. As part of the
		/// components container, it is disposed along with it.
		/// </summary>
		private System.Windows.Forms.ImageList imageListTabs;
		private System.Windows.Forms.ToolStripButton toolStrip_ZoomOutScope;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label nbHeadWP;
		private System.Windows.Forms.Label nbDistWP;
		private System.Windows.Forms.Label nbState;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label dbTemperatureLabel;
		private System.Windows.Forms.Label nbAngle;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// Eight rows of 12.5% each fill the 170-pixel row of tableLayoutPanel6, which gives each
		/// EXT gauge about 21 pixels before margins.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
		private BrariVo.SOLMEVIAGauge dbExt5;
		private BrariVo.SOLMEVIAGauge dbExt8;
		private BrariVo.SOLMEVIAGauge dbExt6;
		private BrariVo.SOLMEVIAGauge dbExt7;
		private System.Windows.Forms.TabPage tabPanels;
		/// <summary>
		/// Panel1 is fixed, so when the window resizes, the left side stays at 150 pixels and only
		/// the osd side grows.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitContainer1;
		/// <summary>
		/// Horizontal orientation puts panelList on top, 260 pixels high, and the screen buttons
		/// below it.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitContainer2;
		/// <summary>
		/// Fills the right side of splitContainer1 and raises SelectedItemChanged and PanelMoved to
		/// this form.
		/// </summary>
		private posedt.posdedt osd;
		/// <summary>
		/// Checks an item on a single click. Its ItemCheck event fires before the check state
		/// changes, so a handler has to read the new state from the event arguments.
		/// </summary>
		private System.Windows.Forms.CheckedListBox panelList;
		private System.Windows.Forms.Button buttonScreen1;
		private System.Windows.Forms.Button buttonScreen3;
		private System.Windows.Forms.Button buttonScreen2;
		/// <summary>
		/// A CheckBox drawn as a button, so it acts as a toggle and reports through CheckedChanged.
		/// buttonAnimate works the same way.
		/// </summary>
		private System.Windows.Forms.CheckBox buttonViewGrid;
		private System.Windows.Forms.CheckBox buttonAnimate;
		private System.Windows.Forms.Button buttonLoadImage;
		
		byte bLastByte;
		bool fClosing;
		int iTicks;
		int iLastDbgTicks;
		
		/// <summary>
		/// Standard serial line rates in bits per second. BAUD_HIGH is twelve times BAUD_LOW.
		/// </summary>
		const int BAUD_LOW   = 9600;
		const int BAUD_HIGH  = 115200;
		
		int iNumPlotterOffsets;
		bool fPlotterEnabled;
		
		SerialPort oSerialPort;
		Stream oFileStream;
		bool fDashboardEnabled;
		float fDBAngleRoll;
		float fDBAnglePitch;
		float fVoltage;
		
		bool fNaviboardEnabled;
		float flHeading;
		
		ICopterParameters	g_oParameters;
		
		public AddPoints myDelegate;
		
		/// <summary>
		/// Win32 call that maps an MS-DOS device name, such as a COM port name, to its target path.
		/// It returns the number of characters written to lpTargetPath, or zero on failure. ucchMax
		/// is the buffer size in characters and must not exceed the StringBuilder's capacity. A
		/// null lpDeviceName makes it list every device name instead, each ending in a null
		/// character.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("kernel32.dll")]
		private static extern uint QueryDosDevice(string lpDeviceName, System.Text.StringBuilder lpTargetPath, int ucchMax);
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only an explicit Dispose call passes true. When reached from a finalizer, other
			// managed objects may already be finalized, so the designer components are released
			// only on this path.
			if (disposing) {
				// components is assigned in the first statement of InitializeComponent, so it is
				// null only if disposal happens before that runs.
				if (components != null) {
					// Releases debugTimer, toolTip1 and imageListTabs, the three components
					// created with this container.
					components.Dispose();
				}
			}
			// Runs in both cases, and releases the window handle and every child control of the
			// form.
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripComPorts = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripConnect = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripReceive = new System.Windows.Forms.ToolStripButton();
			this.toolStripTransmit = new System.Windows.Forms.ToolStripButton();
			this.tbOpen = new System.Windows.Forms.ToolStripButton();
			this.tbSave = new System.Windows.Forms.ToolStripButton();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripPercent = new System.Windows.Forms.ToolStripStatusLabel();
			this.debugTimer = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.imageListTabs = new System.Windows.Forms.ImageList(this.components);
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.ControlTabs = new System.Windows.Forms.TabControl();
			this.tabParam = new System.Windows.Forms.TabPage();
			this.panel4 = new System.Windows.Forms.Panel();
			this.comboSettings = new System.Windows.Forms.ComboBox();
			this.buttonLoadParams = new System.Windows.Forms.Button();
			this.buttonSaveParams = new System.Windows.Forms.Button();
			this.propertyGridParams = new System.Windows.Forms.PropertyGrid();
			this.tabSafety = new System.Windows.Forms.TabPage();
			this.propertyGridSafety = new System.Windows.Forms.PropertyGrid();
			this.tabGyros = new System.Windows.Forms.TabPage();
			this.propertyGridGyros = new System.Windows.Forms.PropertyGrid();
			this.tabMotors = new System.Windows.Forms.TabPage();
			this.propertyGridMotors = new System.Windows.Forms.PropertyGrid();
			this.tabMixer = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.comboMixer = new System.Windows.Forms.ComboBox();
			this.buttonLoadMixer = new System.Windows.Forms.Button();
			this.buttonSaveMixer = new System.Windows.Forms.Button();
			this.trackBarDegrees = new System.Windows.Forms.TrackBar();
			this.labelDegrees = new System.Windows.Forms.Label();
			this.pictureBoxFront = new System.Windows.Forms.PictureBox();
			this.propertyGridMixer = new System.Windows.Forms.PropertyGrid();
			this.tabExtras = new System.Windows.Forms.TabPage();
			this.propertyGridExtras = new System.Windows.Forms.PropertyGrid();
			this.tabPanels = new System.Windows.Forms.TabPage();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.panelList = new System.Windows.Forms.CheckedListBox();
			this.buttonScreen1 = new System.Windows.Forms.Button();
			this.buttonScreen2 = new System.Windows.Forms.Button();
			this.buttonScreen3 = new System.Windows.Forms.Button();
			this.buttonViewGrid = new System.Windows.Forms.CheckBox();
			this.buttonAnimate = new System.Windows.Forms.CheckBox();
			this.buttonLoadImage = new System.Windows.Forms.Button();
			this.osd = new posedt.posdedt();
			this.tabInfo = new System.Windows.Forms.TabPage();
			this.propertyGridInfo = new System.Windows.Forms.PropertyGrid();
			this.ScopeTabs = new System.Windows.Forms.TabControl();
			this.tabPlotter = new System.Windows.Forms.TabPage();
			this.toolStrip3 = new System.Windows.Forms.ToolStrip();
			this.toolStripScope = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStrip_ZoomInScope = new System.Windows.Forms.ToolStripButton();
			this.toolStrip_ZoomOutScope = new System.Windows.Forms.ToolStripButton();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.plotterItems = new PCCMON.TreeViewEx();
			this.plotter1 = new Slepov.WinForms.Plotter();
			this.tabDashboard = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.dbGas = new BrariVo.SOLMEVIAGauge();
			this.label2 = new System.Windows.Forms.Label();
			this.dbYaw = new BrariVo.SOLMEVIAGauge();
			this.label3 = new System.Windows.Forms.Label();
			this.dbRoll = new BrariVo.SOLMEVIAGauge();
			this.label4 = new System.Windows.Forms.Label();
			this.dbNick = new BrariVo.SOLMEVIAGauge();
			this.label9 = new System.Windows.Forms.Label();
			this.tableLayoutPanel13 = new System.Windows.Forms.TableLayoutPanel();
			this.dbExt1 = new BrariVo.SOLMEVIAGauge();
			this.dbExt2 = new BrariVo.SOLMEVIAGauge();
			this.dbExt3 = new BrariVo.SOLMEVIAGauge();
			this.dbExt4 = new BrariVo.SOLMEVIAGauge();
			this.dbExt5 = new BrariVo.SOLMEVIAGauge();
			this.dbExt6 = new BrariVo.SOLMEVIAGauge();
			this.dbExt7 = new BrariVo.SOLMEVIAGauge();
			this.dbExt8 = new BrariVo.SOLMEVIAGauge();
			this.label10 = new System.Windows.Forms.Label();
			this.dbVoltage = new BrariVo.SOLMEVIAGauge();
			this.dbVolt = new System.Windows.Forms.Label();
			this.dbTemperatureLabel = new System.Windows.Forms.Label();
			this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
			this.label17 = new System.Windows.Forms.Label();
			this.dbAngleNick = new BrariVo.SOLMEVIAGauge();
			this.dbAngleNickLabel = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.dbAngleRoll = new BrariVo.SOLMEVIAGauge();
			this.dbAngleRollLabel = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.dbAngleYaw = new BrariVo.SOLMEVIAGauge();
			this.dbAngleHeadingLabel = new System.Windows.Forms.Label();
			this.glControl1 = new OpenTK.GLControl();
			this.tabNavi = new System.Windows.Forms.TabPage();
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.toolStrip_OpenMap = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStrip_Waypoint = new System.Windows.Forms.ToolStripButton();
			this.toolstrip_POI = new System.Windows.Forms.ToolStripButton();
			this.toolStrip_Select = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStrip_Simulate = new System.Windows.Forms.ToolStripButton();
			this.toolStrip_ClearMap = new System.Windows.Forms.ToolStripButton();
			this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
			this.cockpit = new pccck.SOLMEVIACockpit();
			this.panel5 = new System.Windows.Forms.Panel();
			this.label19 = new System.Windows.Forms.Label();
			this.nbLon = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.nbLat = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.nbHeight = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.nbSpeed = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.nbTime = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.nbNumSat = new System.Windows.Forms.Label();
			this.label37 = new System.Windows.Forms.Label();
			this.nbCourse = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.nbDistWP = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.nbHeadWP = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.nbState = new System.Windows.Forms.Label();
			this.tabUpdate = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label12 = new System.Windows.Forms.Label();
			this.listViewUpdates = new System.Windows.Forms.ListView();
			this.chVersion = new System.Windows.Forms.ColumnHeader();
			this.chType = new System.Windows.Forms.ColumnHeader();
			this.chDesc = new System.Windows.Forms.ColumnHeader();
			this.buttonUpdateNow = new System.Windows.Forms.Button();
			this.tabSerialControl = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
			this.label29 = new System.Windows.Forms.Label();
			this.tbSerGas = new System.Windows.Forms.TrackBar();
			this.lSerGas = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.tbSerRoll = new System.Windows.Forms.TrackBar();
			this.lSerRoll = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.tbSerPitch = new System.Windows.Forms.TrackBar();
			this.lSerNick = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.tbSerYaw = new System.Windows.Forms.TrackBar();
			this.lSerYaw = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.tbSerExt1 = new System.Windows.Forms.TrackBar();
			this.lSerExt1 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.tbSerExt2 = new System.Windows.Forms.TrackBar();
			this.lSerExt2 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.tbSerExt3 = new System.Windows.Forms.TrackBar();
			this.lSerExt3 = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.tbSerExt4 = new System.Windows.Forms.TrackBar();
			this.lSerExt4 = new System.Windows.Forms.Label();
			this.label42 = new System.Windows.Forms.Label();
			this.tbSerRollD = new System.Windows.Forms.TrackBar();
			this.lSerRollD = new System.Windows.Forms.Label();
			this.label44 = new System.Windows.Forms.Label();
			this.tbSerPitchD = new System.Windows.Forms.TrackBar();
			this.lSerNickD = new System.Windows.Forms.Label();
			this.label46 = new System.Windows.Forms.Label();
			this.tbSerHeadD = new System.Windows.Forms.TrackBar();
			this.lSerHeading = new System.Windows.Forms.Label();
			this.bSerMotorStart = new System.Windows.Forms.Button();
			this.bSerMotorStop = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripComPorts,
			this.toolStripConnect,
			this.toolStripSeparator3,
			this.toolStripReceive,
			this.toolStripTransmit,
			this.tbOpen,
			this.tbSave});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// toolStripComPorts
			// 
			this.toolStripComPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripComPorts.Name = "toolStripComPorts";
			this.toolStripComPorts.Size = new System.Drawing.Size(160, 25);
			this.toolStripComPorts.Click += new System.EventHandler(this.toolStripComPorts_Click);
			// 
			// toolStripConnect
			// 
			this.toolStripConnect.Image = global::PCCMON.Properties.Resources.Connect;
			this.toolStripConnect.Name = "toolStripConnect";
			this.toolStripConnect.Text = "Verbinden";
			this.toolStripConnect.Click += new System.EventHandler(this.toolStripConnect_Click);
			// 
			// toolStripReceive
			// 
			this.toolStripReceive.Enabled = false;
			this.toolStripReceive.Name = "toolStripReceive";
			this.toolStripReceive.Text = "Empfangen";
			this.toolStripReceive.Click += new System.EventHandler(this.toolStripReceive_Click);
			// 
			// toolStripTransmit
			// 
			this.toolStripTransmit.Enabled = false;
			this.toolStripTransmit.Name = "toolStripTransmit";
			this.toolStripTransmit.Text = "Senden";
			this.toolStripTransmit.Click += new System.EventHandler(this.toolStripTransmit_Click);
			// 
			// tbOpen
			// 
			this.tbOpen.Enabled = false;
			this.tbOpen.Name = "tbOpen";
			this.tbOpen.Text = "Öffnen";
			this.tbOpen.Click += new System.EventHandler(this.tbOpen_Click);
			// 
			// tbSave
			// 
			this.tbSave.Enabled = false;
			this.tbSave.Name = "tbSave";
			this.tbSave.Text = "Speichern";
			this.tbSave.Click += new System.EventHandler(this.tbSave_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripPercent});
			this.statusStrip1.Name = "statusStrip1";
			// 
			// toolStripPercent
			// 
			this.toolStripPercent.Name = "toolStripPercent";
			this.toolStripPercent.Text = "100%";
			this.toolStripPercent.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripPercent_MouseDown);
			// 
			// debugTimer
			// 
			this.debugTimer.Interval = 10;
			this.debugTimer.Tick += new System.EventHandler(this.debugTimer_Tick);
			// 
			// imageListTabs
			// 
			this.imageListTabs.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListTabs.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
			this.tableLayoutPanel2.Controls.Add(this.ControlTabs, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.ScopeTabs, 1, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// ControlTabs
			// 
			this.ControlTabs.Controls.Add(this.tabParam);
			this.ControlTabs.Controls.Add(this.tabSafety);
			this.ControlTabs.Controls.Add(this.tabGyros);
			this.ControlTabs.Controls.Add(this.tabMotors);
			this.ControlTabs.Controls.Add(this.tabMixer);
			this.ControlTabs.Controls.Add(this.tabExtras);
			this.ControlTabs.Controls.Add(this.tabPanels);
			this.ControlTabs.Controls.Add(this.tabInfo);
			this.ControlTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ControlTabs.Name = "ControlTabs";
			this.ControlTabs.SelectedIndex = 0;
			// 
			// tabParam
			// 
			this.tabParam.Controls.Add(this.propertyGridParams);
			this.tabParam.Controls.Add(this.panel4);
			this.tabParam.Name = "tabParam";
			this.tabParam.Text = "Params";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.comboSettings);
			this.panel4.Controls.Add(this.buttonLoadParams);
			this.panel4.Controls.Add(this.buttonSaveParams);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(400, 32);
			// 
			// comboSettings
			// 
			this.comboSettings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSettings.Items.AddRange(new object[] {
			"Setting 1",
			"Setting 2",
			"Setting 3",
			"Setting 4",
			"Setting 5",
			"Setting 6",
			"Setting 7"});
			this.comboSettings.Location = new System.Drawing.Point(3, 5);
			this.comboSettings.Name = "comboSettings";
			this.comboSettings.Size = new System.Drawing.Size(140, 21);
			this.comboSettings.SelectedIndexChanged += new System.EventHandler(this.comboSettings_SelectedIndexChanged);
			// 
			// buttonLoadParams
			// 
			this.buttonLoadParams.Enabled = false;
			this.buttonLoadParams.Location = new System.Drawing.Point(150, 4);
			this.buttonLoadParams.Name = "buttonLoadParams";
			this.buttonLoadParams.Size = new System.Drawing.Size(90, 24);
			this.buttonLoadParams.Text = "Laden...";
			this.buttonLoadParams.Click += new System.EventHandler(this.buttonLoadParams_Click);
			// 
			// buttonSaveParams
			// 
			this.buttonSaveParams.Enabled = false;
			this.buttonSaveParams.Location = new System.Drawing.Point(245, 4);
			this.buttonSaveParams.Name = "buttonSaveParams";
			this.buttonSaveParams.Size = new System.Drawing.Size(90, 24);
			this.buttonSaveParams.Text = "Speichern...";
			this.buttonSaveParams.Click += new System.EventHandler(this.buttonSaveParams_Click);
			// 
			// propertyGridParams
			// 
			this.propertyGridParams.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGridParams.Name = "propertyGridParams";
			// 
			// tabSafety
			// 
			this.tabSafety.Controls.Add(this.propertyGridSafety);
			this.tabSafety.Name = "tabSafety";
			this.tabSafety.Text = "Sicherheit";
			// 
			// propertyGridSafety
			// 
			this.propertyGridSafety.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGridSafety.Name = "propertyGridSafety";
			// 
			// tabGyros
			// 
			this.tabGyros.Controls.Add(this.propertyGridGyros);
			this.tabGyros.Name = "tabGyros";
			this.tabGyros.Text = "Gyro";
			// 
			// propertyGridGyros
			// 
			this.propertyGridGyros.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGridGyros.Name = "propertyGridGyros";
			// 
			// tabMotors
			// 
			this.tabMotors.Controls.Add(this.propertyGridMotors);
			this.tabMotors.Name = "tabMotors";
			this.tabMotors.Text = "Motore";
			// 
			// propertyGridMotors
			// 
			this.propertyGridMotors.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGridMotors.Name = "propertyGridMotors";
			// 
			// tabMixer
			// 
			this.tabMixer.Controls.Add(this.propertyGridMixer);
			this.tabMixer.Controls.Add(this.tableLayoutPanel4);
			this.tabMixer.Name = "tabMixer";
			this.tabMixer.Text = "Mixer";
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.ColumnCount = 2;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.Controls.Add(this.comboMixer, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.buttonLoadMixer, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this.buttonSaveMixer, 0, 2);
			this.tableLayoutPanel4.Controls.Add(this.trackBarDegrees, 0, 3);
			this.tableLayoutPanel4.Controls.Add(this.labelDegrees, 0, 4);
			this.tableLayoutPanel4.Controls.Add(this.pictureBoxFront, 1, 0);
			this.tableLayoutPanel4.SetRowSpan(this.pictureBoxFront, 5);
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 5;
			this.tableLayoutPanel4.Size = new System.Drawing.Size(400, 190);
			this.tableLayoutPanel4.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel4_Paint);
			// 
			// comboMixer
			// 
			this.comboMixer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboMixer.Items.AddRange(new object[] {
			"Mixer 1",
			"Mixer 2"});
			this.comboMixer.Name = "comboMixer";
			this.comboMixer.Size = new System.Drawing.Size(150, 21);
			this.comboMixer.SelectedIndexChanged += new System.EventHandler(this.comboMixer_SelectedIndexChanged);
			// 
			// buttonLoadMixer
			// 
			this.buttonLoadMixer.Name = "buttonLoadMixer";
			this.buttonLoadMixer.Size = new System.Drawing.Size(150, 24);
			this.buttonLoadMixer.Text = "Mixer laden...";
			this.buttonLoadMixer.Click += new System.EventHandler(this.buttonLoadMixer_Click);
			// 
			// buttonSaveMixer
			// 
			this.buttonSaveMixer.Name = "buttonSaveMixer";
			this.buttonSaveMixer.Size = new System.Drawing.Size(150, 24);
			this.buttonSaveMixer.Text = "Mixer speichern...";
			this.buttonSaveMixer.Click += new System.EventHandler(this.buttonSaveMixer_Click);
			// 
			// trackBarDegrees
			// 
			this.trackBarDegrees.Maximum = 7;
			this.trackBarDegrees.Name = "trackBarDegrees";
			this.trackBarDegrees.Size = new System.Drawing.Size(150, 45);
			this.trackBarDegrees.Scroll += new System.EventHandler(this.trackBarDegrees_Scroll);
			// 
			// labelDegrees
			// 
			this.labelDegrees.AutoSize = true;
			this.labelDegrees.Name = "labelDegrees";
			this.labelDegrees.Text = "0°";
			// 
			// pictureBoxFront
			// 
			this.pictureBoxFront.BackColor = System.Drawing.Color.White;
			this.pictureBoxFront.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxFront.Name = "pictureBoxFront";
			this.pictureBoxFront.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxFront_Paint);
			// 
			// propertyGridMixer
			// 
			this.propertyGridMixer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGridMixer.Name = "propertyGridMixer";
			// 
			// tabExtras
			// 
			this.tabExtras.Controls.Add(this.propertyGridExtras);
			this.tabExtras.Name = "tabExtras";
			this.tabExtras.Text = "Extras";
			// 
			// propertyGridExtras
			// 
			this.propertyGridExtras.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGridExtras.Name = "propertyGridExtras";
			// 
			// tabPanels
			// 
			this.tabPanels.Controls.Add(this.splitContainer1);
			this.tabPanels.Name = "tabPanels";
			this.tabPanels.Text = "Panels";
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
			this.splitContainer1.Panel2.Controls.Add(this.osd);
			this.splitContainer1.SplitterDistance = 150;
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer2.Panel1.Controls.Add(this.panelList);
			this.splitContainer2.Panel2.Controls.Add(this.buttonScreen1);
			this.splitContainer2.Panel2.Controls.Add(this.buttonScreen2);
			this.splitContainer2.Panel2.Controls.Add(this.buttonScreen3);
			this.splitContainer2.Panel2.Controls.Add(this.buttonViewGrid);
			this.splitContainer2.Panel2.Controls.Add(this.buttonAnimate);
			this.splitContainer2.Panel2.Controls.Add(this.buttonLoadImage);
			this.splitContainer2.SplitterDistance = 260;
			// 
			// panelList
			// 
			this.panelList.CheckOnClick = true;
			this.panelList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelList.Name = "panelList";
			this.panelList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.panelList_ItemCheck);
			this.panelList.SelectedIndexChanged += new System.EventHandler(this.panelList_SelectedIndexChanged);
			// 
			// buttonScreen1
			// 
			this.buttonScreen1.Location = new System.Drawing.Point(3, 3);
			this.buttonScreen1.Name = "buttonScreen1";
			this.buttonScreen1.Size = new System.Drawing.Size(140, 24);
			this.buttonScreen1.Text = "Schirm 1";
			this.buttonScreen1.Click += new System.EventHandler(this.buttonScreen1_Click);
			// 
			// buttonScreen2
			// 
			this.buttonScreen2.Location = new System.Drawing.Point(3, 30);
			this.buttonScreen2.Name = "buttonScreen2";
			this.buttonScreen2.Size = new System.Drawing.Size(140, 24);
			this.buttonScreen2.Text = "Schirm 2";
			this.buttonScreen2.Click += new System.EventHandler(this.buttonScreen2_Click);
			// 
			// buttonScreen3
			// 
			this.buttonScreen3.Location = new System.Drawing.Point(3, 57);
			this.buttonScreen3.Name = "buttonScreen3";
			this.buttonScreen3.Size = new System.Drawing.Size(140, 24);
			this.buttonScreen3.Text = "Schirm 3";
			this.buttonScreen3.Click += new System.EventHandler(this.buttonScreen3_Click);
			// 
			// buttonViewGrid
			// 
			this.buttonViewGrid.Appearance = System.Windows.Forms.Appearance.Button;
			this.buttonViewGrid.Location = new System.Drawing.Point(3, 90);
			this.buttonViewGrid.Name = "buttonViewGrid";
			this.buttonViewGrid.Size = new System.Drawing.Size(140, 24);
			this.buttonViewGrid.Text = "Gitter";
			this.buttonViewGrid.CheckedChanged += new System.EventHandler(this.buttonViewGrid_CheckedChanged);
			// 
			// buttonAnimate
			// 
			this.buttonAnimate.Appearance = System.Windows.Forms.Appearance.Button;
			this.buttonAnimate.Location = new System.Drawing.Point(3, 117);
			this.buttonAnimate.Name = "buttonAnimate";
			this.buttonAnimate.Size = new System.Drawing.Size(140, 24);
			this.buttonAnimate.Text = "Animation";
			this.buttonAnimate.CheckedChanged += new System.EventHandler(this.buttonAnimate_CheckedChanged);
			// 
			// buttonLoadImage
			// 
			this.buttonLoadImage.Location = new System.Drawing.Point(3, 150);
			this.buttonLoadImage.Name = "buttonLoadImage";
			this.buttonLoadImage.Size = new System.Drawing.Size(140, 24);
			this.buttonLoadImage.Text = "Hintergrundbild...";
			this.buttonLoadImage.Click += new System.EventHandler(this.buttonLoadImage_Click);
			// 
			// osd
			// 
			this.osd.Dock = System.Windows.Forms.DockStyle.Fill;
			this.osd.Name = "osd";
			this.osd.SelectedItemChanged += new System.EventHandler(this.osd_SelectedItemChanged);
			this.osd.PanelMoved += new System.EventHandler(this.osd_PanelMoved);
			// 
			// tabInfo
			// 
			this.tabInfo.Controls.Add(this.propertyGridInfo);
			this.tabInfo.Name = "tabInfo";
			this.tabInfo.Text = "Info";
			// 
			// propertyGridInfo
			// 
			this.propertyGridInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGridInfo.Name = "propertyGridInfo";
			// 
			// ScopeTabs
			// 
			this.ScopeTabs.Controls.Add(this.tabPlotter);
			this.ScopeTabs.Controls.Add(this.tabDashboard);
			this.ScopeTabs.Controls.Add(this.tabNavi);
			this.ScopeTabs.Controls.Add(this.tabUpdate);
			this.ScopeTabs.Controls.Add(this.tabSerialControl);
			this.ScopeTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ScopeTabs.ImageList = this.imageListTabs;
			this.ScopeTabs.Name = "ScopeTabs";
			this.ScopeTabs.SelectedIndex = 0;
			this.ScopeTabs.SelectedIndexChanged += new System.EventHandler(this.ScopeTabs_SelectedIndexChanged);
			// 
			// tabPlotter
			// 
			this.tabPlotter.Controls.Add(this.tableLayoutPanel3);
			this.tabPlotter.Controls.Add(this.toolStrip3);
			this.tabPlotter.Name = "tabPlotter";
			this.tabPlotter.Text = "Plotter";
			// 
			// toolStrip3
			// 
			this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripScope,
			this.toolStripSeparator5,
			this.toolStrip_ZoomInScope,
			this.toolStrip_ZoomOutScope});
			this.toolStrip3.Name = "toolStrip3";
			// 
			// toolStripScope
			// 
			this.toolStripScope.Name = "toolStripScope";
			this.toolStripScope.Text = "Start/Stop";
			this.toolStripScope.Click += new System.EventHandler(this.toolStripButton_ScopeStartStop_Click);
			// 
			// toolStrip_ZoomInScope
			// 
			this.toolStrip_ZoomInScope.Name = "toolStrip_ZoomInScope";
			this.toolStrip_ZoomInScope.Text = "Zoom +";
			this.toolStrip_ZoomInScope.Click += new System.EventHandler(this.toolStrip_ZoomInScope_Click);
			// 
			// toolStrip_ZoomOutScope
			// 
			this.toolStrip_ZoomOutScope.Name = "toolStrip_ZoomOutScope";
			this.toolStrip_ZoomOutScope.Text = "Zoom -";
			this.toolStrip_ZoomOutScope.Click += new System.EventHandler(this.toolStrip_ZoomOutScope_Click);
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Controls.Add(this.plotterItems, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.plotter1, 1, 0);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// plotterItems
			// 
			this.plotterItems.BackColor = System.Drawing.Color.DimGray;
			this.plotterItems.CheckBoxes = true;
			this.plotterItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plotterItems.ForeColor = System.Drawing.Color.PaleGoldenrod;
			this.plotterItems.Name = "plotterItems";
			this.plotterItems.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
			new System.Windows.Forms.TreeNode("Empfänger", new System.Windows.Forms.TreeNode[] {
				new System.Windows.Forms.TreeNode("Gas") { Tag = 2 },
				new System.Windows.Forms.TreeNode("Gier") { Tag = 3 },
				new System.Windows.Forms.TreeNode("Roll") { Tag = 4 },
				new System.Windows.Forms.TreeNode("Nick") { Tag = 5 },
				new System.Windows.Forms.TreeNode("EXT1") { Tag = 6 },
				new System.Windows.Forms.TreeNode("EXT2") { Tag = 7 },
				new System.Windows.Forms.TreeNode("EXT3") { Tag = 8 },
				new System.Windows.Forms.TreeNode("EXT4") { Tag = 9 }}) { Tag = 0 },
			new System.Windows.Forms.TreeNode("Lage", new System.Windows.Forms.TreeNode[] {
				new System.Windows.Forms.TreeNode("Nick-Winkel") { Tag = -33 },
				new System.Windows.Forms.TreeNode("Roll-Winkel") { Tag = -35 },
				new System.Windows.Forms.TreeNode("Kompass") { Tag = -39 }}) { Tag = 0 },
			new System.Windows.Forms.TreeNode("Akku", new System.Windows.Forms.TreeNode[] {
				new System.Windows.Forms.TreeNode("Spannung") { Tag = -27 }}) { Tag = 0 }});
			this.plotterItems.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.plotterItems_AfterCheck);
			this.plotterItems.DoubleClick += new System.EventHandler(this.plotterItems_DoubleClick);
			this.plotterItems.ExpandAll();
			// 
			// plotter1
			// 
			this.plotter1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plotter1.Name = "plotter1";
			// 
			// tabDashboard
			// 
			this.tabDashboard.BackColor = System.Drawing.Color.Black;
			this.tabDashboard.Controls.Add(this.tableLayoutPanel5);
			this.tabDashboard.Name = "tabDashboard";
			this.tabDashboard.Text = "Dashboard";
			// 
			// tableLayoutPanel5
			// 
			this.tableLayoutPanel5.ColumnCount = 3;
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36F));
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28F));
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36F));
			this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel6, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel10, 1, 0);
			this.tableLayoutPanel5.Controls.Add(this.glControl1, 2, 0);
			this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel5.ForeColor = System.Drawing.Color.Lime;
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 1;
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// tableLayoutPanel6
			// 
			this.tableLayoutPanel6.ColumnCount = 2;
			this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel6.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel6.Controls.Add(this.dbGas, 1, 0);
			this.tableLayoutPanel6.Controls.Add(this.label2, 0, 1);
			this.tableLayoutPanel6.Controls.Add(this.dbYaw, 1, 1);
			this.tableLayoutPanel6.Controls.Add(this.label3, 0, 2);
			this.tableLayoutPanel6.Controls.Add(this.dbRoll, 1, 2);
			this.tableLayoutPanel6.Controls.Add(this.label4, 0, 3);
			this.tableLayoutPanel6.Controls.Add(this.dbNick, 1, 3);
			this.tableLayoutPanel6.Controls.Add(this.label9, 0, 4);
			this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel13, 1, 4);
			this.tableLayoutPanel6.Controls.Add(this.label10, 0, 5);
			this.tableLayoutPanel6.Controls.Add(this.dbVoltage, 1, 5);
			this.tableLayoutPanel6.Controls.Add(this.dbVolt, 1, 6);
			this.tableLayoutPanel6.Controls.Add(this.dbTemperatureLabel, 1, 7);
			this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			this.tableLayoutPanel6.RowCount = 8;
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 170F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Name = "label1";
			this.label1.Text = "Gas";
			// 
			// dbGas
			// 
			this.dbGas.Dock = System.Windows.Forms.DockStyle.Left;
			this.dbGas.Horizontal = false;
			this.dbGas.MarkRange = true;
			this.dbGas.Name = "dbGas";
			this.dbGas.Size = new System.Drawing.Size(30, 64);
			this.dbGas.Ticks = 15;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Name = "label2";
			this.label2.Text = "Gier";
			// 
			// dbYaw
			// 
			this.dbYaw.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbYaw.MarkRange = true;
			this.dbYaw.Name = "dbYaw";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Name = "label3";
			this.label3.Text = "Roll";
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// dbRoll
			// 
			this.dbRoll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbRoll.MarkRange = true;
			this.dbRoll.Name = "dbRoll";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Name = "label4";
			this.label4.Text = "Nick";
			// 
			// dbNick
			// 
			this.dbNick.Dock = System.Windows.Forms.DockStyle.Left;
			this.dbNick.Horizontal = false;
			this.dbNick.MarkRange = true;
			this.dbNick.Name = "dbNick";
			this.dbNick.Size = new System.Drawing.Size(30, 64);
			this.dbNick.Ticks = 15;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Name = "label9";
			this.label9.Text = "EXT 1-8";
			// 
			// tableLayoutPanel13
			// 
			this.tableLayoutPanel13.ColumnCount = 1;
			this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel13.Controls.Add(this.dbExt1, 0, 0);
			this.tableLayoutPanel13.Controls.Add(this.dbExt2, 0, 1);
			this.tableLayoutPanel13.Controls.Add(this.dbExt3, 0, 2);
			this.tableLayoutPanel13.Controls.Add(this.dbExt4, 0, 3);
			this.tableLayoutPanel13.Controls.Add(this.dbExt5, 0, 4);
			this.tableLayoutPanel13.Controls.Add(this.dbExt6, 0, 5);
			this.tableLayoutPanel13.Controls.Add(this.dbExt7, 0, 6);
			this.tableLayoutPanel13.Controls.Add(this.dbExt8, 0, 7);
			this.tableLayoutPanel13.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel13.Name = "tableLayoutPanel13";
			this.tableLayoutPanel13.RowCount = 8;
			for (int iRow = 0; iRow < 8; iRow++)
				this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
			// 
			// dbExt1 .. dbExt8
			// 
			this.dbExt1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbExt1.Name = "dbExt1";
			this.dbExt2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbExt2.Name = "dbExt2";
			this.dbExt3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbExt3.Name = "dbExt3";
			this.dbExt4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbExt4.Name = "dbExt4";
			this.dbExt5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbExt5.Name = "dbExt5";
			this.dbExt6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbExt6.Name = "dbExt6";
			this.dbExt7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbExt7.Name = "dbExt7";
			this.dbExt8.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbExt8.Name = "dbExt8";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Name = "label10";
			this.label10.Text = "Akku";
			// 
			// dbVoltage
			// 
			this.dbVoltage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbVoltage.MarkRange = true;
			this.dbVoltage.MarkZero = false;
			this.dbVoltage.Max = 170;
			this.dbVoltage.Min = 0;
			this.dbVoltage.Name = "dbVoltage";
			// 
			// dbVolt
			// 
			this.dbVolt.AutoSize = true;
			this.dbVolt.Name = "dbVolt";
			this.dbVolt.Text = "-";
			// 
			// dbTemperatureLabel
			// 
			this.dbTemperatureLabel.AutoSize = true;
			this.dbTemperatureLabel.Name = "dbTemperatureLabel";
			this.dbTemperatureLabel.Text = "-";
			// 
			// tableLayoutPanel10
			// 
			this.tableLayoutPanel10.ColumnCount = 1;
			this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel10.Controls.Add(this.label17, 0, 0);
			this.tableLayoutPanel10.Controls.Add(this.dbAngleNick, 0, 1);
			this.tableLayoutPanel10.Controls.Add(this.dbAngleNickLabel, 0, 2);
			this.tableLayoutPanel10.Controls.Add(this.label18, 0, 3);
			this.tableLayoutPanel10.Controls.Add(this.dbAngleRoll, 0, 4);
			this.tableLayoutPanel10.Controls.Add(this.dbAngleRollLabel, 0, 5);
			this.tableLayoutPanel10.Controls.Add(this.label13, 0, 6);
			this.tableLayoutPanel10.Controls.Add(this.dbAngleYaw, 0, 7);
			this.tableLayoutPanel10.Controls.Add(this.dbAngleHeadingLabel, 0, 8);
			this.tableLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel10.Name = "tableLayoutPanel10";
			this.tableLayoutPanel10.RowCount = 9;
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Name = "label17";
			this.label17.Text = "Nick-Winkel";
			// 
			// dbAngleNick
			// 
			this.dbAngleNick.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbAngleNick.Max = 90;
			this.dbAngleNick.Min = -90;
			this.dbAngleNick.Name = "dbAngleNick";
			this.dbAngleNick.Round = true;
			this.dbAngleNick.Ticks = 12;
			// 
			// dbAngleNickLabel
			// 
			this.dbAngleNickLabel.AutoSize = true;
			this.dbAngleNickLabel.Name = "dbAngleNickLabel";
			this.dbAngleNickLabel.Text = "-";
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Name = "label18";
			this.label18.Text = "Roll-Winkel";
			// 
			// dbAngleRoll
			// 
			this.dbAngleRoll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbAngleRoll.Max = 90;
			this.dbAngleRoll.Min = -90;
			this.dbAngleRoll.Name = "dbAngleRoll";
			this.dbAngleRoll.Round = true;
			this.dbAngleRoll.Ticks = 12;
			// 
			// dbAngleRollLabel
			// 
			this.dbAngleRollLabel.AutoSize = true;
			this.dbAngleRollLabel.Name = "dbAngleRollLabel";
			this.dbAngleRollLabel.Text = "-";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Name = "label13";
			this.label13.Text = "Kompass";
			// 
			// dbAngleYaw
			// 
			this.dbAngleYaw.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbAngleYaw.Hud = true;
			this.dbAngleYaw.MarkZero = false;
			this.dbAngleYaw.Max = 360;
			this.dbAngleYaw.Min = 0;
			this.dbAngleYaw.Name = "dbAngleYaw";
			this.dbAngleYaw.Round = true;
			this.dbAngleYaw.Ticks = 8;
			// 
			// dbAngleHeadingLabel
			// 
			this.dbAngleHeadingLabel.AutoSize = true;
			this.dbAngleHeadingLabel.Name = "dbAngleHeadingLabel";
			this.dbAngleHeadingLabel.Text = "-";
			// 
			// glControl1
			// 
			this.glControl1.BackColor = System.Drawing.Color.Black;
			this.glControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.glControl1.Name = "glControl1";
			// 
			// tabNavi
			// 
			this.tabNavi.Controls.Add(this.tableLayoutPanel7);
			this.tabNavi.Controls.Add(this.toolStrip2);
			this.tabNavi.Name = "tabNavi";
			this.tabNavi.Text = "Navi";
			// 
			// toolStrip2
			// 
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStrip_OpenMap,
			this.toolStripSeparator2,
			this.toolStrip_Waypoint,
			this.toolstrip_POI,
			this.toolStrip_Select,
			this.toolStripSeparator4,
			this.toolStrip_Simulate,
			this.toolStrip_ClearMap});
			this.toolStrip2.Name = "toolStrip2";
			// 
			// toolStrip_OpenMap
			// 
			this.toolStrip_OpenMap.Name = "toolStrip_OpenMap";
			this.toolStrip_OpenMap.Text = "Karte öffnen";
			this.toolStrip_OpenMap.Click += new System.EventHandler(this.toolStrip_OpenMap_Click);
			// 
			// toolStrip_Waypoint
			// 
			this.toolStrip_Waypoint.Name = "toolStrip_Waypoint";
			this.toolStrip_Waypoint.Text = "Wegpunkt";
			this.toolStrip_Waypoint.Click += new System.EventHandler(this.toolStrip_Waypoint_Click);
			// 
			// toolstrip_POI
			// 
			this.toolstrip_POI.Name = "toolstrip_POI";
			this.toolstrip_POI.Text = "POI";
			this.toolstrip_POI.Click += new System.EventHandler(this.toolstrip_POI_Click);
			// 
			// toolStrip_Select
			// 
			this.toolStrip_Select.Checked = true;
			this.toolStrip_Select.Name = "toolStrip_Select";
			this.toolStrip_Select.Text = "Auswahl";
			this.toolStrip_Select.Click += new System.EventHandler(this.toolStrip_Select_Click);
			// 
			// toolStrip_Simulate
			// 
			this.toolStrip_Simulate.Name = "toolStrip_Simulate";
			this.toolStrip_Simulate.Text = "Simulieren";
			this.toolStrip_Simulate.Click += new System.EventHandler(this.toolStrip_Simulate_Click);
			// 
			// toolStrip_ClearMap
			// 
			this.toolStrip_ClearMap.Name = "toolStrip_ClearMap";
			this.toolStrip_ClearMap.Text = "Karte leeren";
			this.toolStrip_ClearMap.Click += new System.EventHandler(this.toolStrip_ClearMap_Click);
			// 
			// tableLayoutPanel7
			// 
			this.tableLayoutPanel7.ColumnCount = 2;
			this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 190F));
			this.tableLayoutPanel7.Controls.Add(this.cockpit, 0, 0);
			this.tableLayoutPanel7.Controls.Add(this.panel5, 1, 0);
			this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel7.Name = "tableLayoutPanel7";
			this.tableLayoutPanel7.RowCount = 1;
			this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// cockpit
			// 
			this.cockpit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cockpit.Name = "cockpit";
			// 
			// panel5
			// 
			this.panel5.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.label19, this.nbLon, this.label20, this.nbLat, this.label21, this.nbHeight,
			this.label33, this.nbSpeed, this.label22, this.nbTime, this.label23, this.nbNumSat,
			this.label37, this.nbCourse, this.label5, this.nbDistWP, this.label6, this.nbHeadWP,
			this.label7, this.nbState});
			this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel5.Name = "panel5";
			// 
			// label19 .. nbState: a caption on the left, the value on the right, one row each
			// 
			this.label19.Location = new System.Drawing.Point(3, 6);
			this.label19.AutoSize = true;
			this.label19.Text = "Länge:";
			this.nbLon.Location = new System.Drawing.Point(95, 6);
			this.nbLon.AutoSize = true;
			this.nbLon.Name = "nbLon";
			this.label20.Location = new System.Drawing.Point(3, 28);
			this.label20.AutoSize = true;
			this.label20.Text = "Breite:";
			this.nbLat.Location = new System.Drawing.Point(95, 28);
			this.nbLat.AutoSize = true;
			this.nbLat.Name = "nbLat";
			this.label21.Location = new System.Drawing.Point(3, 50);
			this.label21.AutoSize = true;
			this.label21.Text = "Höhe (m):";
			this.nbHeight.Location = new System.Drawing.Point(95, 50);
			this.nbHeight.AutoSize = true;
			this.nbHeight.Name = "nbHeight";
			this.label33.Location = new System.Drawing.Point(3, 72);
			this.label33.AutoSize = true;
			this.label33.Text = "km/h:";
			this.nbSpeed.Location = new System.Drawing.Point(95, 72);
			this.nbSpeed.AutoSize = true;
			this.nbSpeed.Name = "nbSpeed";
			this.label22.Location = new System.Drawing.Point(3, 94);
			this.label22.AutoSize = true;
			this.label22.Text = "Zeit:";
			this.nbTime.Location = new System.Drawing.Point(95, 94);
			this.nbTime.AutoSize = true;
			this.nbTime.Name = "nbTime";
			this.label23.Location = new System.Drawing.Point(3, 116);
			this.label23.AutoSize = true;
			this.label23.Text = "Satelliten:";
			this.nbNumSat.Location = new System.Drawing.Point(95, 116);
			this.nbNumSat.AutoSize = true;
			this.nbNumSat.Name = "nbNumSat";
			this.label37.Location = new System.Drawing.Point(3, 138);
			this.label37.AutoSize = true;
			this.label37.Text = "Kurs:";
			this.nbCourse.Location = new System.Drawing.Point(95, 138);
			this.nbCourse.AutoSize = true;
			this.nbCourse.Name = "nbCourse";
			this.label5.Location = new System.Drawing.Point(3, 160);
			this.label5.AutoSize = true;
			this.label5.Text = "Distanz WP:";
			this.nbDistWP.Location = new System.Drawing.Point(95, 160);
			this.nbDistWP.AutoSize = true;
			this.nbDistWP.Name = "nbDistWP";
			this.label6.Location = new System.Drawing.Point(3, 182);
			this.label6.AutoSize = true;
			this.label6.Text = "Richtung WP:";
			this.nbHeadWP.Location = new System.Drawing.Point(95, 182);
			this.nbHeadWP.AutoSize = true;
			this.nbHeadWP.Name = "nbHeadWP";
			this.label7.Location = new System.Drawing.Point(3, 204);
			this.label7.AutoSize = true;
			this.label7.Text = "Status:";
			this.nbState.Location = new System.Drawing.Point(95, 204);
			this.nbState.AutoSize = true;
			this.nbState.Name = "nbState";
			// 
			// tabUpdate
			// 
			this.tabUpdate.Controls.Add(this.tableLayoutPanel1);
			this.tabUpdate.Name = "tabUpdate";
			this.tabUpdate.Text = "Update";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.label12, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.listViewUpdates, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.buttonUpdateNow, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
			// 
			// label12
			// 
			this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label12.Name = "label12";
			this.label12.Text = "Wählen Sie die Firmware aus, mit der der Copter aktualisiert werden soll.";
			// 
			// listViewUpdates
			// 
			this.listViewUpdates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chVersion,
			this.chType,
			this.chDesc});
			this.listViewUpdates.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewUpdates.FullRowSelect = true;
			this.listViewUpdates.HideSelection = false;
			this.listViewUpdates.MultiSelect = false;
			this.listViewUpdates.Name = "listViewUpdates";
			this.listViewUpdates.View = System.Windows.Forms.View.Details;
			this.listViewUpdates.SelectedIndexChanged += new System.EventHandler(this.listViewUpdates_SelectedIndexChanged);
			this.chVersion.Text = "Version";
			this.chVersion.Width = 100;
			this.chType.Text = "Typ";
			this.chType.Width = 60;
			this.chDesc.Text = "Beschreibung";
			this.chDesc.Width = 400;
			// 
			// buttonUpdateNow
			// 
			this.buttonUpdateNow.Enabled = false;
			this.buttonUpdateNow.Name = "buttonUpdateNow";
			this.buttonUpdateNow.Size = new System.Drawing.Size(160, 28);
			this.buttonUpdateNow.Text = "Jetzt aktualisieren";
			this.buttonUpdateNow.Click += new System.EventHandler(this.buttonUpdateNow_Click);
			// 
			// tabSerialControl
			// 
			this.tabSerialControl.Controls.Add(this.tableLayoutPanel8);
			this.tabSerialControl.Name = "tabSerialControl";
			this.tabSerialControl.Text = "Steuerung";
			// 
			// tableLayoutPanel8: caption, slider and value, one row for each command
			// 
			this.tableLayoutPanel8.ColumnCount = 3;
			this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
			this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tableLayoutPanel8.Controls.Add(this.label29, 0, 0);
			this.tableLayoutPanel8.Controls.Add(this.tbSerGas, 1, 0);
			this.tableLayoutPanel8.Controls.Add(this.lSerGas, 2, 0);
			this.tableLayoutPanel8.Controls.Add(this.label30, 0, 1);
			this.tableLayoutPanel8.Controls.Add(this.tbSerRoll, 1, 1);
			this.tableLayoutPanel8.Controls.Add(this.lSerRoll, 2, 1);
			this.tableLayoutPanel8.Controls.Add(this.label31, 0, 2);
			this.tableLayoutPanel8.Controls.Add(this.tbSerPitch, 1, 2);
			this.tableLayoutPanel8.Controls.Add(this.lSerNick, 2, 2);
			this.tableLayoutPanel8.Controls.Add(this.label32, 0, 3);
			this.tableLayoutPanel8.Controls.Add(this.tbSerYaw, 1, 3);
			this.tableLayoutPanel8.Controls.Add(this.lSerYaw, 2, 3);
			this.tableLayoutPanel8.Controls.Add(this.label34, 0, 4);
			this.tableLayoutPanel8.Controls.Add(this.tbSerExt1, 1, 4);
			this.tableLayoutPanel8.Controls.Add(this.lSerExt1, 2, 4);
			this.tableLayoutPanel8.Controls.Add(this.label36, 0, 5);
			this.tableLayoutPanel8.Controls.Add(this.tbSerExt2, 1, 5);
			this.tableLayoutPanel8.Controls.Add(this.lSerExt2, 2, 5);
			this.tableLayoutPanel8.Controls.Add(this.label38, 0, 6);
			this.tableLayoutPanel8.Controls.Add(this.tbSerExt3, 1, 6);
			this.tableLayoutPanel8.Controls.Add(this.lSerExt3, 2, 6);
			this.tableLayoutPanel8.Controls.Add(this.label40, 0, 7);
			this.tableLayoutPanel8.Controls.Add(this.tbSerExt4, 1, 7);
			this.tableLayoutPanel8.Controls.Add(this.lSerExt4, 2, 7);
			this.tableLayoutPanel8.Controls.Add(this.label42, 0, 8);
			this.tableLayoutPanel8.Controls.Add(this.tbSerRollD, 1, 8);
			this.tableLayoutPanel8.Controls.Add(this.lSerRollD, 2, 8);
			this.tableLayoutPanel8.Controls.Add(this.label44, 0, 9);
			this.tableLayoutPanel8.Controls.Add(this.tbSerPitchD, 1, 9);
			this.tableLayoutPanel8.Controls.Add(this.lSerNickD, 2, 9);
			this.tableLayoutPanel8.Controls.Add(this.label46, 0, 10);
			this.tableLayoutPanel8.Controls.Add(this.tbSerHeadD, 1, 10);
			this.tableLayoutPanel8.Controls.Add(this.lSerHeading, 2, 10);
			this.tableLayoutPanel8.Controls.Add(this.bSerMotorStart, 0, 11);
			this.tableLayoutPanel8.Controls.Add(this.bSerMotorStop, 1, 11);
			this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel8.Name = "tableLayoutPanel8";
			this.tableLayoutPanel8.RowCount = 12;
			this.label29.AutoSize = true;
			this.label29.Text = "Gas";
			this.label30.AutoSize = true;
			this.label30.Text = "Roll";
			this.label31.AutoSize = true;
			this.label31.Text = "Nick";
			this.label32.AutoSize = true;
			this.label32.Text = "Gier";
			this.label34.AutoSize = true;
			this.label34.Text = "EXT1";
			this.label36.AutoSize = true;
			this.label36.Text = "EXT2";
			this.label38.AutoSize = true;
			this.label38.Text = "EXT3";
			this.label40.AutoSize = true;
			this.label40.Text = "EXT4";
			this.label42.AutoSize = true;
			this.label42.Text = "Roll D";
			this.label44.AutoSize = true;
			this.label44.Text = "Nick D";
			this.label46.AutoSize = true;
			this.label46.Text = "Gier D";
			foreach (System.Windows.Forms.TrackBar tbSer in new System.Windows.Forms.TrackBar[] {
			this.tbSerGas, this.tbSerRoll, this.tbSerPitch, this.tbSerYaw, this.tbSerExt1, this.tbSerExt2,
			this.tbSerExt3, this.tbSerExt4, this.tbSerRollD, this.tbSerPitchD, this.tbSerHeadD})
			{
				tbSer.Dock = System.Windows.Forms.DockStyle.Fill;
				tbSer.Maximum = 127;
				tbSer.Minimum = -127;
				tbSer.TickFrequency = 16;
				tbSer.ValueChanged += new System.EventHandler(this.trackBarSer_ValueChanged);
			}
			this.tbSerGas.Scroll += new System.EventHandler(this.tbSerGas_Scroll);
			// 
			// bSerMotorStart
			// 
			this.bSerMotorStart.Name = "bSerMotorStart";
			this.bSerMotorStart.Size = new System.Drawing.Size(64, 26);
			this.bSerMotorStart.Text = "Start";
			this.bSerMotorStart.Click += new System.EventHandler(this.bSerMotorStart_Click);
			// 
			// bSerMotorStop
			// 
			this.bSerMotorStop.Name = "bSerMotorStop";
			this.bSerMotorStop.Size = new System.Drawing.Size(64, 26);
			this.bSerMotorStop.Text = "Stop";
			this.bSerMotorStop.Click += new System.EventHandler(this.bSerMotorStop_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1180, 740);
			this.Controls.Add(this.tableLayoutPanel2);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.toolStrip1);
			this.Name = "Form1";
			this.Text = "SOLMEVIA Manager";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
