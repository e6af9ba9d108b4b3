/*
 * A modeless progress window: the caller opens it with SetupAndShow, writes text through Log and
 * ends it with Done, reading fCancel in between to learn whether the user asked to stop. Log pumps
 * the message loop itself, so the window keeps responding and the cancel button can set fCancel
 * while the caller's work runs on the same thread. Any close other than Done is refused and turned
 * into a cancel request.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PCCMON
{
    /// <summary>
    /// Shows the progress of a longer operation. The caller keeps running and polls fCancel,
    /// which the cancel button sets.
    /// </summary>
    public class ProgressDialog : Form
    {
        internal Label labelProgress;
        internal ProgressBar progressBar1;
        internal TextBox textProgress;
        internal Button buttonCancel;
        /// <summary>
        /// Set by the cancel button and by an attempt to close the window, and cleared only by
        /// SetupAndShow, so a reused dialog needs that call first.
        /// </summary>
        internal bool fCancel;
        /// <summary>
        /// Lets FormClosing tell Done's own Close apart from the user closing the window; it is
        /// never reset, so once Done has run any later close goes through.
        /// </summary>
        private bool fDone;

        public ProgressDialog()
        {
            labelProgress = new Label();
            progressBar1 = new ProgressBar();
            textProgress = new TextBox();
            buttonCancel = new Button();
            SuspendLayout();

            labelProgress.Location = new Point(12, 12);
            labelProgress.Size = new Size(456, 20);
            progressBar1.Location = new Point(12, 38);
            progressBar1.Size = new Size(456, 22);
            textProgress.Location = new Point(12, 68);
            textProgress.Size = new Size(456, 150);
            textProgress.Multiline = true;
            textProgress.ReadOnly = true;
            textProgress.ScrollBars = ScrollBars.Vertical;
            buttonCancel.Location = new Point(368, 228);
            buttonCancel.Size = new Size(100, 26);
            buttonCancel.Text = "Abbrechen";
            buttonCancel.Click += new EventHandler(buttonCancel_Click);

            ClientSize = new Size(480, 266);
            Controls.AddRange(new Control[] { labelProgress, progressBar1, textProgress, buttonCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "SOLMEVIA Manager";
            FormClosing += new FormClosingEventHandler(ProgressDialog_FormClosing);
            ResumeLayout(false);
        }

        internal void SetupAndShow()
        {
            // Clears a cancel left over from an earlier run before the window appears.
            fCancel = false;
            Show();
        }

        internal void Log(string strText)
        {
            textProgress.AppendText(strText);
            textProgress.Update();
            // Handles pending window messages, including a click on the cancel button; a caller
            // working on the UI thread sees fCancel change only through calls like this.
            Application.DoEvents();
        }

        internal void Done()
        {
            fDone = true;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            fCancel = true;
        }

        private void ProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the window counts as cancel; the caller closes it with Done.
            if (!fDone)
            {
                fCancel = true;
                // Keeps the window open, so only Done closes it.
                e.Cancel = true;
            }
        }
    }
}
