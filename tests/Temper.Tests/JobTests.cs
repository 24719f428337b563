/*
 * Tests drive the one running main form through the shared ProgramFixture. They write model files
 * with ModelFiles, open them, change controls on the UI thread through P.Ui, and feed mouse and
 * key events straight to the Scene handlers. Some tests also read rendered frames back as bitmaps.
 * The form, the Scene and the error log carry over from test to test, so each test opens its own
 * model first and measures the log only from its own starting length. QuitTests disposes that
 * form, so the QuitLast orderer runs its "Quit" collection after all the others.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Temper.Commands;
using Temper.Controller;
using Temper.ValneTix;
using Xunit;

namespace Temper.Tests
{
    /// <summary>
    /// One test a job, through the running main form.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Every JobTests instance gets the same fixture, so anything a test changes in the form is
        /// still set when the next test runs.
        /// </summary>
        readonly ProgramFixture P = ProgramFixture.Shared;

        /// <summary>
        /// This is read through Scene on every use, so it always shows the view of the current
        /// scene.
        /// </summary>
        SceneView View { get { return P.Scene.View; } }

        /// <summary>
        /// Two decimals with group separators in the current culture; under a culture with ','
        /// groups and '.' decimals, 1234.5f gives "1,234.50".
        /// </summary>
        static string F2(float v) { return string.Format("{0:#,0.00}", v); }

        [Fact]
        public void StartWithOpenShowsTheModel()
        {
            // Both values were captured in the fixture constructor right after the form showed,
            // before any test opened another model, so they reflect the -OPEN argument.
            Assert.Equal("start", P.StartFileName);
            Assert.Equal("Temper 3D 14.07 - start", P.StartTitle);
        }

        /// <summary>
        /// Runs the external xdotool tool and returns its trimmed standard output, which is empty
        /// when nothing matches. Output is read to the end before WaitForExit, so a full pipe
        /// cannot stall the child.
        /// </summary>
        static string Xdotool(string args)
        {
            var run = new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process x = Process.Start(run))
            {
                string output = x.StandardOutput.ReadToEnd();
                x.WaitForExit();
                return output.Trim();
            }
        }

        [Fact]
        public void StartUnderADecimalPointCultureWarnsAndEnds()
        {
            // A separate Temper.exe runs under mono with an English locale, so the program sees a
            // point as its decimal separator.
            var start = new ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temper.exe") + "\"") { UseShellExecute = false, RedirectStandardError = true };
            start.EnvironmentVariables["LANG"] = "en_US.UTF-8";
            start.EnvironmentVariables["LC_ALL"] = "en_US.UTF-8";
            using (Process program = Process.Start(start))
            {
                // The warning's OK button is the way out; the main form never shows.
                string ok = "";
                // Polls once a second, up to 60 times, for a window titled exactly OK, and stops
                // early if the program exits by itself.
                for (int i = 0; i < 60 && ok == "" && !program.HasExited; i++)
                {
                    Thread.Sleep(1000);
                    ok = Xdotool("search --name ^OK$");
                }
                // The search may list several window ids, one per line; the first one gets a click
                // 5 pixels inside its corner.
                if (ok != "") Xdotool("mousemove --window " + ok.Split('\n')[0] + " 5 5 click 1");
                // The test waits at most 30 seconds and kills the process so it cannot outlive the
                // test. Standard error becomes the failure message when the exit code is not 0.
                bool ended = program.WaitForExit(30000);
                if (!ended) program.Kill();
                Assert.True(ended);
                Assert.True(0 == program.ExitCode, program.StandardError.ReadToEnd());
            }
        }

        [Fact]
        public void OpenVersion5WithTemperatures()
        {
            // A default plate is version 5 with an .fsv file; x runs from 0 to 300, so the
            // temperature 10 + x has a minimum of 10. The 7 by 5 grid of points gives "35".
            P.Open(ModelFiles.Plate("v5"));
            Assert.Equal("Temper 3D 14.07 - v5", P.Ui(() => P.Form.Text));
            Assert.Equal("35", P.Ui(() => P.Get<Label>("lblKnots").Text));
            Assert.Equal(SceneView.eSceneDrawType.Temperature, View.SceneDrawType);
            Assert.Equal(10f, P.Scene.Construction.Temeratures.Min);
        }

        [Fact]
        public void OpenVersion4()
        {
            // Point 6 lies at i = 6, j = 0, so x = 300 * 6 / 6 = 300 and its temperature is 310.
            // The 6 by 4 faces give 24 connections of four indices each.
            P.Open(ModelFiles.Plate("v4", version: 4));
            Assert.Equal("v4", P.Scene.Construction.FileName);
            Assert.Equal(310f, P.Scene.Construction.Temeratures.Array[6]);
            Assert.Equal(24, P.Scene.Construction.Connection.Length / 4);
        }

        [Fact]
        public void OpenWithMnmTakesRoAndRange()
        {
            // The test expects Ro to be taken from "Ro=0.12345D+01" as 1.2345, and the range from
            // the two E fields, with Max compared to 90.001 at three decimals. The R0 label shows
            // three decimals in the current culture.
            P.Open(ModelFiles.Plate("mnm", mnm: "      1 0.25000E+02  0.90000E+02  Ro=0.12345D+01  "));
            Assert.Equal(1.2345f, P.Scene.Construction.Ro.Value, 4);
            Assert.Equal(25f, P.Scene.Construction.Temeratures.Min);
            Assert.Equal(90.001f, P.Scene.Construction.Temeratures.Max, 3);
            Assert.Equal(string.Format("{0:#,0.000}", 1.2345f), P.Ui(() => P.Get<Label>("lblR0").Text));
        }

        [Fact]
        public void BadFileKeepsTheModelAndLogsTheError()
        {
            P.Open(ModelFiles.Plate("good"));
            string bad = System.IO.Path.Combine(ModelFiles.Folder, "bad.xyz");
            // A short .xyz file that the reader rejects; the model opened before it must stay
            // loaded.
            System.IO.File.WriteAllBytes(bad, new byte[] { (byte)'K', 12, 100, 0, 0, 0, 0, 0, 0, 0, 24, 0, 0, 0, 0 });
            // Only log text written after this length belongs to this test.
            int logged = ProgramFixture.Log.Length;
            P.Open(bad);
            Assert.Equal("good", P.Scene.Construction.FileName);
            string log = ProgramFixture.Log.Substring(logged);
            Assert.Contains("Message = 'read xyz'", log);
            Assert.Contains("InvalidDataException", log);
        }

        [Fact]
        public void DropOnTheViewOpens()
        {
            string path = ModelFiles.Plate("dropped");
            P.Ui(() =>
            {
                // A FileDrop data object holding one path is handed to the protected OnDragDrop
                // through reflection, as if the file had been dropped on the view.
                var args = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(P.Scene.OpenGL.grControl, new object[] { args });
            });
            Assert.Equal("dropped", P.Scene.Construction.FileName);
        }

        [Fact]
        public void TheViewDrawsTheModel()
        {
            P.Open(ModelFiles.Plate("seen"));
            // With no wire, the sampled pixel shows the surface colour rather than frame lines;
            // centre + 10 pixels falls inside the plate.
            P.Ui(() => P.Get<RadioButton>("rbWNone").Checked = true);
            Point c = P.Center;
            Color temperature = P.Frame().GetPixel(c.X + 10, c.Y + 10);
            // The 0xF0F0F0 mask ignores the low four bits of each channel, so the temperature
            // colour must differ from mid grey by more than rounding.
            Assert.NotEqual(Color.FromArgb(127, 127, 127).ToArgb() & 0xF0F0F0, temperature.ToArgb() & 0xF0F0F0);
            P.Ui(() => P.Get<ToolStripComboBox>("tsMode").SelectedItem = "Дискретизация");
            Color flat = P.Frame().GetPixel(c.X + 10, c.Y + 10);
            // In the discretization mode the face has the flat MediumSlateBlue colour; the
            // 0xFFFFFF mask leaves alpha out of the comparison.
            Assert.Equal(Color.MediumSlateBlue.ToArgb() & 0xFFFFFF, flat.ToArgb() & 0xFFFFFF);
            // The frame that a zoom change draws already has the new scale: the plate shrinks to a dot.
            Color zoomedOut = P.Frame(() => P.Get<ToolStripComboBox>("tsZoom").SelectedIndex = 30).GetPixel(c.X + 10, c.Y + 10);
            Assert.NotEqual(flat.ToArgb(), zoomedOut.ToArgb());
        }

        [Fact]
        public void ZoomButtonsListAndWheel()
        {
            P.Open(ModelFiles.Plate("zoom"));
            // tsZoomIn lowers the index by one and tsZoomOut raises it, so 5 goes to 4, then to 5,
            // then to 6. One wheel notch (delta 120) lowers it to 5, and the combo box follows.
            P.Ui(() => P.Get<ToolStripComboBox>("tsZoom").SelectedIndex = 5);
            Assert.Equal(5, View.ZoomIndex);
            P.Ui(() => P.Get<ToolStripButton>("tsZoomIn").PerformClick());
            Assert.Equal(4, View.ZoomIndex);
            P.Ui(() => P.Get<ToolStripButton>("tsZoomOut").PerformClick());
            P.Ui(() => P.Get<ToolStripButton>("tsZoomOut").PerformClick());
            Assert.Equal(6, View.ZoomIndex);
            P.Mouse(P.Scene.MouseWheel, MouseButtons.None, P.Center, 120);
            Assert.Equal(5, View.ZoomIndex);
            Assert.Equal(5, P.Ui(() => P.Get<ToolStripComboBox>("tsZoom").SelectedIndex));
        }

        static bool IsIdentity(float[] m)
        {
            // The 16-element flattened 4x4 matrix has its diagonal at indices 0, 5, 10 and 15,
            // exactly the indices where i % 5 == 0. The tolerance is 1e-5.
            return m.Select((v, i) => Math.Abs(v - (i % 5 == 0 ? 1 : 0)) < 1e-5).All(b => b);
        }

        /// <summary>
        /// Each pair of keys turns the model one way and back, and D0 resets any turn.
        /// </summary>
        [Theory]
        [InlineData(Keys.E, Keys.X)]
        [InlineData(Keys.S, Keys.D)]
        [InlineData(Keys.Z, Keys.C)]
        [InlineData(Keys.NumPad8, Keys.NumPad2)]
        public void RotateKeysTurnBackAndReset(Keys turn, Keys back)
        {
            P.Open(ModelFiles.Plate("rotate"));
            Assert.True(IsIdentity(View.RotateMatrix));
            P.Key(turn);
            Assert.False(IsIdentity(View.RotateMatrix));
            P.Key(back);
            Assert.True(IsIdentity(View.RotateMatrix));
            P.Key(turn);
            P.Key(Keys.D0);
            Assert.True(IsIdentity(View.RotateMatrix));
        }

        /// <summary>
        /// Drags with a button from the view's centre dx pixels to the right, the cursor moving along.
        /// </summary>
        void Drag(MouseButtons button, int dx)
        {
            Point c = P.Center;
            // The cursor is moved in screen coordinates together with the event coordinates, so
            // both report the same point.
            P.Ui(() => Cursor.Position = P.Scene.OpenGL.grControl.PointToScreen(c));
            P.Mouse(P.Scene.MouseDown, button, c);
            P.Ui(() => Cursor.Position = P.Scene.OpenGL.grControl.PointToScreen(new Point(c.X + dx, c.Y)));
            P.Mouse(P.Scene.MouseMove, button, new Point(c.X + dx, c.Y));
            P.Mouse(P.Scene.MouseUp, button, new Point(c.X + dx, c.Y));
        }

        [Fact]
        public void RightDragTurns()
        {
            P.Open(ModelFiles.Plate("drag"));
            Drag(MouseButtons.Right, 20);
            Assert.False(IsIdentity(View.RotateMatrix));
        }

        [Fact]
        public void MiddleDragPans()
        {
            P.Open(ModelFiles.Plate("pan"));
            Drag(MouseButtons.Middle, 10);
            // Panning moves the camera by -2 * Zoom per pixel; with a Zoom of 0.5, a 10-pixel drag
            // gives X = -10. Y stays 0 because the drag is horizontal.
            Assert.Equal(-2 * View.Zoom.Zoom * 10, View.CameraPosition.X, 3);
            Assert.Equal(0f, View.CameraPosition.Y);
        }

        [Fact]
        public void PickShowsTheTemperatureAndSpaceMovesToTheNearestCorner()
        {
            P.Open(ModelFiles.Plate("pick"));
            Point c = P.Center;
            // 7 pixels right and 5 down from the centre lands on a face of the plate.
            P.Mouse(P.Scene.MouseDown, MouseButtons.Left, new Point(c.X + 7, c.Y + 5));
            Assert.True(View.IsPoligonSelected);
            Point3d at = View.LastClickCoordinate;
            // The plate's temperature is 10 + x, so the picked value equals 10 plus the clicked X
            // to two decimals.
            Assert.Equal(10 + at.X, View.LastClickValue.Value, 2);
            Assert.Equal("t:" + F2(View.LastClickValue.Value), P.Ui(() => P.Get<ToolStripStatusLabel>("tsTemerature").Text));
            Assert.Contains(" p:" + View.SelectedPolygonIndex, P.Ui(() => P.Get<ToolStripStatusLabel>("tsCoord").Text));

            // The click point is moved one unit off corner 2 of the selected face; Space must snap
            // it back to that corner.
            Point3d corner = View.GetSelectedPolygonCoords[2];
            P.Ui(() => View.LastClickCoordinate = new Point3d(corner.X - 1, corner.Y + 1, corner.Z));
            P.Key(Keys.Space);
            Assert.True(View.LastClickCoordinate.IsEqual(corner));
            Assert.Equal(10 + corner.X, View.LastClickValue.Value, 3);
            // The status line must end with the value kept at FullArray index 19.
            Assert.EndsWith("nu:" + P.Scene.Construction.FullArray.Array[19], P.Ui(() => P.Get<ToolStripStatusLabel>("tsCoord").Text));
        }

        [Fact]
        public void ShiftMeasuresTheDistance()
        {
            P.Open(ModelFiles.Plate("measure"));
            Point c = P.Center;
            P.Mouse(P.Scene.MouseDown, MouseButtons.Left, new Point(c.X + 7, c.Y + 5));
            P.Key(Keys.Space);
            // The first point is snapped with Space; Shift then starts the second pick, which is
            // snapped as well.
            P.Key(Keys.ShiftKey);
            P.Mouse(P.Scene.MouseDown, MouseButtons.Left, new Point(c.X - 30, c.Y - 20));
            P.Key(Keys.Space);
            // The measured distance is read from FullArray index 38 and shown as "d:" with two
            // decimals.
            float distance = P.Scene.Construction.FullArray.Array[38];
            Assert.True(distance > 0);
            Assert.Equal("d:" + F2(distance), P.Ui(() => P.Get<ToolStripStatusLabel>("tsDistance").Text));
        }

        [Fact]
        public void ModeListHoldsTheModelsModesAndSwitches()
        {
            P.Open(ModelFiles.Plate("modes"));
            var mode = P.Get<ToolStripComboBox>("tsMode");
            // The items must appear in this order, and picking one switches SceneDrawType to
            // match.
            Assert.Equal(new[] { "Дискретизация", "Температура", "Погрешность" }, P.Ui(() => mode.Items.Cast<object>().Select(o => o.ToString()).ToArray()));
            P.Ui(() => mode.SelectedItem = "Погрешность");
            Assert.Equal(SceneView.eSceneDrawType.Inaccuracy, View.SceneDrawType);
            P.Ui(() => mode.SelectedItem = "Дискретизация");
            Assert.Equal(SceneView.eSceneDrawType.Discretiz, View.SceneDrawType);
        }

        [Fact]
        public void ColoursIsothermsLegendAndWireReachTheView()
        {
            P.Open(ModelFiles.Plate("looks"));
            P.Ui(() => P.Get<RadioButton>("rbGrey").Checked = true);
            Assert.Equal(SceneView.eIsotermColors.Grey, View.IsotermColors);
            P.Ui(() => P.Get<CheckBox>("cbSoftIsoterm").Checked = true);
            Assert.Equal(SceneView.eSceneTemperatureType.TemperatureIsoterm, View.SceneTemperatureType);
            P.Ui(() => P.Get<CheckBox>("cbSoftIsoterm").Checked = false);
            Assert.Equal(SceneView.eSceneTemperatureType.TemperatureTexture, View.SceneTemperatureType);

            P.Ui(() => P.Get<CheckBox>("cbShowLegenda").Checked = true);
            Assert.True(View.CanShowLegenda);
            Size size = P.Ui(() => P.Scene.OpenGL.grControl.ClientSize);
            // The sampled pixel, 95 pixels in from the right edge and 20 down, lies on the legend,
            // whose background must be clearly bluer than red.
            Color legend = P.Frame().GetPixel(size.Width - 95, 20);
            Assert.True(legend.B > legend.R + 50, "legend background " + legend);

            P.Ui(() => P.Get<RadioButton>("rbWPointFrame").Checked = true);
            Assert.Equal(SceneView.eWireType.PointFrame, View.WireType);
            P.Ui(() => P.Get<TrackBar>("tbWAlpha").Value = 200);
            Assert.Equal(200, View.WireColor.A);
            P.Ui(() => P.Get<TrackBar>("tbWWidth").Value = 3);
            Assert.Equal(3, View.WireWidth);
            // The legend is turned off again because the form is shared and later frames would
            // otherwise include it.
            P.Ui(() => P.Get<CheckBox>("cbShowLegenda").Checked = false);
        }

        /// <summary>
        /// GetField with NonPublic does not return private fields declared in base classes, so each
        /// type up the chain is searched. MissingFieldException is thrown when none of them has the
        /// field.
        /// </summary>
        static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        [Fact]
        public void FirstColourControlsRunTheCommand()
        {
            P.Open(ModelFiles.Plate("first"));
            // The visual items manager's private list maps control names to their checkers; both
            // first-colour controls must share one command object.
            var checkers = (System.Collections.Generic.SortedList<string, ICommandChecker>)Field(Field(P.Form, "m_visualItemsManager"), "m_MonitoringStatusListIndex");
            var command = (ConcreteCommandChangeIsotermValues)checkers["nudFirstColor"];
            Assert.Same(command, checkers["tbFirstColor"]);
            // Setting the up-down control runs the command: the label updates, the command is
            // marked executed and holds 7. The track bar then sets 30 and the first-colour shift
            // flag.
            P.Ui(() => P.Get<NumericUpDown>("nudFirstColor").Value = 7);
            Assert.Equal("Первый цвет: 7", P.Ui(() => P.Get<Label>("lblFirstColor").Text));
            Assert.True((bool)Field(command, "m_beenExecuted"));
            Assert.Equal(7f, Field(command, "m_value"));
            P.Ui(() => P.Get<TrackBar>("tbFirstColor").Value = 30);
            Assert.Equal(30f, Field(command, "m_value"));
            Assert.True((bool)Field(command, "m_firstColorShift"));
        }

        [Fact]
        public void CloseClearsTheModel()
        {
            P.Open(ModelFiles.Plate("closed"));
            // Closing must clear the model, the title suffix, the knot label and the mode list,
            // and disable Close.
            P.Ui(() => P.Get<ToolStripMenuItem>("tsmiFileClose").PerformClick());
            Assert.Null(P.Scene.Construction);
            Assert.Equal("Temper 3D 14.07", P.Ui(() => P.Form.Text));
            Assert.Equal("", P.Ui(() => P.Get<Label>("lblKnots").Text));
            Assert.Equal(0, P.Ui(() => P.Get<ToolStripComboBox>("tsMode").Items.Count));
            Assert.False(P.Ui(() => P.Get<ToolStripMenuItem>("tsmiFileClose").Enabled));
        }

        [Fact]
        public void UndoRedoFollowTheHistory()
        {
            P.Open(ModelFiles.Plate("history"));
            // A zoom change adds nothing to the undo history, so undo and redo stay disabled.
            P.Ui(() => P.Get<ToolStripButton>("tsZoomIn").PerformClick());
            Assert.False(P.Scene.MainCS.CanUndo);
            Assert.False(P.Ui(() => P.Get<ToolStripMenuItem>("tsmiEditUndo").Enabled || P.Get<ToolStripButton>("tsUndo").Enabled));
            Assert.False(P.Ui(() => P.Get<ToolStripMenuItem>("tsmiEditRedo").Enabled || P.Get<ToolStripButton>("tsRedo").Enabled));
            var step = new RuleTests.Step(EUnExecute: Command.EUnExecuteType.Support);
            // A step run through MainCS enables undo. Undo calls it back once, leaving nothing
            // more to undo, and redo runs it a second time, so Done becomes 2.
            P.Ui(() => step.Run(P.Scene.MainCS));
            Assert.True(P.Ui(() => P.Get<ToolStripMenuItem>("tsmiEditUndo").Enabled && P.Get<ToolStripButton>("tsUndo").Enabled));
            P.Ui(() => P.Get<ToolStripButton>("tsUndo").PerformClick());
            Assert.Equal(1, step.Undone);
            Assert.True(P.Ui(() => P.Get<ToolStripMenuItem>("tsmiEditRedo").Enabled));
            Assert.False(P.Ui(() => P.Get<ToolStripButton>("tsUndo").Enabled));
            P.Ui(() => P.Get<ToolStripMenuItem>("tsmiEditRedo").PerformClick());
            Assert.Equal(2, step.Done);
        }

        [Fact]
        public void UnexpectedErrorIsLoggedWithItsChain()
        {
            // Only log text written after this length belongs to this test.
            int logged = ProgramFixture.Log.Length;
            P.Ui(() =>
            {
                // A control whose painting fails, as an unexpected failure inside the message loop.
                var failing = new Control();
                // Refresh paints at once, so the handler throws inside message handling; the
                // fixture's ExceptionLoger must log both the outer and the inner message.
                failing.Paint += (s, e) => { throw new BaseEcxeption("outer", new InvalidOperationException("inner")); };
                P.Form.Controls.Add(failing);
                failing.Refresh();
                P.Form.Controls.Remove(failing);
            });
            string log = ProgramFixture.Log.Substring(logged);
            Assert.Contains("Message = 'outer'", log);
            Assert.Contains("Message = 'inner'", log);
        }
    }

    /// <summary>
    /// QuitLast sorts this collection after every other one, because quitting disposes the shared
    /// form.
    /// </summary>
    [Collection("Quit")]
    public class QuitTests
    {
        [Fact]
        public void QuitClosesTheMainForm()
        {
            ProgramFixture p = ProgramFixture.Shared;
            // While the main form is open, Quit disposes it.
            p.Ui(() => p.Get<ToolStripMenuItem>("tsmiFileQuit").PerformClick());
            Assert.True(p.Form.IsDisposed);

            // With no main form open, Quit closes every other open form.
            Form[] others = null;
            // On a fresh STA thread, two plain forms are shown, then a Quit command bound to a new
            // CommandsStack runs. The thread must finish within 30 seconds, and both forms must
            // end up disposed.
            var thread = new Thread(() =>
            {
                others = new[] { new Form(), new Form() };
                foreach (Form f in others) f.Show();
                var quit = new ConcreteCommandQuit();
                quit.BindParams(new CommandsStack());
                quit.CreateCommandAndExecute();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(30000));
            Assert.All(others, f => Assert.True(f.IsDisposed));
        }
    }
}
