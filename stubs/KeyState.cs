// Stand-in for the keyboard state that Windows hands a program at its start. Under Mono,
// Control.ModifierKeys answers from Mono's own key-state table, which only key events delivered
// to its windows fill, so a Ctrl held while the program starts is not seen. This starts the
// program (PCCMON.exe) in a domain of its own, as `mono PCCMON.exe` would run it, and puts Ctrl
// into that table first when the X server reports a Control key held (XQueryKeymap); once the
// window is up (the first idle of its message loop) Ctrl is taken out again.
//   usage: mono KeyState.exe PCCMON.exe
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

static class KeyState
{
    const int XK_Control_L = 0xFFE3;
    const int XK_Control_R = 0xFFE4;
    const int VK_CONTROL = 0x11;

    [DllImport("libX11")]
    static extern IntPtr XOpenDisplay(IntPtr pName);
    [DllImport("libX11")]
    static extern int XQueryKeymap(IntPtr pDisplay, byte[] abKeys);
    [DllImport("libX11")]
    static extern byte XKeysymToKeycode(IntPtr pDisplay, IntPtr iKeysym);
    [DllImport("libX11")]
    static extern int XCloseDisplay(IntPtr pDisplay);

    static int Main(string[] astrArgs)
    {
        string strProgram = Path.GetFullPath(astrArgs[0]);
        AppDomainSetup oSetup = new AppDomainSetup();
        oSetup.ApplicationBase = Path.GetDirectoryName(strProgram);
        oSetup.ConfigurationFile = strProgram + ".config";
        AppDomain oDomain = AppDomain.CreateDomain(Path.GetFileName(strProgram), null, oSetup);
        if (ControlHeld())
            oDomain.DoCallBack(PressControl);
        return oDomain.ExecuteAssembly(strProgram);
    }

    /// <summary>
    /// True when the X server's keymap has a Control key down.
    /// </summary>
    static bool ControlHeld()
    {
        IntPtr pDisplay = XOpenDisplay(IntPtr.Zero);
        if (pDisplay == IntPtr.Zero)
            return false;
        byte[] abKeys = new byte[32];
        XQueryKeymap(pDisplay, abKeys);
        bool fHeld = false;
        foreach (int iKeysym in new int[] { XK_Control_L, XK_Control_R })
        {
            int iKeycode = XKeysymToKeycode(pDisplay, (IntPtr)iKeysym);
            if (iKeycode != 0 && (abKeys[iKeycode / 8] & (1 << (iKeycode % 8))) != 0)
                fHeld = true;
        }
        XCloseDisplay(pDisplay);
        return fHeld;
    }

    /// <summary>
    /// Runs in the program's domain: Ctrl into Mono's key-state table (the one its X11 keyboard
    /// fills from key events), out again at the first idle.
    /// </summary>
    static void PressControl()
    {
        Keys enUnused = Control.ModifierKeys;   // starts Mono's X11 driver and its keyboard
        Type oX11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
        object oKeyboard = oX11.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        byte[] abTable = (byte[])oKeyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oKeyboard);
        abTable[VK_CONTROL] |= 0x80;

        EventHandler fnRelease = null;
        fnRelease = delegate
        {
            Application.Idle -= fnRelease;
            abTable[VK_CONTROL] &= 0x7F;
        };
        Application.Idle += fnRelease;
    }
}
