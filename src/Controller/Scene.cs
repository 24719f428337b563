/*
 * Keeps one shared controller that links a GRControl's keyboard and mouse input to a SceneView, an
 * OpenGL renderer and the current Construction. Key presses, drags and wheel turns become rotate,
 * pan, zoom, mouse-action and nearest-vertex commands. These command objects are created once and
 * reused: each is rebound with BindParams before a CanExecute check or CreateCommandAndExecute.
 * During a drag the view is changed directly on each move, and the finished drag is sent as one
 * command when the button is released. MouseDown, MouseMove and MouseUp share a start point and an
 * accumulator for this. Setup also loads colour ramps from one-pixel-high bitmaps and parses zoom
 * levels from a resource string.
 */
namespace Temper.Controller {
    using Temper.Commands;
    using Temper.Model;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using System.Collections;
    using System.Drawing;
    using System.Collections.Generic;
    using Temper.View;
    using Temper.ValneTix;
    using GRV11;

    /// <summary>
    /// Can only be built through Instance, since the constructor is private, so every caller shares
    /// one Scene and its single set of input handlers.
    /// </summary>
    public class Scene {
        /// <summary>
        /// Guards the lazy creation in Instance, so two threads calling it at once still get the
        /// same Scene.
        /// </summary>
        private static object m_lock = new object();
        private SceneView m_view;
        private Construction m_construction;

        /// <summary>
        /// Информация о шагах измения масштаба
        /// </summary>
        private SceneView.ZoomLevelInfo[] m_ZoomLevelInfo;

        private static Scene m_instance;

        private CommandsStack m_MainCS;

        private OpenGL m_OpenGL;

        /// <summary>
        /// Client-coordinate cursor point where the current middle or right drag began. A right
        /// drag moves it forward on every MouseMove, so there it holds the previous sample instead.
        /// </summary>
        private Point m_mouseClientPositionStart;

        /// <summary>
        /// Camera position taken at middle-button press; pan offsets in MouseMove are measured from
        /// this snapshot, not from the live camera position.
        /// </summary>
        private Point3d m_CameraPositionStart;

        /// <summary>
        /// Sum of the incremental rotations applied during one right drag. It is cleared on
        /// right-button press and handed to the rotate command on release.
        /// </summary>
        private Point3d m_rotateAccum;

        private Point m_mouseClientRotateStart;

        // угол, при котором начали вращать модель
        private Point3d m_RotatePositionStart;

        /// <summary>
        /// These command objects live as long as the Scene and are rebound on every event, so their
        /// parameters reflect only the most recent BindParams call.
        /// </summary>
        private ConcreteCommandZoom m_CommandCheckerZoom;

        private CommandCheckerMoveToNearestVertex m_CommandCheckerMoveToNearestVertex;

        private ConcreteCommandRotate m_ConcreteCommandRotate;

        private ConcreteCommandPan m_ConcreteCommandPan;

        private ConcreteCommandDoMouseAction m_ConcreteCommandDoMouseAction;

        public event BoolParamHandler ViewChanged;

        public event EventHandler ConstructionChanged;

        private ToolStripStatusLabel tsDistance;

