// Test helpers: the copter stand-in on a virtual serial port, and the manager's main window
// driven as its user drives it (message boxes and file dialogs answered from the test).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PCCMON.Tests
{
    static class Repo
    {
        public static readonly string Output = System.IO.Path.GetDirectoryName(typeof(Repo).Assembly.Location);

        public static string Path(string strRelative)
        {
            string strDir = Output;
            while (!File.Exists(System.IO.Path.Combine(strDir, "stubs", "copter.py")))
                strDir = System.IO.Path.GetDirectoryName(strDir.TrimEnd('/'));
            return System.IO.Path.Combine(strDir, strRelative);
        }

        public static string Temp(string strName)
        {
            string strDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pccmon-tests");
            Directory.CreateDirectory(strDir);
            File.Delete(System.IO.Path.Combine(strDir, strName));
            return System.IO.Path.Combine(strDir, strName);
        }
    }

    /// <summary>
    /// socat's pty pair, one end linked as /dev/ttyUSB&lt;n&gt;, the other held by stubs/copter.py.
    /// </summary>
    sealed class CopterLink : IDisposable
    {
        static int iNext;
        public readonly string Port;
        readonly Process oSocat;
        readonly Process oCopter;

        public CopterLink(int iVersion = 61)
        {
            Port = "/dev/ttyUSB" + (40 + Interlocked.Increment(ref iNext) % 50);
            string strLink = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pccmon-copter-" + Guid.NewGuid().ToString("N"));
            oSocat = Process.Start("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + strLink);
            for (int i = 0; i < 50 && !(File.Exists(Port) && File.Exists(strLink)); i++)
                Thread.Sleep(100);
            oCopter = Process.Start("python3", "\"" + Repo.Path("stubs/copter.py") + "\" " + strLink + " " + iVersion);
            Thread.Sleep(300);
        }

        /// <summary>
        /// Stops the stand-in (SIGSTOP), a copter that does not answer, or lets it go on (SIGCONT).
        /// </summary>
        public void Pause(bool fPause)
        {
            Process.Start("kill", (fPause ? "-STOP " : "-CONT ") + oCopter.Id).WaitForExit();
        }

        public void Dispose()
        {
            // Ended with SIGTERM, so that socat removes its links.
            foreach (Process oProcess in new[] { oCopter, oSocat })
                Process.Start("kill", oProcess.Id.ToString()).WaitForExit();
            oSocat.WaitForExit(2000);
        }
    }

    /// <summary>
    /// The main window, shown; Messages collects the texts of the message boxes it showed.
    /// </summary>
    sealed class Manager : IDisposable
    {
        public readonly Form1 Form;
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<string> Files = new Queue<string>();
        readonly System.Windows.Forms.Timer oAnswer = new System.Windows.Forms.Timer();

        public Manager()
        {
            Environment.CurrentDirectory = Repo.Output;
            oAnswer.Interval = 50;
            oAnswer.Tick += delegate { AnswerDialogs(); };
            oAnswer.Start();
            Form = new Form1();
            Form.Show();
            Pump(300);
        }

        public T Get<T>(string strField)
        {
            return (T)typeof(Form1).GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public object Call(string strMethod, params object[] aoArgs)
        {
            return typeof(Form1).GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, aoArgs);
        }

        public void Click(string strField)
        {
            object oControl = typeof(Form1).GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
            if (oControl is ToolStripItem)
                ((ToolStripItem)oControl).PerformClick();
            else
            {
                Show((Control)oControl);
                ((Button)oControl).PerformClick();
            }
            Pump(100);
        }

        /// <summary>
        /// Selects the tabs that hold the control, as the user does before using it.
        /// </summary>
        public void Show(Control oControl)
        {
            for (Control oParent = oControl; oParent != null; oParent = oParent.Parent)
            {
                if (oParent is TabPage && oParent.Parent is TabControl)
                    ((TabControl)oParent.Parent).SelectedTab = (TabPage)oParent;
            }
            Pump(100);
        }

        /// <summary>
        /// Gives the control the focus, as the user's click into it does.
        /// </summary>
        public void Focus(Control oControl)
        {
            Show(oControl);
            Form.Activate();
            Pump(100);
            oControl.Focus();
            Pump(100);
        }

        public void Pump(int iMilliseconds)
        {
            Stopwatch oWatch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(1);
            } while (oWatch.ElapsedMilliseconds < iMilliseconds);
        }

        public bool WaitFor(Func<bool> fnDone, int iMilliseconds = 8000)
        {
            Stopwatch oWatch = Stopwatch.StartNew();
            while (!fnDone())
            {
                if (oWatch.ElapsedMilliseconds > iMilliseconds)
                    return false;
                Pump(20);
            }
            return true;
        }

        /// <summary>
        /// Selects the port and clicks the connect button; true when the settings have arrived.
        /// </summary>
        public bool Connect(CopterLink oLink)
        {
            Get<ToolStripComboBox>("toolStripComPorts").SelectedItem = oLink.Port;
            Click("toolStripConnect");
            return Get<ToolStripButton>("toolStripConnect").Checked;
        }

        public ICopterParameters Parameters
        {
            get { return Get<ICopterParameters>("g_oParameters"); }
        }

        void AnswerDialogs()
        {
            foreach (Form oForm in new List<Form>(Application.OpenForms.Cast()))
            {
                string strType = oForm.GetType().Name;
                if (!oForm.Visible)
                    continue;
                if (strType == "MessageBoxForm")
                {
                    Messages.Add((string)Field(oForm, "msgbox_text"));
                    Later(((Button[])Field(oForm, "buttons"))[0]);
                }
                else if (strType == "DialogForm" && Files.Count > 0)
                {
                    object oDialog = Field(oForm, "owner");
                    Button oOpen = (Button)Field(oDialog, "openSaveButton");
                    if (oOpen.CanSelect && ThumbnailsStopped(Field(oDialog, "mwfFileView")))
                    {
                        ((ComboBox)Field(oDialog, "fileNameComboBox")).Text = Files.Dequeue();
                        Later(oOpen);
                    }
                }
                else if (oForm is ProgressDialog && ((ProgressDialog)oForm).buttonCancel.Text == "Schließen")
                {
                    Messages.Add(((ProgressDialog)oForm).labelProgress.Text);
                    Later(((ProgressDialog)oForm).buttonCancel);
                }
            }
        }

        /// <summary>
        /// Clicks after the timer's tick has returned, so that a dialog the click opens is
        /// answered too.
        /// </summary>
        void Later(Button oButton)
        {
            oAnswer.Stop();
            oButton.BeginInvoke(new MethodInvoker(delegate { oAnswer.Start(); oButton.PerformClick(); }));
        }

        /// <summary>
        /// Mono's file dialog hangs when it closes while its thread makes thumbnails of the
        /// images it lists (that thread waits in Invoke holding the lock that closing takes).
        /// Once the folder is read, the thread is told to stop; true when it holds the lock no more.
        /// </summary>
        static bool ThumbnailsStopped(object oFileView)
        {
            Thread oReader = (Thread)Field(Field(oFileView, "vfs"), "worker");
            object oCreator = Field(oFileView, "thumbCreator");
            if (oReader == null || oReader.IsAlive || oCreator == null)
                return false;
            if (!(bool)Field(oCreator, "stopped"))
            {
                oCreator.GetType().GetField("stopped", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oCreator, true);
                return false;
            }
            object oLock = Field(oCreator, "lockobject");
            if (!Monitor.TryEnter(oLock))
                return false;
            Monitor.Exit(oLock);
            return true;
        }

        static object Field(object oObject, string strName)
        {
            for (Type oType = oObject.GetType(); oType != null; oType = oType.BaseType)
            {
                FieldInfo oField = oType.GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (oField != null)
                    return oField.GetValue(oObject);
            }
            return null;
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            oAnswer.Dispose();
            Pump(100);
        }
    }

    static class FormCollectionExtensions
    {
        public static IEnumerable<Form> Cast(this FormCollection oForms)
        {
            foreach (Form oForm in oForms)
                yield return oForm;
        }
    }
}
