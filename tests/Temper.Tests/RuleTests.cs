/*
 * Tests the undo stack, the two binary array readers, construction status, the temperature and
 * inaccuracy colourings, and several scene and command behaviours that run through the shared
 * program fixture. A nested Step command counts its executions and undos, so the stack tests can
 * check which commands ran and in which order. Helper methods build little-endian byte streams
 * from mixed values for the reader tests. Square builds a one-face 10 by 10 construction for the
 * colouring tests. The scene tests open generated model files in the shared fixture and drive
 * user-interface actions through it.
 */
using System;
using System.IO;
using System.Linq;
using Temper.Commands;
using Temper.Controller;
using Temper.Model;
using Temper.Model.FileAccessors;
using Temper.ValneTix;
using Temper.View;
using Xunit;

namespace Temper.Tests
{
    /// <summary>
    /// The rules, branches and error paths the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// A command of the tests' own that counts its runs.
        /// </summary>
        public class Step : Command
        {
            /// <summary>
            /// Returned by SupportUnExecute, so each instance chooses how the stack treats it:
            /// pushed, left out, or clearing the history.
            /// </summary>
            readonly EUnExecuteType m_type;
            /// <summary>
            /// Increased by every successful ExecuteBody, including a redo, so a step that was
            /// undone and redone reads 2.
            /// </summary>
            public int Done;
            /// <summary>
            /// Increased by every UnExecuteBody call.
            /// </summary>
            public int Undone;
            /// <summary>
            /// When set, ExecuteBody throws before counting, which lets the tests follow the error
            /// path.
            /// </summary>
            public bool Fail;

            public Step(EUnExecuteType EUnExecute) { m_type = EUnExecute; }

            public override EUnExecuteType SupportUnExecute { get { return m_type; } }

            protected override CommandResult ExecuteBody()
            {
                if (Fail) throw new InvalidOperationException("step failed");
                Done++;
                return new CommandResult(CommandResultEnum.OK, "Step");
            }

            protected override void UnExecuteBody() { Undone++; }

            /// <summary>
            /// Binds the stack first and then executes. With a null stack the misuse test expects
            /// exactly System.Exception.
            /// </summary>
            public void Run(CommandsStack stack)
            {
                Stack = stack;
                Execute();
            }
        }

        /// <summary>
        /// Creates and runs a fresh Step, Support by default, and returns it so the caller can read
        /// its counters.
        /// </summary>
        static Step Run(CommandsStack stack, Command.EUnExecuteType type = Command.EUnExecuteType.Support)
        {
            var step = new Step(type);
            step.Run(stack);
            return step;
        }

        /// <summary>
        /// Trace: a and b are pushed. The first undo reverses b only, and the second reverses a and
        /// empties the undo side. Two redos then run a and b again, which raises each Done to 2.
        /// </summary>
        [Fact]
        public void CommandsStack_UndoRedoInOrder()
        {
            var stack = new CommandsStack();
            Step a = Run(stack), b = Run(stack);
            stack.Undo();
            Assert.Equal(new[] { 0, 1 }, new[] { a.Undone, b.Undone });
            stack.Undo();
            Assert.Equal(1, a.Undone);
            Assert.False(stack.CanUndo);
            stack.Redo();
            Assert.Equal(2, a.Done);
            stack.Redo();
            Assert.Equal(2, b.Done);
            Assert.False(stack.CanRedo);
            Assert.True(stack.CanUndo);
        }

