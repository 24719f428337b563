// Stand-in for the GRV11 library on Mesa: the control draws with an OSMesa context on a
// buffer of its client size and copies each finished frame to the screen.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GRV11
{
    public class GRControl : UserControl
    {
        public delegate void DelegateOpenGLStarted(GRControl grControl);

        public event DelegateOpenGLStarted OpenGLStarted;

        const int OSMESA_BGRA = 0x1;

        GR m_gr;
        IntPtr m_context;
        IntPtr m_buffer;
        Size m_bufferSize;

        public GRControl()
        {
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.Selectable, true);
        }

        public GR GetGR()
        {
            return m_gr;
        }

        public IntPtr GetHDC()
        {
            return Handle;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (m_context != IntPtr.Zero) return;
            m_context = GR.Native.OSMesaCreateContextExt(OSMESA_BGRA, 24, 0, 0, IntPtr.Zero);
            if (m_context == IntPtr.Zero) return;
            m_gr = new GR(this);
            MakeCurrent();
            if (OpenGLStarted != null) OpenGLStarted(this);
        }

        protected override void OnResize(EventArgs e)
        {
            if (m_context != IntPtr.Zero) MakeCurrent();
            base.OnResize(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// The buffer follows the client size; the context keeps its lists and textures.
        /// </summary>
        void MakeCurrent()
        {
            Size size = new Size(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
            if (size != m_bufferSize)
            {
                if (m_buffer != IntPtr.Zero) Marshal.FreeHGlobal(m_buffer);
                m_buffer = Marshal.AllocHGlobal(size.Width * size.Height * 4);
                m_bufferSize = size;
            }
            GR.Native.OSMesaMakeCurrent(m_context, m_buffer, GR.GL_UNSIGNED_BYTE, size.Width, size.Height);
        }

        /// <summary>
        /// Copies the buffer, stored bottom-up, to the screen; alpha is ignored.
        /// </summary>
        internal void ShowFrame()
        {
            using (Bitmap frame = GRSupport.ToBitmap(m_buffer, m_bufferSize.Width, m_bufferSize.Height))
            using (Graphics g = CreateGraphics())
            {
                g.DrawImageUnscaled(frame, 0, 0);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (m_buffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(m_buffer);
                m_buffer = IntPtr.Zero;
            }
            base.Dispose(disposing);
        }
    }
}
