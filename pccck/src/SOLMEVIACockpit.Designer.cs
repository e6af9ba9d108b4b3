namespace pccck {
	partial class SOLMEVIACockpit {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			this.picbox = new System.Windows.Forms.PictureBox();
			this.timer1 = new System.Windows.Forms.Timer(components);
			((System.ComponentModel.ISupportInitialize)(this.picbox)).BeginInit();
			this.SuspendLayout();
			// 
			// picbox
			// 
			this.picbox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picbox.Location = new System.Drawing.Point(0, 0);
			this.picbox.Name = "picbox";
			this.picbox.Size = new System.Drawing.Size(100, 50);
			this.picbox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picbox.TabIndex = 0;
			this.picbox.TabStop = false;
			this.picbox.Paint += new System.Windows.Forms.PaintEventHandler(this.picbox_Paint);
			this.picbox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picbox_MouseClick);
			this.picbox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picbox_MouseMove);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// SOLMEVIACockpit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.picbox);
			this.Name = "SOLMEVIACockpit";
			this.Size = new System.Drawing.Size(419, 364);
			((System.ComponentModel.ISupportInitialize)(this.picbox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.PictureBox picbox;
		private System.Windows.Forms.Timer timer1;
		private System.Drawing.Image m_oImage;
		private pointD ptCoordLo;
		private pointD ptCoordRu;
		private pointD ptCopter;
		private pointD ptTarget;
		private float fCopterHeading;
		private pointD ptNickRoll;
		private float fBearing;
		private float fDistance;
		private float flCourse;
		private int iGPSNick;
		private int iGPSRoll;
		private bool fCanYaw = true;
		private EditMode _editmode;
		private System.Collections.ArrayList oNavObjects;

		public enum EditMode{
			Select = 0,
			Waypoint = 1,
			POI = 2
		};

	}
}
