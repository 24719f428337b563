// Stand-in for the GRV11 library on Mesa: every gl call goes to Mesa's off-screen OpenGL
// (libOSMesa.so.8 exports the gl functions), the glu calls to libGLU.so.1.
using System;
using System.Runtime.InteropServices;

namespace GRV11
{
    /// <summary>
    /// OpenGL calls of one GRControl. The control's context must be current.
    /// </summary>
    public class GR
    {
        const string GL = "libOSMesa.so.8";
        const string GLU = "libGLU.so.1";

        public const int GL_TRUE = 1;
        public const int GL_ZERO = 0;
        public const int GL_POINTS = 0x0000;
        public const int GL_QUADS = 0x0007;
        public const int GL_DEPTH_BUFFER_BIT = 0x00000100;
        public const int GL_COLOR_BUFFER_BIT = 0x00004000;
        public const int GL_SRC_ALPHA = 0x0302;
        public const int GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const int GL_FRONT_AND_BACK = 0x0408;
        public const int GL_CCW = 0x0901;
        public const int GL_CULL_FACE = 0x0B44;
        public const int GL_DEPTH_TEST = 0x0B71;
        public const int GL_VIEWPORT = 0x0BA2;
        public const int GL_MODELVIEW_MATRIX = 0x0BA6;
        public const int GL_PROJECTION_MATRIX = 0x0BA7;
        public const int GL_BLEND = 0x0BE2;
        internal const int GL_UNPACK_ALIGNMENT = 0x0CF5;
        internal const int GL_PACK_ALIGNMENT = 0x0D05;
        public const int GL_TEXTURE_1D = 0x0DE0;
        public const int GL_UNSIGNED_BYTE = 0x1401;
        public const int GL_UNSIGNED_INT = 0x1405;
        public const int GL_FLOAT = 0x1406;
        public const int GL_COMPILE = 0x1300;
        public const int GL_MODELVIEW = 0x1700;
        public const int GL_PROJECTION = 0x1701;
        public const int GL_RGB = 0x1907;
        public const int GL_POINT = 0x1B00;
        public const int GL_LINE = 0x1B01;
        public const int GL_FILL = 0x1B02;
        public const int GL_NEAREST = 0x2600;
        public const int GL_LINEAR = 0x2601;
        public const int GL_TEXTURE_MAG_FILTER = 0x2800;
        public const int GL_TEXTURE_MIN_FILTER = 0x2801;
        public const int GL_VERTEX_ARRAY = 0x8074;
        public const int GL_TEXTURE_COORD_ARRAY = 0x8078;
        internal const int GL_BGRA = 0x80E1;

        GRControl m_control;
        // Client arrays stay pinned until replaced, as glDrawElements reads them later.
        GCHandle m_vertexArray;
        GCHandle m_texCoordArray;

        internal GR(GRControl control)
        {
            m_control = control;
        }

