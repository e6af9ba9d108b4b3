// Stand-in for OpenTK.GLControl, which the served OpenTK 2.0.0 package does not hold. It makes a
// real OpenTK GraphicsContext on its own X11 window (Mono's WinForms under X11), so that the GL
// calls of the form draw into this control.
using System;
using System.Reflection;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Platform;

namespace OpenTK
{
    public class GLControl : UserControl
    {
        private IGraphicsContext oContext;
        private IWindowInfo oWindowInfo;

        public GLControl()
        {
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = false;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            Type oX11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            IntPtr pDisplay = (IntPtr)GetStaticField(oX11, "DisplayHandle");
            IntPtr pRoot = (IntPtr)GetStaticField(oX11, "RootWindow");
            int iScreen = (int)GetStaticField(oX11, "ScreenNo");

            oWindowInfo = Utilities.CreateX11WindowInfo(pDisplay, iScreen, Handle, pRoot, IntPtr.Zero);
            oContext = new GraphicsContext(GraphicsMode.Default, oWindowInfo);
            oContext.MakeCurrent(oWindowInfo);
            ((IGraphicsContextInternal)oContext).LoadAll();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (oContext != null)
            {
                oContext.Dispose();
                oContext = null;
            }
            base.OnHandleDestroyed(e);
        }

        private static object GetStaticField(Type oType, string strName)
        {
            return oType.GetField(strName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
        }

        public void MakeCurrent()
        {
            oContext.MakeCurrent(oWindowInfo);
        }

        public void SwapBuffers()
        {
            oContext.SwapBuffers();
        }
    }
}
