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
		private System.Windows.Forms.Timer debugTimer;
		private System.Windows.Forms.TabControl ScopeTabs;
		private System.Windows.Forms.TabPage tabPlotter;
		private System.Windows.Forms.TabPage tabDashboard;
		private System.Windows.Forms.ToolStripButton toolStripConnect;
		private System.Windows.Forms.ToolStripComboBox toolStripComPorts;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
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
		private System.Windows.Forms.ToolStripButton toolStripTransmit;
		private System.Windows.Forms.ToolStripButton toolStripReceive;
		private System.Windows.Forms.TabPage tabUpdate;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
		private BrariVo.SOLMEVIAGauge solmeviaGauge13;
		private BrariVo.SOLMEVIAGauge solmeviaGauge14;
		private BrariVo.SOLMEVIAGauge solmeviaGauge15;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
		private BrariVo.SOLMEVIAGauge solmeviaGauge16;
		private BrariVo.SOLMEVIAGauge solmeviaGauge17;
		private BrariVo.SOLMEVIAGauge solmeviaGauge18;
		private BrariVo.SOLMEVIAGauge dbYaw;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private BrariVo.SOLMEVIAGauge dbGas;
		private BrariVo.SOLMEVIAGauge dbRoll;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private BrariVo.SOLMEVIAGauge dbNick;
		private BrariVo.SOLMEVIAGauge dbExt1;
		private BrariVo.SOLMEVIAGauge dbExt2;
		private BrariVo.SOLMEVIAGauge dbExt4;
		private BrariVo.SOLMEVIAGauge dbExt3;
		private BrariVo.SOLMEVIAGauge dbVoltage;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.ListView listViewUpdates;
		private System.Windows.Forms.Button buttonUpdateNow;
		private System.Windows.Forms.ColumnHeader chVersion;
		private System.Windows.Forms.ColumnHeader chType;
		private System.Windows.Forms.ColumnHeader chDesc;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TabPage tabExtras;
		private System.Windows.Forms.Label labelDegrees;
		private System.Windows.Forms.TrackBar trackBarDegrees;
		private System.Windows.Forms.PictureBox pictureBoxFront;
		private System.Windows.Forms.PropertyGrid propertyGridExtras;
		private System.Windows.Forms.ToolStripButton tbSave;
		private System.Windows.Forms.ToolStripButton tbOpen;
		private System.Windows.Forms.ComboBox comboMixer;
		private System.Windows.Forms.PropertyGrid propertyGridMixer;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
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
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.Button buttonSaveMixer;
		private System.Windows.Forms.PropertyGrid propertyGridParams;
		private System.Windows.Forms.ComboBox comboSettings;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button buttonSaveParams;
		private System.Windows.Forms.Button buttonLoadParams;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label label10;
		private BrariVo.SOLMEVIAGauge dbAngleRoll;
		private System.Windows.Forms.Label label17;
		private BrariVo.SOLMEVIAGauge dbAngleNick;
		private System.Windows.Forms.Label dbAngleRollLabel;
		private System.Windows.Forms.Label dbAngleNickLabel;
		private System.Windows.Forms.ToolStripStatusLabel toolStripPercent;
		private System.Windows.Forms.TabPage tabNavi;
		private System.Windows.Forms.Label label18;
		private BrariVo.SOLMEVIAGauge dbAngleYaw;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label nbTime;
		private System.Windows.Forms.Label nbHeight;
		private System.Windows.Forms.Label nbNumSat;
		private System.Windows.Forms.Label nbLon;
		private System.Windows.Forms.Label nbLat;
		private System.Windows.Forms.TabPage tabSerialControl;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
		private System.Windows.Forms.Button bSerMotorStart;
		private System.Windows.Forms.Button bSerMotorStop;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label30;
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
		private pccck.SOLMEVIACockpit cockpit;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
		private System.Windows.Forms.Label dbVolt;
		private System.Windows.Forms.TabPage tabSettings2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
		private OpenTK.GLControl glControl1;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripButton toolStrip_OpenMap;
		private System.Windows.Forms.ToolStripButton toolStrip_Waypoint;
		private System.Windows.Forms.ToolStripButton toolstrip_POI;
		private System.Windows.Forms.ToolStripButton toolStrip_Select;
		private System.Windows.Forms.ToolStripButton toolStrip_Simulate;
		private System.Windows.Forms.ToolStripButton toolStrip_ClearMap;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStrip toolStrip3;
		private System.Windows.Forms.ToolStripButton toolStripScope;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripButton toolStrip_ZoomInScope;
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
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
		private BrariVo.SOLMEVIAGauge dbExt5;
		private BrariVo.SOLMEVIAGauge dbExt8;
		private BrariVo.SOLMEVIAGauge dbExt6;
		private BrariVo.SOLMEVIAGauge dbExt7;
		private System.Windows.Forms.TabPage tabPanels;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private posedt.posdedt osd;
		private System.Windows.Forms.CheckedListBox panelList;
		private System.Windows.Forms.Button buttonScreen1;
		private System.Windows.Forms.Button buttonScreen3;
		private System.Windows.Forms.Button buttonScreen2;
		private System.Windows.Forms.CheckBox buttonViewGrid;
		private System.Windows.Forms.CheckBox buttonAnimate;
		private System.Windows.Forms.Button buttonLoadImage;
		
		byte bLastByte;
		bool fClosing;
		int iTicks;
		int iTicksSinceLastDbg;
		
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
				if (components != null) {
					components.Dispose();
				}
			}
			// Runs in both cases, and releases the window handle and every child control of the
			// form.
			base.Dispose(disposing);
		}
	}
}
