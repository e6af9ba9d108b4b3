/*
 * Tests Updater.UpdateFrom from start to finish: update files are built by encrypting text with
 * RijndaelManaged and passed to UpdateFrom with the CopterLink's port, and the outcome is read
 * from the last message Manager collected. A plain text file must make UpdateFrom return false and
 * leave one message.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace PCCMON.Tests
{
    public class UpdateTests
    {
        // 16 bytes at address 0 and the end record
        const string HEX = ":100000000C9434000C9446000C9446000C9446006A\r\n:00000001FF\r\n";

        /// <summary>
        /// A .pcu file as Updater reads it: Rijndael (AES-256-CBC) with a zero key and IV.
        /// </summary>
        static string Pcu(string strName, string strContent)
        {
            string strFile = Repo.Temp(strName);
            using (RijndaelManaged oRijndael = new RijndaelManaged())
            using (ICryptoTransform oEncryptor = oRijndael.CreateEncryptor(new byte[32], new byte[16]))
            {
                // The ASCII text is encrypted in a single TransformFinalBlock call, which also
                // adds the padding, so the file length is a multiple of 16 bytes.
                byte[] abPlain = Encoding.ASCII.GetBytes(strContent);
                File.WriteAllBytes(strFile, oEncryptor.TransformFinalBlock(abPlain, 0, abPlain.Length));
            }
            return strFile;
        }

        static string Update(string strFile, CopterLink oLink, Manager oManager)
        {
            string strPath = Environment.GetEnvironmentVariable("PATH");
            // PATH is prefixed with the repository's stubs directory so that programs Updater
            // starts are looked up there first; the StartsWith check keeps repeated calls from
            // adding the prefix again.
            if (!strPath.StartsWith(Repo.Path("stubs")))
                Environment.SetEnvironmentVariable("PATH", Repo.Path("stubs") + ":" + strPath);
            Updater.UpdateFrom(strFile, oLink.Port);
            // Gives null when Manager collected no message.
            return oManager.Messages.LastOrDefault();
        }

        [Fact]
        public void AvrFirmwareIsFlashedThroughAvrdude()
        {
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                Assert.Equal("Das Update war erfolgreich!", Update(Pcu("avr.pcu", HEX), oLink, oManager));
            }
        }

        [Fact]
        public void PicFirmwareRunsThroughPicLoaderAndAFileThatIsNoHexFails()
        {
            using (CopterLink oLink = new CopterLink())
            using (Manager oManager = new Manager())
            {
                Assert.Equal("Das Update war erfolgreich!", Update(Pcu("pic.pcu", "$PIC100#" + HEX), oLink, oManager));
                // The same prefix followed by text with no hex records must end in the failure
                // message.
                Assert.Equal("Das Update ist fehlgeschlagen!", Update(Pcu("pic-bad.pcu", "$PIC100#no hex file\r\n"), oLink, oManager));
            }
        }

        [Fact]
        public void AFileThatIsNoPcuIsRefused()
        {
            string strFile = Repo.Temp("plain.pcu");
            File.WriteAllText(strFile, "no update file");
            using (Manager oManager = new Manager())
            {
                // Plain text that is not an encrypted update must make UpdateFrom return false,
                // and Assert.Single requires exactly one message.
                Assert.False(Updater.UpdateFrom(strFile, "/dev/null"));
                Assert.Contains("keine gültige SOLMEVIA-Update-Datei", Assert.Single(oManager.Messages));
            }
        }
    }
}
