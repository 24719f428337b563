/*
 * Loads a construction from a group of files that share one base name: the .xyz geometry file, an
 * optional .mnm text file and an optional .fsv temperature file. Execute uses the path bound
 * through BindParams, or asks for one in an open dialog when that path is null. ReadFiles then
 * fills a new Construction in stages, in a fixed order, because later stages depend on the point
 * count p, the face count f, the accessor and the snapshot count set by earlier ones. A failure
 * inside a stage is wrapped with that stage's name and becomes an Error result naming the file in
 * progress. Only full success replaces the Scene's Construction.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Temper.Controller;
using Temper.Model;
using Temper.Model.FileAccessors;

namespace Temper.Commands
{
    public class ConcreteCommandFileOpen : CommandWithCheckerForIgnore
    {
        Scene receiver;

        #region implemented abstract members of Command

        public override bool CanExecute
        {
            get
            {
                return base.CanExecute && receiver != null;
            }
        }

        public override EUnExecuteType SupportUnExecute
        {
            get
            {
                return EUnExecuteType.NotSupport;
            }
        }

        /// <summary>
        /// Path bound through BindParams. When it is set, the open dialog is skipped.
        /// </summary>
        String m_path;
        protected override CommandResult ExecuteBody()
        {
            var myOpenDlg = new OpenFileDialog
            {
                AddExtension = true,
                CheckFileExists = true,
                DefaultExt = "*.xyz",
                Filter = "Файлы Temper 4 (*.xyz)|*.xyz",
                FilterIndex = 0
            };

            // The || short-circuits, so the dialog is shown only when m_path is null. With a bound
            // path the user is never asked.
            if ((m_path != null) || (myOpenDlg.ShowDialog() == DialogResult.OK))
            {
                var f_path = m_path;
                if (f_path == null)
                {
                    f_path = myOpenDlg.FileName;
                }
                return ReadFiles(f_path);

            }
            return new CommandResult(CommandResultEnum.Cancel, "FileOpen");
        }

        /// <summary>
        /// The extension of xyz_path is dropped and the three extensions are appended in turn. For
        /// example, "dir/model.fsv" still opens "dir/model.xyz", "dir/model.mnm" and
        /// "dir/model.fsv".
        /// </summary>
        private CommandResult ReadFiles( string xyz_path )
        {
            // Holds the name of the file currently being read, so the outer catch can name it in
            // the Error result.
            var file = "";
            try
            {
                var construct = new Construction();

                var filenameNoExtension = Path.Combine(Path.GetDirectoryName(xyz_path), Path.GetFileNameWithoutExtension(xyz_path));
                var geomfile = filenameNoExtension + ".xyz";
                BaseFileAccessor accessor;
                int p;
                int f;
                ValneTix.ExtArray<float> aXArray;
                ValneTix.ExtArray<float> aYArray;
                ValneTix.ExtArray<float> aZArray;
                try
                {
                    file = geomfile;
                    // Missing geometry is fatal. The exception is wrapped as "read xyz" and ends
                    // in an Error result.
                    if (!File.Exists(geomfile))
                        throw new Exception("File not exists " + geomfile);

                    using (var readerGeom = new StreamReader(geomfile))
                    {
                        using (var br = new BinaryReader(readerGeom.BaseStream))
                        {
                            construct.FileFullPath = geomfile;
                            var defaultAccessor = new FileAccessor5();
                            // FullArray is created through a FileAccessor5 with a count of 100
                            // before the file's format is known. Positions 0 to 39 are filled in
                            // below.
                            construct.FullArray = defaultAccessor.CreateFloat(100, br);
                            // A leading 'K' selects the FileAccessor5 format. PeekChar does not
                            // advance the stream, so ReadByte is needed to skip that byte before
                            // the header. Any other first character means the file is read with
                            // FileAccessor4 from the same position.
                            if (br.PeekChar() == 'K')
                            {
                                accessor = new FileAccessor5();
                                br.ReadByte();
                            }
                            else
                            {
                                accessor = new FileAccessor4();
                            }
                            // Ten header integers are read. Entry 0 is the point count p, entry 1
                            // is the box count and entry 2 is the face count f.
                            var initarray = accessor.ReadInt32(10, br).Array;
                            // For the FileAccessor4 format, only entries 0 to 2 are taken from the
                            // file. Entries 3 to 9 are overwritten with fixed values, which sets
                            // entry 5 to 1401 and entry 6 to 1000, so the scale becomes 1:1 below.
                            if (accessor is FileAccessor4)
                            {
                                initarray[3] = 130;
                                initarray[4] = -1;
                                initarray[5] = 1401;
                                initarray[6] = 1000;
                                initarray[7] = 2;
                                initarray[8] = 8;
                                initarray[9] = 9;
                            }
                            // The header integers are copied into FullArray positions 0 to 9 as
                            // floats.
                            for (var i = 0; i < 10; i++)
                                construct.FullArray.Array[i] = initarray[i];
                            // This is only a warning, and loading continues.
                            if (initarray[5] > 1404)
                            {
                                MessageBox.Show(" Файл создан в версии программы более поздней, чем 6.14.04**. Обновите программу.");
                            }
                            // These positions get fixed starting values. Position 27 is later
                            // replaced by the snapshot count when there are several snapshots.
                            construct.FullArray.Array[27] = 0;
                            construct.FullArray.Array[34] = 1;
                            construct.FullArray.Array[39] = 0;
                            construct.FullArray.Array[38] = 0;
                            construct.FullArray.Array[20] = 3;
                            construct.FullArray.Array[19] = -1;
                            // Any stored scale other than 100, 1000 or 10000 is treated as 1000.
                            // For example, 500 becomes 1000 and then 1. The tests run in order,
                            // and once 1000 has become 1 the later tests no longer match.
                            var scale = construct.FullArray.Array[6];
                            if (scale != 1000 && scale != 10000 && scale != 100)
                                scale = 1000;
                            if (scale == 1000)
                                scale = 1;// масштаб 1:1
                            if (scale == 10000)
                                scale = 0.1F;// масштаб 10:1
                            if (scale == 100)
                                scale = 10;// масштаб 1:10

                            construct.FullArray.Array[6] = scale;
                            // The user is warned only when the scale is not 1:1.
                            if (scale == 0.1F)
                            {
                                MessageBox.Show("Будьте внимательны, мастаб= 10:1");
                            }

                            if (scale == 10)
                            {
                                MessageBox.Show("Будьте внимательны, мастаб= 1:10");
                            }


                            p = initarray[0];
                            construct.BoxCount = initarray[1];
                            f = initarray[2];
                            // The file holds three separate blocks of p floats each: all X values,
                            // then all Y values, then all Z values.
                            aXArray = accessor.ReadFloat(p, br);
                            aYArray = accessor.ReadFloat(p, br);
                            aZArray = accessor.ReadFloat(p, br);
                            // Each center is the midpoint of its range. For example, MinX = 2 and
                            // MaxX = 10 give CenterX = 6.
                            construct.MaxX = aXArray.Max;
                            construct.MinX = aXArray.Min;
                            construct.CenterX = construct.MinX + (construct.MaxX - construct.MinX) / 2;

                            construct.MaxY = aYArray.Max;
                            construct.MinY = aYArray.Min;
                            construct.CenterY = construct.MinY + (construct.MaxY - construct.MinY) / 2;

                            construct.MaxZ = aZArray.Max;
                            construct.MinZ = aZArray.Min;
                            construct.CenterZ = construct.MinZ + (construct.MaxZ - construct.MinZ) / 2;
                            // Each Z is reflected within its range using the Max and Min read
                            // above: z' = Max - z + Min. For example, with Min 0 and Max 5, z = 1
                            // becomes 4.
                            for (var i = 0; i < p; i++)
                            {
                                aZArray.Array[i] = aZArray.Max - aZArray.Array[i] + aZArray.Min;
                            }
                            // The bounds and the center are taken again from aZArray after the
                            // reflection. FullArray[33] stores MaxZ + MinZ, the same sum used by
                            // the reflection.
                            construct.MaxZ = aZArray.Max;
                            construct.FullArray.Array[33] = construct.MaxZ + aZArray.Min;
                            construct.MinZ = aZArray.Min;
                            construct.CenterZ = construct.MinZ + (construct.MaxZ - construct.MinZ) / 2;

                            // The box data, BoxCount * 8 integers, is read and discarded only to
                            // move the stream to the connection table.
                            accessor.ReadInt32(construct.BoxCount * 8, br);
                            // Connection holds four point indices per face, so face m uses entries
                            // m*4 to m*4+3.
                            construct.Connection = accessor.ReadInt32(f * 4, br).Array;
                            // Coordinates are interleaved with reflected Z values. Point i sits at
                            // positions 3i, 3i+1 and 3i+2, so point 2 fills positions 6, 7 and 8.
                            construct.XYZ = new float[p * 3];
                            for (var i = 0; i < p; i++)
                            {
                                construct.XYZ[i * 3] = aXArray.Array[i];
                                construct.XYZ[i * 3 + 1] = aYArray.Array[i];
                                construct.XYZ[i * 3 + 2] = aZArray.Array[i];
                            }
                        }
                    }
                }
                catch (Exception exe)
                {
                    throw new ValneTix.BaseEcxeption("read xyz", exe);
                }
                // These stay 0 unless the .mnm file is long enough and its fields parse.
                var readRo = 0f;
                var readRs = 0f;

                var snapshotCount = 0;
                var mnmState = 0;
                #region reading mnm file 
                try
                {
                    var meanDatafile = filenameNoExtension + ".mnm";
                    file = meanDatafile;
                    long mnmFileLen = 0;
                    if (File.Exists(meanDatafile))
                    {
                        var fi = new FileInfo(meanDatafile);
                        mnmFileLen = fi.Length;
                    }
                    // A missing file, or one of 40 bytes or less, takes the else branch with a
                    // single snapshot.
                    if (mnmFileLen > 40)
                    {
                        mnmState = 1;
                        string text = File.ReadAllText(meanDatafile);
                        // The file is read as fixed-column text, and characters 1 to 6 hold the
                        // snapshot count. Convert.ToInt32 throws on text that is not an integer,
                        // which ends the load with a "read MNM" error.
                        var field = text.Substring(1, 6);
                        snapshotCount = Convert.ToInt32(field);
                        if (snapshotCount > 1)
                        {
                            MessageBox.Show(@"Оттрыт файл с нестационарным температурным полем. Для просмотра используйте NumericUpDoun на панели. Сейчас открыт слепок №=0 (всего " + snapshotCount + @" слепков).");
                        }

                        var roPos = text.IndexOf("Ro=");
                        // The sign of Ro is at column 7, or at column 8 when column 7 is blank.
                        field = text.Substring(7, 1);
                        if (field == " ")
                            field = text.Substring(8, 1);
                        var value = -1f;
                        if (field == "-")
                        {
                            // The digits at columns 10 to 19 become a fraction after a "0,"
                            // prefix. For example, a "-" sign and digits "25" give "-0,25".
                            // TryParse uses the current culture, so this form expects a comma as
                            // the decimal separator. On failure, readRo keeps 0.
                            field = "-0," + text.Substring(10, 10).Trim();
                            if (float.TryParse(field, out value))
                                readRo = value;
                        }
                        else
                        {
                            field = "0," + text.Substring(10, 10).Trim();
                            value = -1f;
                            if (float.TryParse(field, out value))
                                readRo = value;
                        }

                        // Rs is read the same way as Ro, with its sign at column 21 and its digits
                        // at columns 23 to 32.
                        field = text.Substring(21, 1);

                        if (field == "-")
                        {
                            field = "-0," + text.Substring(23, 10).Trim();
                            value = -1f;
                            if (float.TryParse(field, out value))
                                readRs = value;
                        }
                        else
                        {
                            field = "0," + text.Substring(23, 10).Trim();
                            value = -1f;
                            if (float.TryParse(field, out value))
                                readRs = value;
                        }

                        // When "Ro=" is present, 11 characters starting five places after it are
                        // read. A D exponent marker is changed to E so that TryParse accepts it.
                        // For example, "12345D-02" becomes "0,12345E-02".
                        if (roPos > -1)
                        {
                            var roText = "0," + text.Substring(roPos + 5, 11).Trim().Replace("D", "E");
                            var ro = -1f;
                            if (float.TryParse(roText, out ro))
                            {
                                construct.Ro = ro;
                            }
                        }
                      }
                    else
                    {
                        mnmState = -1;
                        snapshotCount = 1;
                    }
                }
                catch (Exception exe)
                {
                    throw new ValneTix.BaseEcxeption("read MNM", exe);
                }
                #endregion
                #region reading temperature
                try
                {
                    var heateddataFileName = filenameNoExtension + ".fsv";
                    file = heateddataFileName;
                    if (File.Exists(heateddataFileName))
                    {
                        using (var readerTemp = new StreamReader(heateddataFileName))
                        {
                            using (var br = new BinaryReader(readerTemp.BaseStream))
                            {
                                // ksoob is the snapshot count implied by the .fsv length. It is
                                // compared with the .mnm count and then replaced by it.
                                long ksoob = 1;
                                long fileLength = 0;

                                // fileSym starts at 1277 and becomes 1288 only for a FileAccessor5
                                // file whose length matches the full layout. Later it decides how
                                // alam is read and in which order.
                                var fileSym = 1277;
                                // staticd is header entry 5, which is 1401 for every FileAccessor4
                                // file.
                                var staticd = (int) construct.FullArray.Array[5];
                                long snapshotSize;
                                object[] message;

                                if (accessor is FileAccessor4)
                                {
                                    var fi = new FileInfo(heateddataFileName);
                                    fileLength = fi.Length - 409; // 409 byte offset
                                    var iz1 = p/64;
                                    var ost1 = p - iz1*64;
                                    var nd = 1L;
                                    if (ost1 == 0)
                                        nd = 0;
                                    // Points are stored in groups of 64: each full group takes 256
                                    // bytes plus 8, and a partial group adds 8 plus 4 per point.
                                    // For example, p = 130 gives iz1 = 2 and ost1 = 2, so the size
                                    // is 3*8 + 2*256 + 2*4 = 544.
                                    snapshotSize = (iz1 + nd)*8 + iz1*16*16 + ost1*4;
                                    ksoob = fileLength/snapshotSize;
                                    // A 100-integer header is read only to move past it.
                                    accessor.ReadInt32(100, br);
                                }
                                else
                                {
                                    var fi = new FileInfo(heateddataFileName);
                                    fileLength = fi.Length;
                                    var iz1 = p/32;
                                    var ost1 = p - iz1*32;
                                    var nd = 1L;
                                    if (ost1 == 0)
                                        nd = 0;
                                    // Here points are stored in groups of 32, with 2 bytes of
                                    // overhead per group. For example, p = 70 gives iz1 = 2 and
                                    // ost1 = 6, so the size is 3*2 + 2*128 + 6*4 = 286.
                                    snapshotSize = (iz1 + nd)*2 + iz1*16*8 + ost1*4;
                                    var iz2 = f/32;
                                    var ost2 = f - iz2*32;
                                    nd = 1L;
                                    if (ost2 == 0)
                                        nd = 0;
                                    // The alam block of f faces uses the same grouping. For
                                    // example, f = 64 gives iz2 = 2, ost2 = 0 and nd = 0, so
                                    // alamSize = 2*2 + 2*128 = 260.
                                    var alamSize = (iz2 + nd)*2 + iz2*128 + ost2*4;
                                    ksoob = (fileLength - 410 - alamSize)/snapshotSize;
                                    // One byte is skipped before the 100-integer header. Header
                                    // entries 7 to 9 go into FullArray positions 13 to 15.
                                    br.ReadBytes(1);
                                    var header = accessor.ReadInt32(100, br).Array;
                                    construct.FullArray.Array[13] = header[7];
                                    construct.FullArray.Array[14] = header[8];
                                    construct.FullArray.Array[15] = header[9];

                                    // A length within 10 bytes of all snapshots plus the alam
                                    // block plus 410 sets fileSym to 1288. Otherwise the user is
                                    // warned and ksoob is recomputed without the alam block. A
                                    // second diagnostic box appears if that layout is also off by
                                    // more than 10 bytes.
                                    if (Math.Abs(fileLength - (snapshotSize*snapshotCount + alamSize + 410)) < 10)
                                        fileSym = 1288;
                                    else
                                    {
                                        MessageBox.Show(
                                            " Не произведен расчет на сервере. Искажения будут отображены не корректно! Произведите расчет на сервере. Дискретизацию и Граничные условия изменять не надо.");
                                        ksoob = (fileLength - 410)/snapshotSize;
                                        fileSym = 1277;
                                        if (Math.Abs(fileLength - (snapshotSize*snapshotCount + 410)) > 10)
                                        {
                                            message =
                                                new object[] {"lenf: ", fileLength, " ofse: ", snapshotSize, " ofse5: ", alamSize, " dl=", fileLength - snapshotSize - 410};
                                            MessageBox.Show(string.Concat(message));
                                        }
                                    }
                                }

                                // A mismatch is only reported, and the .mnm snapshot count then
                                // wins on the next line.
                                if ((ksoob != snapshotCount) && ((snapshotCount != 0)))
                                {
                                    message = new Object[] {"Errors!!!ks: ", snapshotCount, " <>  ns: ", ksoob};
                                    MessageBox.Show(string.Concat(message));
                                }
                                ksoob = snapshotCount;
                                // Several snapshots are read one after another into Nestacionary,
                                // p floats each, with snapshot i starting at i*p. For example,
                                // with p = 100 snapshot 2 fills positions 200 to 299.
                                if (ksoob > 1)
                                {
                                    construct.Nestacionary = new float[p*ksoob];
                                    long p1 = 0;
                                    for (var i = 0; i < ksoob; i++)
                                    {
                                        construct.Temeratures = accessor.ReadFloat(p, br);
                                        for (var j = 0; j < p; j++)
                                        {
                                            construct.Nestacionary[p1 + j] = construct.Temeratures.Array[j];
                                        }
                                        p1 = p1 + p;
                                    }
                                    // With fileSym 1277 alam is built with CreateFloat, and with
                                    // 1288 it is built with ReadFloat.
                                    if (fileSym == 1277)
                                        construct.alam = accessor.CreateFloat(f, br);
                                    else
                                        construct.alam = accessor.ReadFloat(f, br);
                                    // Every face of every snapshot is scanned for the overall
                                    // temperature extremes, the snapshots where they occur, and
                                    // the face with the largest inaccuracy.
                                    var maxInaccuracyFace = -1;
                                    var maxInaccuracySnapshot = -1;
                                    var minTempSnapshot = -1;
                                    var maxTempSnapshot = -1;


                                    var maxmaxtemp = -999f;
                                    var minmintemp = 999999f;
                                    var maxInaccuracy = -10.0f;

                                    p1 = 0;
                                    for (var i = 0; i < ksoob; i++)
                                    {
                                        for (var m = 0; m < f; m++)
                                        {
                                            var ma = construct.Connection[m*4];
                                            var mb = construct.Connection[m*4 + 1];
                                            var mc = construct.Connection[m*4 + 2];
                                            var md = construct.Connection[m*4 + 3];

                                            var ta = construct.Nestacionary[p1 + ma];
                                            if (ta > maxmaxtemp)
                                            {
                                                maxmaxtemp = ta;
                                                maxTempSnapshot = i;
                                            }
                                            if (ta < minmintemp)
                                            {
                                                minmintemp = ta;
                                                minTempSnapshot = i;
                                            }

                                            var tb = construct.Nestacionary[p1 + mb];
                                            if (tb > maxmaxtemp)
                                            {
                                                maxmaxtemp = tb;
                                                maxTempSnapshot = i;
                                            }
                                            if (tb < minmintemp)
                                            {
                                                minmintemp = tb;
                                                minTempSnapshot = i;
                                            }


                                            var tc = construct.Nestacionary[p1 + mc];
                                            if (tc < minmintemp)
                                            {
                                                minmintemp = tc;
                                                minTempSnapshot = i;
                                            }
                                            if (tc > maxmaxtemp)
                                            {
                                                maxmaxtemp = tc;
                                                maxTempSnapshot = i;
                                            }

                                            var td = construct.Nestacionary[p1 + md];

                                            if (td < minmintemp)
                                            {
                                                minmintemp = td;
                                                minTempSnapshot = i;
                                            }
                                            if (td > maxmaxtemp)
                                            {
                                                maxmaxtemp = td;
                                                maxTempSnapshot = i;
                                            }


                                            // The inaccuracy is half the difference between the
                                            // two diagonal sums of the face. For example, ta = 10,
                                            // tc = 20, tb = 12 and td = 14 give |30 - 26| * 0.5 =
                                            // 2. The comparison is strict, so the first face to
                                            // reach a value keeps it.
                                            var inaccuracy = Math.Abs((ta + tc - (tb + td))*0.5f);
                                            if (inaccuracy > maxInaccuracy)
                                            {
                                                maxInaccuracy = inaccuracy;
                                                maxInaccuracyFace = m;
                                                maxInaccuracySnapshot = i;
                                            }
                                        }
                                        p1 = p1 + p;
                                    }
                                    // Positions 8 and 9 from the header are replaced here.
                                    // maxInaccuracy starts at -10 and every inaccuracy is at least
                                    // 0, so when f is at least 1 the first face always sets
                                    // maxInaccuracyFace.
                                    construct.FullArray.Array[8] = maxInaccuracy;
                                    construct.FullArray.Array[9] = maxInaccuracyFace;


                                    // The center of the worst face is the average of its four
                                    // points on each axis. The Z average uses the reflected
                                    // values.
                                    var center = aXArray.Array[construct.Connection[maxInaccuracyFace*4]];
                                    center = center + aXArray.Array[construct.Connection[maxInaccuracyFace*4 + 1]];
                                    center = center + aXArray.Array[construct.Connection[maxInaccuracyFace*4 + 2]];
                                    center = center + aXArray.Array[construct.Connection[maxInaccuracyFace*4 + 3]];

                                    center = center*0.25f;
                                    construct.FullArray.Array[28] = center;

                                    center = aYArray.Array[construct.Connection[maxInaccuracyFace*4]];
                                    center = center + aYArray.Array[construct.Connection[maxInaccuracyFace*4 + 1]];
                                    center = center + aYArray.Array[construct.Connection[maxInaccuracyFace*4 + 2]];
                                    center = center + aYArray.Array[construct.Connection[maxInaccuracyFace*4 + 3]];

                                    center = center*0.25f;
                                    construct.FullArray.Array[29] = center;
                                    center = aZArray.Array[construct.Connection[maxInaccuracyFace*4]];
                                    center = center + aZArray.Array[construct.Connection[maxInaccuracyFace*4 + 1]];
                                    center = center + aZArray.Array[construct.Connection[maxInaccuracyFace*4 + 2]];
                                    center = center + aZArray.Array[construct.Connection[maxInaccuracyFace*4 + 3]];

                                    center = center*0.25f;
                                    construct.FullArray.Array[30] = center;


                                    construct.FullArray.Array[25] = maxInaccuracySnapshot;
                                    construct.FullArray.Array[27] = snapshotCount;
                                    construct.FullArray.Array[31] = minTempSnapshot;
                                    construct.FullArray.Array[32] = maxTempSnapshot;

                                    // The displayed snapshot is fixed to the first one. After
                                    // clamping it to the range 1 to snapshotCount, p1 is 0.
                                    ksoob = 1; // первый слепок

                                    if (ksoob > snapshotCount)
                                        ksoob = snapshotCount;
                                    if (ksoob < 1)
                                        ksoob = 1;
                                    p1 = (ksoob - 1)*p;

                                    for (var i = 0; i < p; i++)
                                    {
                                        construct.Temeratures.Array[i] = construct.Nestacionary[p1 + i];
                                    }

                                    construct.Ns = snapshotCount;
                                    // For FileAccessor4, alam is built through a temporary
                                    // FileAccessor5, and the accessor is then set back to
                                    // FileAccessor4.
                                    if (accessor is FileAccessor4)
                                    {
                                        accessor = new FileAccessor5();
                                        construct.alam = accessor.CreateFloat(f, br);
                                        accessor = new FileAccessor4();
                                    }
                                }
                                else if ((staticd == 1288) && (fileSym == 1288))
                                {
                                    MessageBox.Show("Старая версия файла! Произведите пересохранение файлов.");
                                    construct.Temeratures = accessor.ReadFloat(p, br);
                                    if (accessor is FileAccessor4)
                                    {
                                        accessor = new FileAccessor5();
                                        construct.alam = accessor.CreateFloat(f, br);
                                        accessor = new FileAccessor4();
                                    }
                                    else
                                    {
                                        MessageBox.Show("Static 1288 read");
                                        construct.alam = accessor.CreateFloat(f, br);
                                    }
                                }
                                else
                                {
                                    // The read order depends on fileSym, because the stream is
                                    // sequential. With 1277, alam comes before the temperatures;
                                    // with 1288, the temperatures come first.
                                    if (fileSym == 1277)
                                    {
                                        if (accessor is FileAccessor4)
                                        {
                                            accessor = new FileAccessor5();
                                            construct.alam = accessor.CreateFloat(f, br);
                                            accessor = new FileAccessor4();
                                        }
                                        else
                                            construct.alam = accessor.CreateFloat(f, br);
                                        construct.Temeratures = accessor.ReadFloat(p, br);
                                    }
                                    else
                                    {
                                        construct.Temeratures = accessor.ReadFloat(p, br);
                                        construct.alam = accessor.ReadFloat(f, br);
                                    }
                                }
                            }
                        }
                        // Min and Max are reset to wide starting values before they are searched.
                        construct.Temeratures.Max = -999999999;
                        construct.Temeratures.Min = 999999999;
                        // With several snapshots, every stored value is searched, and NuMinTemp
                        // and NuMaxTemp get the point index i within its snapshot.
                        if (snapshotCount > 1) // read info from mnm
                        {
                            var l = 0;
                            for (var j = 0; j < snapshotCount; j++)
                            {
                                for (var i = 0; i < p; i++)
                                {
                                    var yy = construct.Nestacionary[l];
                                    if (yy < construct.Temeratures.Min)
                                    {
                                        construct.Temeratures.Min = yy;
                                        construct.NuMinTemp = i;
                                    }
                                    if (yy > construct.Temeratures.Max)
                                    {
                                        construct.Temeratures.Max = yy;
                                        construct.NuMaxTemp = i;
                                    }
                                    l++;
                                }
                            }

                            construct.FullArray.Array[17] = construct.Temeratures.Min;
                            construct.FullArray.Array[18] = construct.Temeratures.Max;
                        }
                        else
                        {
                            // With a single snapshot, only points referenced by a face are
                            // searched. NuMinTemp first holds a position in Connection and is then
                            // mapped to a point index: for example, if the minimum is at position
                            // 5 and Connection[5] = 17, it becomes 17.
                            for (var i = 0; i < construct.Connection.Length; i++)
                            {
                                var yy = construct.Temeratures.Array[construct.Connection[i]];
                                if (yy < construct.Temeratures.Min)
                                {
                                    construct.Temeratures.Min = yy;
                                    construct.NuMinTemp = i;
                                }
                                if (yy > construct.Temeratures.Max)
                                {
                                    construct.Temeratures.Max = yy;
                                    construct.NuMaxTemp = i;
                                }
                            }

                            construct.NuMinTemp = construct.Connection[construct.NuMinTemp];
                            construct.NuMaxTemp = construct.Connection[construct.NuMaxTemp];

                            construct.FullArray.Array[17] = construct.Temeratures.Min;
                            construct.FullArray.Array[18] = construct.Temeratures.Max;
                        }

                        construct.Temeratures.Max = construct.Temeratures.Max + 0.001f; // need for trasholds in messages
                        // When the .mnm file was read, its range replaces the computed Min and
                        // Max. FullArray positions 17 and 18 keep the computed values.
                        if (mnmState == 1)
                        {
                            readRs = readRs + 0.001f;
                            construct.Temeratures.Max = readRs;
                            construct.Temeratures.Min = readRo;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Отсутствует файл температур! " + heateddataFileName);
                    }

                    // fill values for distributed z diagram
                    var maxz = (int) ((construct.MaxZ - construct.MinZ)*100) + 100;
                    // This also runs when the .fsv file is missing. Z levels are counted in 0.01
                    // steps, with the span times 100 plus 100 buckets. For example, MinZ 0 and
                    // MaxZ 0.5 give 150 buckets, and z = 0.237 falls in bucket 23. FullArray[26]
                    // receives the number of occupied buckets.
                    var arrayDiagram = new int[maxz];
                    for (var i = 0; i < maxz; i++)
                    {
                        arrayDiagram[i] = 0;
                    }
                    for (var i = 0; i < p; i++)
                    {
                        var zLevel = (int) ((aZArray.Array[i] - construct.MinZ)*100 + 0.05f);

                        arrayDiagram[zLevel] = arrayDiagram[zLevel] + 1;
                    }
                    var zLevels = 0;
                    for (var i = 0; i < maxz; i++)
                    {
                        if (arrayDiagram[i] != 0)
                            zLevels++;
                    }
                    construct.FullArray.Array[26] = zLevels;
                }
                catch (Exception exe)
                {
                    throw new ValneTix.BaseEcxeption("read FSV", exe);
                }
                #endregion
                file = "1r";

                // This is reached only after all three stages succeed, so a failed load leaves the
                // Scene's previous Construction in place.
                receiver.Construction = construct;

                return new CommandResult(CommandResultEnum.OK, "FileOpen " + Path.GetFileNameWithoutExtension( xyz_path ));
            }
            catch (Exception exe)
            {
                // Every wrapped stage error ends here, with the exception attached and the file
                // that was being read named in the message.
                return new CommandResult(CommandResultEnum.Error, "Ошибка при открытии файла " + file, exe);
            }
        }
        #endregion
        #region Command Constructor arguments

        /// <summary>
        /// A null path makes Execute ask the user for a file.
        /// </summary>
        public void BindParams(Scene receiver, String path)
        {
            if (receiver == null)
            { throw new ArgumentNullException("receiver"); }
            this.receiver = receiver;
            // Stack инициализируется Scene.MainCS
            Stack = receiver.MainCS;
            m_path = path;
        }

        #endregion


    }
}