        public void glBegin(int mode) { Native.glBegin(mode); }
        public void glEnd() { Native.glEnd(); }
        public void glBindTexture(int target, int texture) { Native.glBindTexture(target, texture); }
        public void glBlendFunc(int sfactor, int dfactor) { Native.glBlendFunc(sfactor, dfactor); }
        public void glCallList(int list) { Native.glCallList(list); }
        public void glClear(int mask) { Native.glClear(mask); }
        public void glClearColor(float r, float g, float b, float a) { Native.glClearColor(r, g, b, a); }
        public void glColor3ub(byte r, byte g, byte b) { Native.glColor3ub(r, g, b); }
        public void glColor4f(float r, float g, float b, float a) { Native.glColor4f(r, g, b, a); }
        public void glColor4ub(byte r, byte g, byte b, byte a) { Native.glColor4ub(r, g, b, a); }
        public void glEnable(int cap) { Native.glEnable(cap); }
        public void glDisable(int cap) { Native.glDisable(cap); }
        public void glEnableClientState(int array) { Native.glEnableClientState(array); }
        public void glDisableClientState(int array) { Native.glDisableClientState(array); }
        public void glDrawElements(int mode, int count, int type, int[] indices) { Native.glDrawElements(mode, count, type, indices); }
        public void glNewList(int list, int mode) { Native.glNewList(list, mode); }
        public void glEndList() { Native.glEndList(); }
        public void glFrontFace(int mode) { Native.glFrontFace(mode); }
        public int glGenLists(int range) { return Native.glGenLists(range); }
        public void glGenTextures(int n, int[] textures) { Native.glGenTextures(n, textures); }
        public void glGetDoublev(int pname, double[] data) { Native.glGetDoublev(pname, data); }
        public void glGetIntegerv(int pname, int[] data) { Native.glGetIntegerv(pname, data); }
        public int glGetError() { return Native.glGetError(); }
        public int glIsEnabled(int cap) { return Native.glIsEnabled(cap); }
        public void glLineWidth(float width) { Native.glLineWidth(width); }
        public void glPointSize(float size) { Native.glPointSize(size); }
        public void glLoadIdentity() { Native.glLoadIdentity(); }
        public void glMatrixMode(int mode) { Native.glMatrixMode(mode); }
        public void glMultMatrixf(float[] m) { Native.glMultMatrixf(m); }
        public void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar) { Native.glOrtho(left, right, bottom, top, zNear, zFar); }
        public void glPolygonMode(int face, int mode) { Native.glPolygonMode(face, mode); }
        public void glPushMatrix() { Native.glPushMatrix(); }
        public void glPopMatrix() { Native.glPopMatrix(); }
        public void glRasterPos2i(int x, int y) { Native.glRasterPos2i(x, y); }
        public void glReadPixels(int x, int y, int width, int height, int format, int type, byte[] pixels) { Native.glReadPixels(x, y, width, height, format, type, pixels); }
        public void glTexCoord1f(float s) { Native.glTexCoord1f(s); }
        public void glTexImage1D(int target, int level, int internalFormat, int width, int border, int format, int type, byte[] pixels) { Native.glTexImage1D(target, level, internalFormat, width, border, format, type, pixels); }
        public void glTexParameterf(int target, int pname, float param) { Native.glTexParameterf(target, pname, param); }
        public void glTranslatef(float x, float y, float z) { Native.glTranslatef(x, y, z); }
        public void glVertex2i(int x, int y) { Native.glVertex2i(x, y); }
        public void glVertex3f(float x, float y, float z) { Native.glVertex3f(x, y, z); }
        public void glViewport(int x, int y, int width, int height) { Native.glViewport(x, y, width, height); }

        public void glVertexPointer(int size, int type, int stride, float[] pointer)
        {
            Native.glVertexPointer(size, type, stride, Pin(ref m_vertexArray, pointer));
        }

        public void glTexCoordPointer(int size, int type, int stride, float[] pointer)
        {
            Native.glTexCoordPointer(size, type, stride, Pin(ref m_texCoordArray, pointer));
        }

        public string gluErrorString(int error)
        {
            return Marshal.PtrToStringAnsi(Native.gluErrorString(error));
        }

        public int gluUnProject(double winX, double winY, double winZ, double[] model, double[] proj, int[] view,
            ref double objX, ref double objY, ref double objZ)
        {
            return Native.gluUnProject(winX, winY, winZ, model, proj, view, out objX, out objY, out objZ);
        }

        /// <summary>
        /// Shows the finished frame on the control.
        /// </summary>
        public void wglSwapBuffers(IntPtr hdc)
        {
            // The hdc argument goes unused here, whereas a real WGL buffer swap presents the back
            // buffer of that device context; glFinish first makes the off-screen rendering
            // complete, so the copied buffer holds the whole frame.
            Native.glFinish();
            m_control.ShowFrame();
        }

        static IntPtr Pin(ref GCHandle handle, float[] array)
        {
            if (handle.IsAllocated) handle.Free();
            handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            return handle.AddrOfPinnedObject();
        }