        private Scene(GRControl grControl) {
            try {
                // Probes the current culture's number format; the ZoomSteps values are parsed
                // later with the same culture. Group separators are not allowed, so a culture
                // whose decimal separator is not the comma throws FormatException: the user is
                // told and the process ends.
                float.Parse("1,2345", System.Globalization.NumberStyles.Float);
            }
            catch (FormatException) {
                System.Windows.Forms.MessageBox.Show("Eerors 53998. Необходимо установить разделитель между дробной и целой частями  ',' (запятая). ");
                // The process ends here with exit code 0, so Instance never returns a Scene under
                // a number format the zoom parsing cannot read.
                Environment.Exit(0);
            }
            // Order matters: the view must exist before the colour tables are written into it, and
            // input handlers are attached last so no event reaches a half-built Scene.
            try {
                this.m_CommandCheckerZoom = new ConcreteCommandZoom();
                this.m_CommandCheckerMoveToNearestVertex = new CommandCheckerMoveToNearestVertex();
                this.m_ConcreteCommandRotate = new ConcreteCommandRotate();
                this.m_ConcreteCommandPan = new ConcreteCommandPan();
                this.m_ConcreteCommandDoMouseAction = new ConcreteCommandDoMouseAction();
                // Goes through the View setter, which links the view back to this Scene and calls
                // AfterViewChanged with the previous view, null at this point.
                this.View = new SceneView(this);
                // Needs View already set, because it fills View.m_TexturesData.
                this.InitAllTemperatureColors();
                // Uses Convert.ToSingle under the current culture, which is why the separator
                // check above has to run first.
                this.InitZoomSteps();
                this.m_MainCS = new CommandsStack();
                // Until this assignment, CallRepaint finds m_OpenGL null and silently skips
                // repainting.
                this.m_OpenGL = new OpenGL(this, grControl);
                grControl.KeyDown += new KeyEventHandler(KeyDown);
                grControl.KeyUp += new KeyEventHandler(KeyUp);
                grControl.MouseDown += new MouseEventHandler(MouseDown);
                grControl.MouseUp += new MouseEventHandler(MouseUp);
                grControl.MouseMove += new MouseEventHandler(MouseMove);
                grControl.MouseWheel += new MouseEventHandler(MouseWheel);
            }
            catch (Exception ex) {
                // Any failure during setup, including ones from SceneView or OpenGL, reaches the
                // caller as BaseEcxeption.
                throw new BaseEcxeption(ex);
            }
        }


        /// <summary>
        /// реализация Singleton
        /// </summary>
        /// <returns></returns>
        public static Scene Instance(GRControl grControl) {
            // Only the first call builds the Scene; later calls return it and ignore their
            // grControl argument, so handlers stay attached to the first control only.
            lock (m_lock) {
                if (m_instance == null) {
                    m_instance = new Scene(grControl);
                }

                return m_instance;
            }
        }

        /// <summary>
        /// История комманд буфера
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public CommandsStack MainCS {
            get { return this.m_MainCS; }
        }


        public OpenGL OpenGL {
            get { return this.m_OpenGL; }
        }


        public SceneView View {
            get { return this.m_view; }
            set {
                try {
                    // Assigning the same instance does nothing, so AfterViewChanged runs only on a
                    // real change of view.
                    if (!ReferenceEquals(this.m_view, value)) {
                        // The previous view, possibly null, is kept so AfterViewChanged can
                        // receive it after the new view is linked to this Scene.
                        SceneView view = this.m_view;
                        this.m_view = value;
                        this.m_view.Scene = this;
                        this.m_view.AfterViewChanged(view);
                    }
                }
                catch (Exception ex) {
                    throw new BaseEcxeption(ex);
                }
            }
        }

        public Construction Construction {
            get { return this.m_construction; }
            set {
                try {
                    if (!ReferenceEquals(this.m_construction, value)) {
                        this.m_construction = value;
                        // для того чтобы новый объект присоединился к модели
                        this.View.ConstructionChanged();
                        // Raised only after View.ConstructionChanged returns, so subscribers run
                        // after the view has handled the new construction.
                        this.OnConstructionChanged(this, EventArgs.Empty);
                    }
                }
                catch (Exception ex) {
                    throw new BaseEcxeption(ex);
                }
            }
        }

        public SceneView.ZoomLevelInfo[] ZoomLevelInfo {
            get { return this.m_ZoomLevelInfo; }
        }

