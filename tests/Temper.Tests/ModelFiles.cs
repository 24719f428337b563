using System;
using System.Collections.Generic;
using System.IO;

namespace Temper.Tests
{
    /// <summary>
    /// Writes model files (NAME.xyz, NAME.fsv, NAME.mnm) in the format ConcreteCommandFileOpen reads.
    /// Version 5: a leading 'K', blocks of one size byte, at most 32 values, one trailing byte, 0x81
    /// for a full block that goes on. Version 4: 16-bit byte count, 16-bit filler, at most 64
    /// values, 32-bit trailer.
    /// </summary>
    public static class ModelFiles
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "TemperTests" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// A flat plate in z = 0 of nx by ny faces, width by height, temperature 10 + x.
        /// </summary>
        public static string Plate(string name, int version = 5, float width = 300, float height = 200, string mnm = null)
        {
            const int nx = 6, ny = 4;
            var x = new List<float>(); var y = new List<float>(); var z = new List<float>();
            for (int j = 0; j <= ny; j++)
                for (int i = 0; i <= nx; i++)
                {
                    x.Add(width * i / nx); y.Add(height * j / ny); z.Add(0);
                }
            var quads = new List<int>();
            for (int j = 0; j < ny; j++)
                for (int i = 0; i < nx; i++)
                {
                    int a = j * (nx + 1) + i;
                    quads.AddRange(new[] { a, a + 1, a + nx + 2, a + nx + 1 });
                }
            return Write(name, version, x.ToArray(), y.ToArray(), z.ToArray(), quads.ToArray(), x.ConvertAll(v => 10 + v).ToArray(), mnm);
        }

        /// <summary>
        /// Writes NAME.xyz and, with temperatures, NAME.fsv (and NAME.mnm with its text); returns the .xyz path.
        /// </summary>
        public static string Write(string name, int version, float[] x, float[] y, float[] z, int[] quads, float[] temperatures, string mnm = null)
        {
            Directory.CreateDirectory(Folder);
            string path = Path.Combine(Folder, name);
            int p = x.Length, f = quads.Length / 4;
            using (var w = new BinaryWriter(File.Create(path + ".xyz")))
            {
                if (version == 5) w.Write((byte)'K');
                Ints(w, version, new[] { p, 0, f, 130, -1, 1401, 1000, 2, 8, 9 });
                Floats(w, version, x); Floats(w, version, y); Floats(w, version, z);
                Ints(w, version, new int[0]);
                Ints(w, version, quads);
            }
            if (temperatures != null)
                using (var w = new BinaryWriter(File.Create(path + ".fsv")))
                {
                    var header = new int[100];
                    header[7] = 25000; header[8] = 90000; header[9] = 1500;
                    if (version == 5) w.Write((byte)'K');
                    Ints(w, version, header);
                    Floats(w, version, temperatures);
                    if (version == 5)
                    {
                        var alam = new float[f];
                        for (int i = 0; i < f; i++) alam[i] = 1.5f;
                        Floats(w, version, alam);
                        w.Write((byte)0);
                    }
                }
            if (mnm != null) File.WriteAllText(path + ".mnm", mnm);
            return path + ".xyz";
        }

        static void Ints(BinaryWriter w, int version, int[] values)
        {
            Blocks(w, version, values.Length, i => w.Write(values[i]));
        }

        static void Floats(BinaryWriter w, int version, float[] values)
        {
            Blocks(w, version, values.Length, i => w.Write(values[i]));
        }

        static void Blocks(BinaryWriter w, int version, int length, Action<int> write)
        {
            int max = version == 5 ? 32 : 64;
            for (int start = 0; start < length; start += max)
            {
                int n = Math.Min(max, length - start);
                if (version == 5) w.Write((byte)(n == max && start + n < length ? 0x81 : n * 4));
                else { w.Write((short)(n * 4)); w.Write((short)0); }
                for (int i = start; i < start + n; i++) write(i);
                if (version == 5) w.Write((byte)0); else w.Write(0);
            }
        }
    }
}