        internal static class Native
        {
            [DllImport(GL)] public static extern void glBegin(int mode);
            [DllImport(GL)] public static extern void glEnd();
            [DllImport(GL)] public static extern void glBindTexture(int target, int texture);
            [DllImport(GL)] public static extern void glBitmap(int width, int height, float xorig, float yorig, float xmove, float ymove, byte[] bitmap);
            [DllImport(GL)] public static extern void glBlendFunc(int sfactor, int dfactor);
            [DllImport(GL)] public static extern void glCallList(int list);
            [DllImport(GL)] public static extern void glClear(int mask);
            [DllImport(GL)] public static extern void glClearColor(float r, float g, float b, float a);
            [DllImport(GL)] public static extern void glColor3ub(byte r, byte g, byte b);
            [DllImport(GL)] public static extern void glColor4f(float r, float g, float b, float a);
            [DllImport(GL)] public static extern void glColor4ub(byte r, byte g, byte b, byte a);
            [DllImport(GL)] public static extern void glEnable(int cap);
            [DllImport(GL)] public static extern void glDisable(int cap);
            [DllImport(GL)] public static extern void glEnableClientState(int array);
            [DllImport(GL)] public static extern void glDisableClientState(int array);
            [DllImport(GL)] public static extern void glDrawElements(int mode, int count, int type, int[] indices);
            [DllImport(GL)] public static extern void glNewList(int list, int mode);
            [DllImport(GL)] public static extern void glEndList();
            [DllImport(GL)] public static extern void glFinish();
            [DllImport(GL)] public static extern void glFrontFace(int mode);
            [DllImport(GL)] public static extern int glGenLists(int range);
            [DllImport(GL)] public static extern void glGenTextures(int n, [Out] int[] textures);
            [DllImport(GL)] public static extern void glGetDoublev(int pname, [Out] double[] data);
            [DllImport(GL)] public static extern void glGetIntegerv(int pname, [Out] int[] data);
            [DllImport(GL)] public static extern int glGetError();
            [DllImport(GL)] public static extern byte glIsEnabled(int cap);
            [DllImport(GL)] public static extern void glLineWidth(float width);
            [DllImport(GL)] public static extern void glPointSize(float size);
            [DllImport(GL)] public static extern void glLoadIdentity();
            [DllImport(GL)] public static extern void glMatrixMode(int mode);
            [DllImport(GL)] public static extern void glMultMatrixf(float[] m);
            [DllImport(GL)] public static extern void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar);
            [DllImport(GL)] public static extern void glPixelStorei(int pname, int param);
            [DllImport(GL)] public static extern void glPolygonMode(int face, int mode);
            [DllImport(GL)] public static extern void glPushMatrix();
            [DllImport(GL)] public static extern void glPopMatrix();
            [DllImport(GL)] public static extern void glRasterPos2i(int x, int y);
            [DllImport(GL)] public static extern void glReadPixels(int x, int y, int width, int height, int format, int type, [Out] byte[] pixels);
            [DllImport(GL)] public static extern void glTexCoord1f(float s);
            [DllImport(GL)] public static extern void glTexImage1D(int target, int level, int internalFormat, int width, int border, int format, int type, byte[] pixels);
            [DllImport(GL)] public static extern void glTexParameterf(int target, int pname, float param);
            [DllImport(GL)] public static extern void glTranslatef(float x, float y, float z);
            [DllImport(GL)] public static extern void glVertex2i(int x, int y);
            [DllImport(GL)] public static extern void glVertex3f(float x, float y, float z);
            [DllImport(GL)] public static extern void glViewport(int x, int y, int width, int height);
            [DllImport(GL)] public static extern void glVertexPointer(int size, int type, int stride, IntPtr pointer);
            [DllImport(GL)] public static extern void glTexCoordPointer(int size, int type, int stride, IntPtr pointer);
            [DllImport(GL)] public static extern IntPtr OSMesaCreateContextExt(int format, int depthBits, int stencilBits, int accumBits, IntPtr sharelist);
            [DllImport(GL)] public static extern byte OSMesaMakeCurrent(IntPtr ctx, IntPtr buffer, int type, int width, int height);
            [DllImport(GLU)] public static extern IntPtr gluErrorString(int error);
            [DllImport(GLU)] public static extern int gluUnProject(double winX, double winY, double winZ, double[] model, double[] proj, int[] view,
                out double objX, out double objY, out double objZ);
        }
    }
}