        /// <summary>
        /// After three pushes, Undo(2) reverses c and b. Pushing d discards them from the redo
        /// side, so the two later undos reach d and a, and each of the four steps ends with Undone
        /// equal to 1.
        /// </summary>
        [Fact]
        public void CommandsStack_NewCommandDropsTheRedoPart()
        {
            var stack = new CommandsStack();
            Step a = Run(stack), b = Run(stack), c = Run(stack);
            stack.Undo(2);
            Step d = Run(stack);
            Assert.False(stack.CanRedo);
            stack.Undo();
            stack.Undo();
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { a.Undone, b.Undone, c.Undone, d.Undone });
        }

        /// <summary>
        /// A Support step raises StackChanged once. An Ignore step raises nothing and keeps the
        /// history. A NotSupport step raises it again and leaves nothing to undo.
        /// </summary>
        [Fact]
        public void CommandsStack_NotSupportClearsAndIgnoreLeaves()
        {
            var stack = new CommandsStack();
            int changes = 0;
            stack.StackChanged += (s, e) => changes++;
            Run(stack);
            Run(stack, Command.EUnExecuteType.Ignore);
            Assert.Equal(1, changes);
            Assert.True(stack.CanUndo);
            Run(stack, Command.EUnExecuteType.NotSupport);
            Assert.Equal(2, changes);
            Assert.False(stack.CanUndo);
        }

        [Fact]
        public void CommandsStack_Misuse()
        {
            var stack = new CommandsStack();
            // Undo and Redo on an empty stack are both expected to throw.
            Assert.ThrowsAny<Exception>(() => stack.Undo());
            Assert.ThrowsAny<Exception>(() => stack.Redo());
            Step a = Run(stack);
            // Running a pushed command again without an undo is refused.
            Assert.ThrowsAny<Exception>(() => a.Run(stack));
            // Throws, unlike ThrowsAny, requires the exception type to be exactly System.Exception
            // and not a subclass.
            Assert.Throws<Exception>(() => new Step(Command.EUnExecuteType.Support).Run(null));
        }

        [Fact]
        public void Command_ErrorIsLoggedAndNotPushed()
        {
            // Needed before the failing run so that the error goes to the fixture's log.
            TestInfo.IsTest = true;
            var stack = new CommandsStack();
            // The log length is taken before the run, so only text written by this run is
            // searched. The failing step must also stay off the stack and must not throw out of
            // Run.
            int logged = ProgramFixture.Log.Length;
            var step = new Step(Command.EUnExecuteType.Support) { Fail = true };
            step.Run(stack);
            Assert.False(stack.CanUndo);
            Assert.Contains("step failed", ProgramFixture.Log.Substring(logged));
        }

        static BinaryReader Reader(params byte[] bytes)
        {
            return new BinaryReader(new MemoryStream(bytes));
        }

        /// <summary>
        /// Writes each part by its runtime type with BinaryWriter, so values land little-endian in
        /// 1, 2 or 4 bytes. Any part that is not a byte, short or int must be a boxed float, or
        /// else the unboxing cast throws.
        /// </summary>
        static byte[] Bytes(params object[] parts)
        {
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            foreach (object o in parts)
            {
                if (o is byte) w.Write((byte)o);
                else if (o is short) w.Write((short)o);
                else if (o is int) w.Write((int)o);
                else w.Write((float)o);
            }
            return ms.ToArray();
        }

        [Fact]
        public void FileAccessor5_FullBlockGoesOnAndPartialEnds()
        {
            // The expected result joins the 32 integers of the first block with the 100 and -5 of
            // the second into one array of 34 values. Min and Max are taken over all 34.
            var parts = new object[] { (byte)0x81 }.Concat(Enumerable.Range(0, 32).Cast<object>()).Concat(new object[] { (byte)0, (byte)8, 100, -5, (byte)0 }).ToArray();
            ExtArray<int> a = new FileAccessor5().ReadInt32(34, Reader(Bytes(parts)));
            Assert.Equal(Enumerable.Range(0, 32).Concat(new[] { 100, -5 }), a.Array);
            Assert.Equal(-5, a.Min);
            Assert.Equal(100, a.Max);
        }

        [Fact]
        public void FileAccessor4_SixteenBitBlocks()
        {
            // The bare 0 literals are int, so each is written as four bytes. The reader is
            // expected to return 1.5, 2.5 and -1 with a Min of -1.
            ExtArray<float> a = new FileAccessor4().ReadFloat(3, Reader(Bytes((short)8, (short)0, 1.5f, 2.5f, 0, (short)4, (short)0, -1f, 0)));
            Assert.Equal(new[] { 1.5f, 2.5f, -1f }, a.Array);
            Assert.Equal(-1f, a.Min);
        }

        [Fact]
        public void FileAccessors_RefuseABlockLargerThanTheArray()
        {
            // Each reader must wrap the underlying InvalidDataException in BaseEcxeption when the
            // requested length is 1 but the stream holds a block of two values.
            var e = Assert.Throws<BaseEcxeption>(() => new FileAccessor5().ReadFloat(1, Reader(Bytes((byte)8, 1f, 2f, (byte)0))));
            Assert.IsType<InvalidDataException>(e.InnerException);
            e = Assert.Throws<BaseEcxeption>(() => new FileAccessor4().ReadInt32(1, Reader(Bytes((short)8, (short)0, 1, 2, 0))));
            Assert.IsType<InvalidDataException>(e.InnerException);
        }

        [Fact]
        public void FileAccessors_RefuseAStreamTooShort()
        {
            // A length of 10 against a stream with two values, and a length of 2 against one with
            // no values, must fail in the same wrapped way.
            var e = Assert.Throws<BaseEcxeption>(() => new FileAccessor5().ReadInt32(10, Reader(Bytes((byte)8, 1, 2, (byte)0))));
            Assert.IsType<InvalidDataException>(e.InnerException);
            e = Assert.Throws<BaseEcxeption>(() => new FileAccessor4().ReadFloat(2, Reader(Bytes((short)8, (short)0))));
            Assert.IsType<InvalidDataException>(e.InnerException);
        }

        /// <summary>
        /// Lays out a 10 by 10 square in the z = 0 plane as one four-corner face, with one alam
        /// value and a zeroed FullArray of 100 slots. Min and Max come from the given temperatures.
        /// </summary>
        static Construction Square(float[] temperatures)
        {
            var c = new Construction();
            c.XYZ = new float[] { 0, 0, 0, 10, 0, 0, 10, 10, 0, 0, 10, 0 };
            c.Connection = new[] { 0, 1, 2, 3 };
            c.Temeratures = new ExtArray<float> { Array = temperatures, Min = temperatures.Min(), Max = temperatures.Max() };
            c.alam = new ExtArray<float> { Array = new[] { 1f } };
            c.FullArray = new ExtArray<float> { Array = new float[100] };
            return c;
        }

        /// <summary>
        /// Status stays Unknown until both XYZ and Connection are set. An empty temperature array
        /// adds no Temperature flag, but a single value does.
        /// </summary>
        [Fact]
        public void Construction_DetectStatus()
        {
            var c = new Construction();
            Assert.Equal(Construction.eStatus.Unknown, c.Status);
            c.XYZ = new float[3];
            Assert.Equal(Construction.eStatus.Unknown, c.Status);
            c.Connection = new int[4];
            Assert.Equal(Construction.eStatus.Descr, c.Status);
            c.Temeratures = new ExtArray<float> { Array = new float[0] };
            Assert.Equal(Construction.eStatus.Descr, c.Status);
            c.Temeratures = new ExtArray<float> { Array = new float[1] };
            Assert.Equal(Construction.eStatus.Descr | Construction.eStatus.Temperature, c.Status);
        }

        [Fact]
        public void Temperatures_MapTheRangeOntoThePalette()
        {
            var t = new Temperatures();
            // The range 10 to 50 maps linearly onto 0 to 1, so 20 gives 0.25. With 32 palette
            // entries of three bytes, the legend holds 33 bounds, and entry 16 is 10 + 16 / 32 ×
            // 40 = 30.
            t.ReCalculate(Square(new[] { 10f, 20f, 30f, 50f }), new byte[32 * 3]);
            Assert.Equal(new[] { 0f, 0.25f, 0.5f, 1f }, t.TextureCoord);
            Assert.Equal(33, t.Legenda.Length);
            Assert.Equal(10f, t.Legenda[0]);
            Assert.Equal(30f, t.Legenda[16], 4);
            Assert.Equal(50f, t.Legenda[32]);
            // A null construction clears TextureCoord.
            t.ReCalculate(null, new byte[96]);
            Assert.Null(t.TextureCoord);
        }

        [Fact]
        public void Inaccuracys_WriteTheLargestFaceIntoTheSlots()
        {
            Construction c = Square(new[] { 10f, 12f, 14f, 11f });
            // Two corners are added at x = 20, and the second face reuses corners 1 and 2, so the
            // two faces share an edge.
            c.XYZ = c.XYZ.Concat(new float[] { 20, 0, 0, 20, 10, 0 }).ToArray();
            c.Connection = new[] { 0, 1, 2, 3, 1, 4, 5, 2 };
            c.Temeratures = new ExtArray<float> { Array = new[] { 10f, 12f, 14f, 11f, 12f, 20f } };
            c.alam = new ExtArray<float> { Array = new[] { 1f, 1f } };
            var i = new Inaccuracys();
            i.ReCalculate(c, new byte[96]);
            // Face 0: |10+14-(12+11)|/2 = 0.5; face 1: |12+20-(12+14)|/2 = 3.
            Assert.Equal(new[] { 0f, 32 / 33f }, i.TextureCoord);
            Assert.Equal(3f, c.FullArray.Array[8]);
            Assert.Equal(1f, c.FullArray.Array[9]);
            Assert.Equal(15f, c.FullArray.Array[10]);
            Assert.Equal(15f, c.FullArray.Array[28]);
            // The legend starts at the smallest face value, 0.5.
            Assert.Equal(0.5f, i.Legenda[0]);
            // With slot 27 set to 1, the second recalculation must keep the -1 placed in slot 28
            // and not write 15 there again.
            c.FullArray.Array[27] = 1;
            c.FullArray.Array[28] = -1;
            i.ReCalculate(c, new byte[96]);
            Assert.Equal(-1f, c.FullArray.Array[28]);
        }

        [Fact]
        public void SceneView_TiltedFaceFallsBackToInverseDistance()
        {
            ProgramFixture p = ProgramFixture.Shared;
            p.Open(ModelFiles.Write("tilted", 5, new float[] { 0, 10, 10, 0 }, new float[] { 0, 0, 10, 10 }, new float[] { 0, 10, 10, 0 },
                new[] { 0, 1, 2, 3 }, new float[] { 10, 20, 30, 60 }));
            SceneView view = p.Scene.View;
            p.Ui(() =>
            {
                // Set together, as a pick sets them.
                view.SuspendChanged();
                view.SelectedPolygonIndex = 0;
                view.LastClickCoordinate = new Point3d(2, 5, 8);
                view.ResumeChanged();
            });
            // No axis is constant on the face (z is read flipped: 10 - x), so the weights are
            // 1 / distance to each corner: 31,83 rather than the mean 30.
            Assert.Equal(31.83f, view.LastClickValue.Value, 2);
        }

        [Fact]
        public void SceneView_DefaultPositionTakesTheLevelPastTheClosest()
        {
            ProgramFixture p = ProgramFixture.Shared;
            // 1000 wide: 0,74 * 1200 is the closest level, 1,25 * 1200 the first farther one.
            p.Open(ModelFiles.Plate("wide", width: 1000));
            Assert.Equal(2, p.Scene.View.ZoomIndex);
        }

        [Fact]
        public void ConcreteCommandZoom_ClampsAndRefusesBadParams()
        {
            ProgramFixture p = ProgramFixture.Shared;
            p.Open(ModelFiles.Plate("clamp"));
            var zoom = new ConcreteCommandZoom();
            // Binding with neither the flag nor an index is refused, and so is binding with both.
            Assert.ThrowsAny<Exception>(() => zoom.BindParams(p.Scene, null, null));
            Assert.ThrowsAny<Exception>(() => zoom.BindParams(p.Scene, true, 3));
            // An index past the end is clamped to the last zoom level.
            zoom.BindParams(p.Scene, null, 999);
            Assert.Equal(p.Scene.ZoomLevelInfo.Length - 1, zoom.GetZoomIndex);
            // Puts the toolbar zoom box on its first entry. Binding with true and no index then
            // yields index 0, and the command reports that it can't execute.
            p.Ui(() => p.Get<System.Windows.Forms.ToolStripComboBox>("tsZoom").SelectedIndex = 0);
            zoom.BindParams(p.Scene, true, null);
            Assert.Equal(0, zoom.GetZoomIndex);
            Assert.False(zoom.CanExecute);
        }

        [Fact]
        public void Scene_ShiftKeepsTheDistanceBetweenMarkedPoints()
        {
            ProgramFixture p = ProgramFixture.Shared;
            p.Open(ModelFiles.Plate("shift"));
            float[] slots = p.Scene.Construction.FullArray.Array;
            // Slots 35 to 37 hold (1, 2, 2) and slots 22 to 24 hold (4, 6, 2), which lie √(3² +
            // 4²) = 5 apart.
            slots[35] = 1; slots[36] = 2; slots[37] = 2;
            slots[22] = 4; slots[23] = 6; slots[24] = 2;
            p.Key(System.Windows.Forms.Keys.ShiftKey);
            // After one Shift press, the test expects 5 in slot 38, 2 in slot 34, and slots 35 to
            // 37 copied from slots 22 to 24.
            Assert.Equal(5f, slots[38]);
            Assert.Equal(2f, slots[34]);
            Assert.Equal(new[] { 4f, 6f, 2f }, slots.Skip(35).Take(3));
            // From 2 the cycle restarts at 0 and counts up again; the point is the one kept.
            p.Key(System.Windows.Forms.Keys.ShiftKey);
            Assert.Equal(1f, slots[34]);
            // Both triples are now equal, so the distance written to slot 38 is 0.
            Assert.Equal(0f, slots[38]);
        }

        [Fact]
        public void MoveToNearestVertex_NeedsASelectedFace()
        {
            ProgramFixture p = ProgramFixture.Shared;
            p.Open(ModelFiles.Plate("nothing picked"));
            var move = new CommandCheckerMoveToNearestVertex();
            move.BindParams(p.Scene);
            // With no face picked in a freshly opened plate, the command must not be runnable.
            Assert.False(move.CanExecute);
        }

        [Fact]
        public void BaseEcxeption_FullMessageWalksTheChain()
        {
            // Each exception in the chain yields three lines, outer first. A null exception yields
            // an empty string.
            string full = BaseEcxeption.GenerateFullMessage(new BaseEcxeption(new InvalidOperationException("inner")));
            string[] lines = full.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[]
            {
                "Exception Type = 'Temper.ValneTix.BaseEcxeption'", "Message = ''", "TargetSite = 'Unknown'",
                "Exception Type = 'System.InvalidOperationException'", "Message = 'inner'", "TargetSite = 'Unknown'"
            }, lines);
            Assert.Equal("", BaseEcxeption.GenerateFullMessage(null));
        }
    }
}