        protected void OnViewChanged(object sender, bool? value) {
            try {
                // A null value repaints as non-strong, while ViewChanged subscribers still receive
                // the nullable unchanged; the repaint always happens before the event is raised.
                this.CallRepaint(value.GetValueOrDefault(false));
                if (this.ViewChanged != null) {
                    this.ViewChanged(sender, value);
                }
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }


        protected void OnConstructionChanged(object sender, EventArgs e) {
            try {
                if (this.ConstructionChanged != null) {
                    this.ConstructionChanged(sender, e);
                }
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }


        /// <summary>
        /// Public entry point for view updates: passing null gives a normal, non-strong repaint.
        /// </summary>
        public void CallViewChanged(bool? strong) {
            try {
                this.OnViewChanged(this, strong);
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }


        public void CallRepaint(bool strong) {
            try {
                // Still null while the constructor runs its earlier steps, so repaint requests
                // made then are dropped.
                if (m_OpenGL != null) {
                    m_OpenGL.CallRepaint(strong);
                }
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }




        /// <summary>
        /// При нажатии клавиши
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        public void KeyDown(object sender, KeyEventArgs e) {
            try {
                // A fresh zero vector for each press, so each rotate key sends one step of plus or
                // minus RotateStep on a single axis, and Shift sends all zeros.
                Point3d rotateStepPt = new Point3d();
                // Shift bookkeeping runs only when a construction is loaded, but the Shift rotate
                // in the switch below runs regardless.
                if (e.KeyCode == Keys.ShiftKey && this.m_construction != null) {
                    // At 2 the counter wraps to 0 with a beep, and the test below still passes.
                    // Successive presses therefore give 1, 2, 1, 2, and the cleared slot 38 is
                    // overwritten in the same press.
                    if (this.m_construction.FullArray.Array[34] == 2) {
                        // (ShiftState < 2) сбрасываем цикл на 0
                        this.m_construction.FullArray.Array[34] = 0;
                        this.m_construction.FullArray.Array[38] = 0;
                        Console.Beep();
                    }

                    // обновляем состояние  ShiftState
                    if (this.m_construction.FullArray.Array[34] < 2.0) {
                        this.m_construction.FullArray.Array[39] = this.m_construction.FullArray.Array[34];
                        // запоминаем предыдущее значение ShiftState
                        this.m_construction.FullArray.Array[34] += 1;

                        // ShiftDist = |ShiftTp(n) - ShiftTp(n-1)|
                        double dist = 0;
                        // Squared Euclidean distance between the stored triple in slots 35–37 and
                        // the triple in slots 22–24, taken before 35–37 are overwritten. For
                        // example, (0,0,0) against (3,4,0) gives 25, stored after Math.Sqrt as 5.
                        dist = (this.m_construction.FullArray.Array[35] - this.m_construction.FullArray.Array[22]) * (this.m_construction.FullArray.Array[35] - this.m_construction.FullArray.Array[22]) + (this.m_construction.FullArray.Array[36] - this.m_construction.FullArray.Array[23]) * (this.m_construction.FullArray.Array[36] - this.m_construction.FullArray.Array[23]) + (this.m_construction.FullArray.Array[37] - this.m_construction.FullArray.Array[24]) * (this.m_construction.FullArray.Array[37] - this.m_construction.FullArray.Array[24]);
                        // ShiftTp(n-1) = Tmp(n)
                        this.m_construction.FullArray.Array[35] = this.m_construction.FullArray.Array[22];
                        this.m_construction.FullArray.Array[36] = this.m_construction.FullArray.Array[23];
                        this.m_construction.FullArray.Array[37] = this.m_construction.FullArray.Array[24];

                        dist = Math.Sqrt(dist);
                        this.m_construction.FullArray.Array[38] = (float)dist;
                    }
                }

                // Each handled key sets SuppressKeyPress from the command's result, so the key is
                // passed on when the command reports false. Keys not listed are never suppressed.
                switch (e.KeyCode) {
                        // Rotate
                    case Keys.E:
                    case Keys.NumPad8:
                        rotateStepPt.X += this.View.RotateStep;
                        this.m_ConcreteCommandRotate.BindParams(this, rotateStepPt);
                        e.SuppressKeyPress = this.m_ConcreteCommandRotate.CreateCommandAndExecute();
                        break;
                    case Keys.X:
                    case Keys.NumPad2:
                        rotateStepPt.X -= this.View.RotateStep;
                        this.m_ConcreteCommandRotate.BindParams(this, rotateStepPt);
                        e.SuppressKeyPress = this.m_ConcreteCommandRotate.CreateCommandAndExecute();
                        break;
                    case Keys.S:
                    case Keys.NumPad4:
                        rotateStepPt.Y += this.View.RotateStep;
                        this.m_ConcreteCommandRotate.BindParams(this, rotateStepPt);
                        e.SuppressKeyPress = this.m_ConcreteCommandRotate.CreateCommandAndExecute();
                        break;
                    case Keys.D:
                    case Keys.NumPad6:
                        rotateStepPt.Y -= this.View.RotateStep;
                        this.m_ConcreteCommandRotate.BindParams(this, rotateStepPt);
                        e.SuppressKeyPress = this.m_ConcreteCommandRotate.CreateCommandAndExecute();
                        break;
                    case Keys.D0:
                    case Keys.NumPad0:
                        // Resets the view directly, without going through a command, and always
                        // suppresses the key.
                        this.View.SetToDefaultPos(false);
                        e.SuppressKeyPress = true;
                        break;
                    case Keys.Z:
                    case Keys.NumPad1:
                        rotateStepPt.Z += this.View.RotateStep;
                        this.m_ConcreteCommandRotate.BindParams(this, rotateStepPt);
                        e.SuppressKeyPress = this.m_ConcreteCommandRotate.CreateCommandAndExecute();
                        break;
                    case Keys.C:
                    case Keys.NumPad3:
                        rotateStepPt.Z -= this.View.RotateStep;
                        this.m_ConcreteCommandRotate.BindParams(this, rotateStepPt);
                        e.SuppressKeyPress = this.m_ConcreteCommandRotate.CreateCommandAndExecute();
                        break;
                    case Keys.ShiftKey:
                        // Runs the rotate command with the zero vector after the Shift bookkeeping
                        // above.
                        this.m_ConcreteCommandRotate.BindParams(this, rotateStepPt);
                        e.SuppressKeyPress = this.m_ConcreteCommandRotate.CreateCommandAndExecute();
                        break;

                    case Keys.Space:

                        // Space binds only the Scene; the command works out the target vertex
                        // itself.
                        this.m_CommandCheckerMoveToNearestVertex.BindParams(this);
                        e.SuppressKeyPress = this.m_CommandCheckerMoveToNearestVertex.CreateCommandAndExecute();
                        break;
                    default:
                        e.SuppressKeyPress = false;
                        break;
                }
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }


        /// <summary>
        /// При отжатии клавиши
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        public void KeyUp(object sender, KeyEventArgs e) {
        }

        /// <summary>
        /// При нажатии кнопки мыши
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        public void MouseDown(object sender, MouseEventArgs e) {
            try {
                // A middle press starts a pan by recording the cursor and camera positions, so
                // MouseMove can offset the camera from this snapshot.
                if (e.Button == MouseButtons.Middle) {
                    this.m_mouseClientPositionStart = this.OpenGL.grControl.PointToClient(Cursor.Position);
                    this.m_CameraPositionStart = this.View.CameraPosition.GetCopy();
                    this.OpenGL.grControl.Cursor = Cursors.NoMove2D;
                }

                else if (e.Button == MouseButtons.Right) {
                    // Сбрасываем состояние на исходное
                    this.m_mouseClientPositionStart = this.OpenGL.grControl.PointToClient(Cursor.Position);
                    // A right press starts a rotation drag; clearing the accumulator means MouseUp
                    // reports only this drag's total.
                    this.m_rotateAccum = new Point3d();
                    // смещение угла
                }
                else if (e.Button == MouseButtons.Left) {
                    // A left press acts at once, using the event's own control-relative
                    // coordinates rather than Cursor.Position as the drags do.
                    this.m_ConcreteCommandDoMouseAction.BindParams(this, e.X, e.Y);
                    this.m_ConcreteCommandDoMouseAction.CreateCommandAndExecute();
                }
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// При отпускании кнопки мыши
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        public void MouseUp(object sender, MouseEventArgs e) {
            try {
                // Buttons are tested as flags, and middle wins if both are set. Release issues one
                // pan command for the camera position the drag reached, because MouseMove only
                // changed the view directly.
                if ((e.Button & MouseButtons.Middle) == MouseButtons.Middle) {
                    this.OpenGL.grControl.Cursor = Cursors.Default;
                    m_ConcreteCommandPan.BindParams(this, this.View.CameraPosition);
                    this.m_ConcreteCommandPan.CreateCommandAndExecute();
                }


                else if ((e.Button & MouseButtons.Right) == MouseButtons.Right) {


                    
                    // The whole drag's rotation goes to the command in one step; the view was
                    // already rotated piece by piece in MouseMove.
                    m_ConcreteCommandRotate.BindParams(this, m_rotateAccum, false);
                    this.m_ConcreteCommandRotate.CreateCommandAndExecute();
                }
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// При движении мышкой
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        public void MouseMove(object sender, MouseEventArgs e) {
            try {
                // Only moves over a GRControl are handled, because the position is read from
                // Cursor.Position mapped into that control rather than from e.
                if (sender == null) {
                    return;
                }

                if (!(sender is GRControl)) {
                    return;
                }

                GRControl grControl = sender as GRControl;

                Point clientPoint = grControl.PointToClient(Cursor.Position);

                if ((e.Button & MouseButtons.Middle) == MouseButtons.Middle) {
                    int dX = clientPoint.X - m_mouseClientPositionStart.X;
                    int dY = clientPoint.Y - m_mouseClientPositionStart.Y;
                    // Pixels are scaled by 2 times zoom. With zoom 0.5 and a 10-pixel move right,
                    // X becomes the start X minus 10. Y is added rather than subtracted because
                    // screen Y grows downward.
                    float zoomConst = 2;
                    float zoom = this.View.Zoom.Zoom;
                    Point3d ptW = new Point3d(this.View.CameraPosition);
                    ptW.X = this.m_CameraPositionStart.X - zoomConst * zoom * dX;
                    ptW.Y = this.m_CameraPositionStart.Y + zoomConst * zoom * dY;
                    m_ConcreteCommandPan.BindParams(this, ptW);
                    // The camera moves only to a position the pan command accepts; no command is
                    // issued until MouseUp.
                    if (m_ConcreteCommandPan.CanExecute) {
                        this.View.CameraPosition = ptW;
                    }
                }





                else if ((e.Button & MouseButtons.Right) == MouseButtons.Right) {

                    int dX = clientPoint.X - m_mouseClientPositionStart.X;
                    int dY = clientPoint.Y - m_mouseClientPositionStart.Y;

                    // Pixel-to-rotation factor of minus 3 times zoom, limited in size by Math.Max.
                    // Zoom 0.05 gives −0.15; zoom 1 gives −3, which is clamped to −0.3.
                    float barCm2pix = -3 * this.View.Zoom.Zoom;
                    barCm2pix = Math.Max(barCm2pix, -0.3f);
                    var pt = new Point3d();
                    // Horizontal motion turns about Y and vertical motion about X, both with the
                    // same factor; Z stays 0.
                    pt.Y = dX * barCm2pix;
                    pt.X = dY * barCm2pix;
                    // Moving the start point to the current point makes each move yield only the
                    // change since the previous MouseMove.
                    this.m_mouseClientPositionStart = clientPoint;
                    m_ConcreteCommandRotate.BindParams(this, pt);
                    // Only steps the rotate command accepts are added to the accumulator and
                    // applied to the view.
                    if (m_ConcreteCommandRotate.CanExecute) {
                        this.m_rotateAccum.X += pt.X;
                        this.m_rotateAccum.Y += pt.Y;
                        this.m_rotateAccum.Z += pt.Z;
                        this.View.Rotate = pt;
                    }
                }
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }




        /// <summary>
        /// Прокрутка колесика
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        public void MouseWheel(object sender, MouseEventArgs e) {
            try {
                // A positive delta zooms one way; zero or negative zooms the other way.
                if (e.Delta > 0) {
                    // Вперед
                    m_CommandCheckerZoom.BindParams(this, true, null);
                }
                else {
                    // Назад
                    m_CommandCheckerZoom.BindParams(this, false, null);
                }
                m_CommandCheckerZoom.CreateCommandAndExecute();
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }

        private void InitAllTemperatureColors() {
            try {
                // A new list on each call, so the four ramps below replace any earlier set;
                // SortedList.Add would throw on a repeated key.
                this.View.m_TexturesData = new SortedList<SceneView.eIsotermColors, byte[]>();
                this.InitTemperatureColors(SceneView.eIsotermColors.Grey, Temper.Properties.Resources.Grey);
                this.InitTemperatureColors(SceneView.eIsotermColors.IronHi, Temper.Properties.Resources.IronHi);
                this.InitTemperatureColors(SceneView.eIsotermColors.Rain, Temper.Properties.Resources.Rain);
                this.InitTemperatureColors(SceneView.eIsotermColors.RainHi, Temper.Properties.Resources.RainHi);
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }

        /// <summary>
        /// Считывает картинку и переводит в цвета
        /// </summary>
        private void InitTemperatureColors(SceneView.eIsotermColors isotermcolor, Bitmap bitmap) {
            try {
                this.View.m_TexturesData.Add(isotermcolor, GetArrayFrom1DBitmap(bitmap));
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }

        private static byte[] GetArrayFrom1DBitmap(Bitmap bitmap) {
            try {
                // Only one-pixel-high strips are accepted; any other height throws, and the catch
                // below wraps the exception.
                if (bitmap.Size.Height != 1) {
                    throw new ArgumentException("bitmap height must be 1");
                }

                // Three bytes per pixel in R, G, B order, with alpha dropped. A 4-pixel strip
                // gives 12 bytes, with pixel x at offsets 3x to 3x+2.
                byte[] temps = new byte[bitmap.Size.Width * 3];
                for (int x = 0; x < bitmap.Size.Width; x++) {
                    Color c = bitmap.GetPixel(x, 0);
                    temps[x * 3] = c.R;
                    temps[x * 3 + 1] = c.G;
                    temps[x * 3 + 2] = c.B;
                }

                return temps;
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }



        /// <summary>
        /// Забиваем информация о шагах изменения масштаба
        /// </summary>
        private void InitZoomSteps() {
            try {
                // Newlines are removed, the text is split on ';', and the fields are read in
                // groups of three: zoom, shift and display label.
                string[] strsteps = Properties.Resources.ZoomSteps.Replace(Environment.NewLine, "").Split(';');
                // Integer division drops a trailing incomplete group, so 10 fields give 3 levels.
                m_ZoomLevelInfo = new SceneView.ZoomLevelInfo[strsteps.Length / 3];
                for (int i = 0; i < m_ZoomLevelInfo.Length; i++) {
                    SceneView.ZoomLevelInfo info = new SceneView.ZoomLevelInfo();
                    // Convert.ToSingle uses the current culture checked in the constructor; a
                    // field it cannot parse throws and is rethrown as BaseEcxeption.
                    info.Zoom = Convert.ToSingle(strsteps[i * 3]);
                    info.Shift = Convert.ToSingle(strsteps[i * 3 + 1]);
                    info.UserFriendlyZoom = strsteps[i * 3 + 2];
                    this.m_ZoomLevelInfo[i] = info;
                }
            }
            catch (Exception ex) {
                throw new BaseEcxeption(ex);
            }
        }
    }
}
