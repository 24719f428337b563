using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Temper.Commands;
using Temper.Controller;
using Temper.ValneTix;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("Temper.Tests.QuitLast", "Temper.Tests")]

namespace Temper.Tests
{
    /// <summary>
    /// The program as Program.Main starts it, with -OPEN, on a UI thread of its own. Scene is one
    /// instance per process, so all tests share this MainForm.
    /// </summary>
    public sealed class ProgramFixture
    {
        static readonly Lazy<ProgramFixture> s_shared = new Lazy<ProgramFixture>(() => new ProgramFixture());

        public static ProgramFixture Shared { get { return s_shared.Value; } }

        public readonly MainForm Form;
        public readonly string StartTitle;
        public readonly string StartFileName;

        ProgramFixture()
        {
            string model = ModelFiles.Plate("start");
            var shown = new ManualResetEvent(false);
            MainForm form = null;
            var thread = new Thread(() =>
            {
                TestInfo.IsTest = true;
                new ExceptionLoger().CatchAllExceptions();
                typeof(MainForm).Assembly.GetType("Temper.Program")
                    .GetField("m_args", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new[] { "-OPEN", model });
                form = new MainForm();
                form.Shown += (s, e) => shown.Set();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(shown.WaitOne(60000), "the main form did not show");
            Form = form;
            StartTitle = Ui(() => Form.Text);
            StartFileName = Ui(() => Scene.Construction.FileName);
        }

        public Scene Scene { get { return Scene.Instance(null); } }

        public void Ui(Action action) { Form.Invoke(action); }

        public T Ui<T>(Func<T> func) { return (T)Form.Invoke(func); }

        /// <summary>
        /// A named control of the main form.
        /// </summary>
        public T Get<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>
        /// Opens a model as -OPEN and the drop do: ConcreteCommandFileOpen bound to the path.
        /// </summary>
        public void Open(string path)
        {
            Ui(() =>
            {
                var open = new ConcreteCommandFileOpen();
                open.BindParams(Scene, path);
                open.CreateCommandAndExecute();
            });
        }

        /// <summary>
        /// Reads back the frame that a change draws (a repaint without one), through the capture path.
        /// </summary>
        public Bitmap Frame(Action change = null)
        {
            string file = Path.Combine(ModelFiles.Folder, Guid.NewGuid().ToString("N") + ".png");
            Ui(() =>
            {
                if (change != null) change(); else Scene.CallRepaint(true);
                Assert.True(GRV11.GRSupport.SupportWriteViewportToImageFile(Scene.OpenGL.grControl.GetGR(), file, System.Drawing.Imaging.ImageFormat.Png));
            });
            using (var image = new Bitmap(file)) return new Bitmap(image);
        }

        public Point Center
        {
            get { return Ui(() => new Point(Scene.OpenGL.grControl.ClientSize.Width / 2, Scene.OpenGL.grControl.ClientSize.Height / 2)); }
        }

        /// <summary>
        /// Calls a Scene mouse handler as the 3D view raises it.
        /// </summary>
        public void Mouse(MouseEventHandler handler, MouseButtons button, Point at, int delta = 0)
        {
            Ui(() => handler(Scene.OpenGL.grControl, new MouseEventArgs(button, 1, at.X, at.Y, delta)));
        }

        public void Key(Keys key)
        {
            Ui(() => Scene.KeyDown(Scene.OpenGL.grControl, new KeyEventArgs(key)));
        }

        public static string Log
        {
            get
            {
                string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Temper", "errors.log");
                return File.Exists(log) ? File.ReadAllText(log) : "";
            }
        }
    }

    /// <summary>
    /// Quit closes the shared main form, so its collection, "Quit", runs last.
    /// </summary>
    public class QuitLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName == "Quit");
        }
    }
}
