/*
 * Installs firmware over a serial port: the update file is decrypted to a temporary file, its
 * first bytes decide whether a PIC loader or avrdude runs, and for avrdude the port is first
 * probed to pick the bootloader baud rate. The external tool runs with redirected output, which
 * two static handlers collect on reader threads into shared text and a progress value guarded by
 * one lock. UpdateFrom, on the calling UI thread, drains that text into a ProgressDialog every 100
 * ms while the tool runs and afterwards, until the dialog's fCancel flag is set.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Security.Cryptography;
using PCCMON;

namespace PCCMON
{
    class Updater
    {

        /// <summary>
        /// Output waiting to be shown; the handlers append to it and the polling loops in
        /// UpdateFrom take and clear it, always under oAppendLock.
        /// </summary>
        static private string strToAppend = "";
        static private readonly object oAppendLock = new object();
        /// <summary>
        /// Percentage for the progress bar; set by the handlers from phrases in tool output and
        /// copied to the bar only when new text is drained.
        /// </summary>
        static private Int32 iProgress = 0;

        internal static bool GetFirmwareList(ListView oListView)
        {
            return false;
        }

        /// <summary>
        /// Called for each stdout and stderr line of the avrdude process, possibly on two threads
        /// at once, which is why it shares the lock with UpdateFrom.
        /// </summary>
        internal static void DataReceivedHandler(object oProcess, DataReceivedEventArgs oArgs)
        {
            lock (oAppendLock)
            {
                // Empty lines and the null that ends a stream are skipped, so they neither add
                // text nor change progress.
                if (!String.IsNullOrEmpty(oArgs.Data))
                {
                    strToAppend += (oArgs.Data + "\r\n");
                    // The replacement runs over all text still pending, not only the new line.
                    strToAppend = strToAppend.Replace("tmp", "pcu");

                    // The first matching phrase sets a fixed percentage; lines matching none keep
                    // the last value. Example: a line containing "writing flash" sets 60, which
                    // stays until "reading on-chip" sets 90.
                    if (oArgs.Data.Contains("ready to accept"))
                    {
                        iProgress = 25;
                    }
                    else if (oArgs.Data.Contains("erasing chip"))
                    {
                        iProgress = 40;
                    }
                    else if (oArgs.Data.Contains("writing flash"))
                    {
                        iProgress = 60;
                    }
                    else if (oArgs.Data.Contains("reading on-chip"))
                    {
                        iProgress = 90;
                    }
                    else if (oArgs.Data.Contains("done."))
                    {
                        iProgress = 100;
                    }
                }
            }
        }

        
        /// <summary>
        /// Same collecting as DataReceivedHandler, keyed to the PIC loader's phrases.
        /// </summary>
        internal static void DataReceivedHandlerPIC(object oProcess, DataReceivedEventArgs oArgs)
        {
            lock (oAppendLock)
            {
                if (!String.IsNullOrEmpty(oArgs.Data))
                {
                    strToAppend += (oArgs.Data + "\r\n");
                    strToAppend = strToAppend.Replace("tmp", "pcu");

                    if (oArgs.Data.Contains("Device File"))
                    {
                        iProgress = 5;
                    }
                    else if (oArgs.Data.Contains("Reading HexFile"))
                    {
                        iProgress = 10;
                    }
                    else if (oArgs.Data.Contains("Programming Device"))
                    {
                        iProgress = 20;
                    }
                    else if (oArgs.Data.Contains("Verifying."))
                    {
                        iProgress = 60;
                    }
                    else if (oArgs.Data.Contains("Mem Address:"))
                    {
                        // Each matching line moves progress up by one from the 60 set at
                        // "Verifying.".
                        iProgress++;
                    } 
                    else if (oArgs.Data.Contains("Done."))
                    {
                        iProgress = 100;
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts strName into strDest with a Rijndael decryptor built from the local key and IV
        /// arrays and the class defaults for mode and padding; read and decryption errors propagate
        /// to the caller.
        /// </summary>
        private static void DecryptFile(string strName, string strDest, out bool fIsPicFile)
        {
            byte[] EncryptionKey = new byte[32];
            byte[] initVector = new byte[16];
            byte[] buffer = new byte[1024];
            int length;
            // Offset in the first chunk where writing starts; 8 skips the header when it is
            // present.
            int iDecryptStart = 8;
            fIsPicFile = true;


            byte[] HEADER = { 36, 80, 73, 67, 49, 48, 48, 35 };
            RijndaelManaged RMCrypto = new RijndaelManaged();
                    // decrypt file            
            ICryptoTransform ct = RMCrypto.CreateDecryptor(EncryptionKey, initVector);

            // The streams are closed also when the file does not decrypt.
            using (FileStream fs = new FileStream(strName, FileMode.Open))
            using (FileStream fw = new FileStream(strDest, FileMode.Create))
            using (CryptoStream cs = new CryptoStream(fs, ct, CryptoStreamMode.Read))
            {
                length = cs.Read(buffer, 0, buffer.Length);

                // Only the first decrypted chunk of up to 1024 bytes is checked against the 8-byte
                // header; a full match keeps fIsPicFile true.
                for (int i = 0; i < HEADER.Length; i++)
                {
                    if (buffer[i] != HEADER[i])
                    {
                        // Without the header the file goes to the avrdude path and is written from
                        // its first byte.
                        fIsPicFile = false;
                        iDecryptStart = 0;
                        break;
                    }
                }

                // Copies chunks until Read returns 0; resetting iDecryptStart after the first
                // chunk means only that chunk is trimmed.
                while (length != 0)
                {
                    fw.Write(buffer, iDecryptStart, length-iDecryptStart);
                    length = cs.Read(buffer, 0, buffer.Length);
                    iDecryptStart = 0;
                }
            }
        }

        /// <summary>
        /// Returns false only when decryption fails; otherwise it returns true whether the tool
        /// succeeds, fails or never runs, the outcome appearing only in the dialog. It blocks until
        /// the dialog's fCancel flag is set.
        /// </summary>
        internal static bool UpdateFrom(string strPath, string strPort)
        {
            System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
            ProgressDialog oProgressDlg = new ProgressDialog();
            // GetTempFileName creates the file, so it is deleted both on the decryption failure
            // path and after the tool finishes.
            string strTempFile = Path.GetTempFileName();
            bool fIsPicFile = false;

            SerialPort xPort = new SerialPort(strPort);

            Int32 iSpeed = 57600;
            bool fUseOld = false;
            bool fAbort = false;

            try
            {
                DecryptFile(strPath, strTempFile, out fIsPicFile);
            }
            catch (Exception)
            {
                // The partly written temp file is removed before reporting; this catch covers any
                // exception from DecryptFile.
                File.Delete(strTempFile);
                MessageBox.Show("Fehler: Die augewählte Datei ist keine gültige SOLMEVIA-Update-Datei.");
                return false;
            }

            // Resets the shared static progress, which may still hold the previous run's last
            // value.
            iProgress = 5;
            oProgressDlg.labelProgress.Text = "Führe Softwareupdate durch...";
            oProgressDlg.progressBar1.Value = iProgress;
            oProgressDlg.SetupAndShow();
            oProgressDlg.Update();
            // DoEvents lets the dialog paint, because the whole update runs on the calling thread.
            Application.DoEvents();

            myProcess.StartInfo.UseShellExecute = false;

            if (fIsPicFile)
            {
                myProcess.StartInfo.FileName = "PicLoader3.exe";
                // The temp path is quoted so a path with spaces stays one argument; the working
                // directory is the application's folder.
                myProcess.StartInfo.Arguments = strPort + " \"" + strTempFile + "\"";
                myProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            }
            else
            {
                oProgressDlg.textProgress.AppendText("Probing Bootloader...\n");
                oProgressDlg.textProgress.Update();
                oProgressDlg.Update();
                Application.DoEvents();

                // Try to check if new 115kBaud bootloader is running
                try
                {
                    int iRetry = 0;
                    // Up to 10 probe rounds alternate between 57600 and 115200 baud until a reply
                    // is seen or the user cancels. Example: round 0 at 57600 gets no reply and
                    // switches to 115200; if round 1 answers, fUseOld is set and 115200 is kept.
                    while ((iRetry < 10) && !fUseOld)
                    {
                        if (xPort.IsOpen)
                        {
                            xPort.Close();
                        }
                        xPort.ReadBufferSize = 16384;
                        xPort.ReadTimeout = 5000;
                        xPort.WriteTimeout = -1;
                        xPort.Handshake = Handshake.None;
                        xPort.StopBits = StopBits.One;
                        xPort.DataBits = 8;
                        xPort.DtrEnable = false;
                        xPort.RtsEnable = false;
                        xPort.BaudRate = iSpeed; //Correct baud rate for probe action
                        xPort.Open();
                        // DTR and RTS are raised for 50 ms and dropped, then 200 ms pass before
                        // the input buffer is emptied, so bytes received during the pulse are not
                        // read as a reply.
                        xPort.DtrEnable = true;
                        xPort.RtsEnable = true;
                        System.Threading.Thread.Sleep(50);
                        xPort.DtrEnable = false;
                        xPort.RtsEnable = false;
                        System.Threading.Thread.Sleep(200);
                        xPort.DiscardInBuffer();
                        xPort.Write(new byte[]{0x30, 0x20}, 0, 2); //Send probe sync packet
                        xPort.BaseStream.Flush();
                        System.Threading.Thread.Sleep(50);
                        int i = 0;
                        byte bLast = 0;
                        // Polls up to 400 times, sleeping 1 ms whenever nothing is waiting, for a
                        // 0x14 byte directly followed by 0x10; any other byte only updates bLast.
                        while ((i < 400)  && !fUseOld)
                        {
                            if (xPort.BytesToRead > 0)
                            {
                                byte b = (byte)xPort.ReadByte();
                                if ((bLast == 0x14) && (b == 0x10))
                                {
                                    fUseOld = true;
                                }
                                else
                                {
                                    bLast = b;
                                }
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(1);
                            }
                            Application.DoEvents();

                            i++;
                        }
                        // Speed toggles only when no reply came, so a successful round leaves
                        // iSpeed at the rate that answered.
                        if (!fUseOld)
                        {
                            if (iSpeed == 57600)
                            {
                                iSpeed = 115200;
                            } else {
                                iSpeed = 57600;
                            }
                        }
                        System.Threading.Thread.Sleep(50);
                        xPort.Close();
                        iRetry++;
                        // Cancelling between rounds sets fAbort, so the tool is never started.
                        if (oProgressDlg.fCancel)
                        {
                            fAbort = true;
                            break;
                        }
                    }
                    // If every round failed, avrdude still runs at 57600.
                    if (!fUseOld)
                    {
                        iSpeed = 57600;
                    }

                    myProcess.StartInfo.FileName = "avrdude.exe";
                    // The port is passed in the \\.\ device form, and only the temp file's name is
                    // given because the working directory is set to its folder next.
                    myProcess.StartInfo.Arguments = "-v -v  -p m328p -P \\\\.\\" + strPort + " -c stk500v1 -b " + iSpeed.ToString() + " -F -u -U flash:w:" + Path.GetFileName(strTempFile);
                    myProcess.StartInfo.WorkingDirectory = Path.GetDirectoryName(strTempFile);

                    oProgressDlg.textProgress.AppendText("Using " + iSpeed.ToString() + " Bootloader\n");
                    oProgressDlg.textProgress.Update();
                    oProgressDlg.Update();
                    Application.DoEvents();
                }
                catch (Exception exc)
                {
                    // Any port error ends probing, shows its message with a red label, and fAbort
                    // keeps the tool from running.
                    xPort.Close();
                    oProgressDlg.labelProgress.Text = "Das Update ist fehlgeschlagen!";
                    oProgressDlg.labelProgress.ForeColor = System.Drawing.Color.Red;
                    oProgressDlg.textProgress.AppendText(exc.Message);
                    oProgressDlg.textProgress.Update();
                    oProgressDlg.Update();
                    Application.DoEvents();
                    fAbort = true;
                }
            }

            // When aborted, no process starts, but the temp file is still deleted and the dialog
            // still waits below to be closed.
            if (!fAbort)
            {
                // Redirection with UseShellExecute off is what makes the Data events fire; each
                // tool gets its own handler for both streams.
                myProcess.StartInfo.CreateNoWindow = true;
                myProcess.StartInfo.RedirectStandardOutput = true;
                myProcess.StartInfo.RedirectStandardError = true;
                if (fIsPicFile)
                {
                    myProcess.OutputDataReceived += new DataReceivedEventHandler(DataReceivedHandlerPIC);
                    myProcess.ErrorDataReceived += new DataReceivedEventHandler(DataReceivedHandlerPIC);
                }else {
                    myProcess.OutputDataReceived += new DataReceivedEventHandler(DataReceivedHandler);
                    myProcess.ErrorDataReceived += new DataReceivedEventHandler(DataReceivedHandler);
                }
                myProcess.Start();
                // Asynchronous reading begins only after Start and feeds the handlers on
                // background threads.
                myProcess.BeginOutputReadLine();
                myProcess.BeginErrorReadLine();

                // Drains pending text about every 100 ms while the tool runs; the progress bar
                // value changes only when new text arrived.
                while (!myProcess.HasExited)
                {
                    lock (oAppendLock)
                    {
                        if (strToAppend.Length > 0)
                        {
                            oProgressDlg.textProgress.AppendText(strToAppend);
                            strToAppend = "";
                            oProgressDlg.progressBar1.Value = iProgress;
                        }
                    }

                    oProgressDlg.textProgress.Update();
                    oProgressDlg.progressBar1.Update();
                    oProgressDlg.Update();
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }

                // Exit code 0 is the only success condition.
                if (myProcess.ExitCode == 0)
                {
                    oProgressDlg.labelProgress.Text = "Das Update war erfolgreich!";
                    oProgressDlg.labelProgress.ForeColor = System.Drawing.Color.DarkGreen;
                }
                else
                {
                    oProgressDlg.labelProgress.Text = "Das Update ist fehlgeschlagen!";
                    oProgressDlg.labelProgress.ForeColor = System.Drawing.Color.Red;
                }
            }

            File.Delete(strTempFile);
            oProgressDlg.buttonCancel.Text = "Schließen";

            // Keeps draining after the process exits, so late lines still appear, until the
            // dialog's fCancel flag is set.
            while (!oProgressDlg.fCancel)
            {
                lock (oAppendLock)
                {
                    if (strToAppend.Length > 0)
                    {
                        oProgressDlg.textProgress.AppendText(strToAppend);
                        strToAppend = "";
                        oProgressDlg.progressBar1.Value = iProgress;
                    }
                }

                oProgressDlg.textProgress.Update();
                oProgressDlg.progressBar1.Update();
                oProgressDlg.Update();
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }

            oProgressDlg.Done();

            // Async reads were begun only when the process ran, so cancelling them is skipped on
            // abort, where it would throw InvalidOperationException.
            if (!fAbort)
            {
                myProcess.CancelErrorRead();
                myProcess.CancelOutputRead();
            }

            return true;
        }
    }
}
