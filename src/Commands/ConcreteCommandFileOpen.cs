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

        private CommandResult ReadFiles( string xyz_path )
        {
            var file = "";
            try
            {
                var construct = new Construction();

                var filenameNoExtension = Path.Combine(Path.GetDirectoryName(xyz_path), Path.GetFileNameWithoutExtension(xyz_path));
                var geomfile = filenameNoExtension + ".xyz";
                BaseFileAccessor isaccesor;
                int p;
                int f;
                ValneTix.ExtArray<float> axexArray;
                ValneTix.ExtArray<float> aYArray;
                ValneTix.ExtArray<float> aZArray;
                try
                {
                    file = geomfile;
                    if (!File.Exists(geomfile))
                        throw new Exception("File not exists " + geomfile);

                    using (var readerGeom = new StreamReader(geomfile))
                    {
                        using (var br = new BinaryReader(readerGeom.BaseStream))
                        {
                            construct.FileFullPath = geomfile;
                            var isaccesorDef = new FileAccessor5();
                            construct.FullArray = isaccesorDef.CreateFloat(100, br);
                            if (br.PeekChar() == 'K')
                            {
                                isaccesor = new FileAccessor5();
                                br.ReadByte();
                            }
                            else
                            {
                                isaccesor = new FileAccessor4();
                            }
                            var initarray = isaccesor.ReadInt32(10, br).Array;
                            if (isaccesor is FileAccessor4)
                            {
                                initarray[3] = 130;
                                initarray[4] = -1;
                                initarray[5] = 1401;
                                initarray[6] = 1000;
                                initarray[7] = 2;
                                initarray[8] = 8;
                                initarray[9] = 9;
                            }
                            for (var i = 0; i < 10; i++)
                                construct.FullArray.Array[i] = initarray[i];
                            if (initarray[5] > 1404)
                            {
                                MessageBox.Show(" Файл создан в версии программы более поздней, чем 6.14.04**. Обновите программу.");
                            }
                            construct.FullArray.Array[27] = 0;
                            construct.FullArray.Array[34] = 1;
                            construct.FullArray.Array[39] = 0;
                            construct.FullArray.Array[38] = 0;
                            construct.FullArray.Array[20] = 3;
                            construct.FullArray.Array[19] = -1;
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
                            axexArray = isaccesor.ReadFloat(p, br);
                            aYArray = isaccesor.ReadFloat(p, br);
                            aZArray = isaccesor.ReadFloat(p, br);
                            construct.MaxX = axexArray.Max;
                            construct.MinX = axexArray.Min;
                            construct.CenterX = construct.MinX + (construct.MaxX - construct.MinX) / 2;

                            construct.MaxY = aYArray.Max;
                            construct.MinY = aYArray.Min;
                            construct.CenterY = construct.MinY + (construct.MaxY - construct.MinY) / 2;

                            construct.MaxZ = aZArray.Max;
                            construct.MinZ = aZArray.Min;
                            construct.CenterZ = construct.MinZ + (construct.MaxZ - construct.MinZ) / 2;
                            for (var i = 0; i < p; i++)
                            {
                                aZArray.Array[i] = aZArray.Max - aZArray.Array[i] + aZArray.Min;
                            }
                            construct.MaxZ = aZArray.Max;
                            construct.FullArray.Array[33] = construct.MaxZ + aZArray.Min;
                            construct.MinZ = aZArray.Min;
                            construct.CenterZ = construct.MinZ + (construct.MaxZ - construct.MinZ) / 2;

                            var boxesTEmp = isaccesor.ReadInt32(construct.BoxCount * 8, br).Array;
                            construct.Connection = isaccesor.ReadInt32(f * 4, br).Array;
                            construct.XYZ = new float[p * 3];
                            for (var i = 0; i < p; i++)
                            {
                                construct.XYZ[i * 3] = axexArray.Array[i];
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
                var readRo = 0f;
                var readRs = 0f;

                var readok = 0;
                var readckok = 0;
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
                    if (mnmFileLen > 40)
                    {
                        readckok = 1;
                        string text = File.ReadAllText(meanDatafile);
                        var text1 = text.Substring(1, 6);
                        readok = Convert.ToInt32(text1);
                        if (readok > 1)
                        {
                            MessageBox.Show(@"Оттрыт файл с нестационарным температурным полем. Для просмотра используйте NumericUpDoun на панели. Сейчас открыт слепок №=0 (всего " + readok + @" слепков).");
                        }

                        var nuqq = text.IndexOf("Ro=");
                        text1 = text.Substring(7, 1);
                        if (text1 == " ")
                            text1 = text.Substring(8, 1);
                        var getRo = -1f;
                        if (text1 == "-")
                        {
                            text1 = "-0," + text.Substring(10, 10).Trim();
                            if (float.TryParse(text1, out getRo))
                                readRo = (float) getRo;
                        }
                        else
                        {
                            text1 = "0," + text.Substring(10, 10).Trim();
                            getRo = -1f;
                            if (float.TryParse(text1, out getRo))
                                readRo = (float) getRo;
                        }

                        text1 = text.Substring(21, 1);

                        if (text1 == "-")
                        {
                            text1 = "-0," + text.Substring(23, 10).Trim();
                            getRo = -1f;
                            if (float.TryParse(text1, out getRo))
                                readRs = (float) getRo;
                        }
                        else
                        {
                            text1 = "0," + text.Substring(23, 10).Trim();
                            getRo = -1f;
                            if (float.TryParse(text1, out getRo))
                                readRs = (float) getRo;
                        }

                        if (nuqq > -1)
                        {
                            var numqqqCStr = "0," + text.Substring(nuqq + 5, 11).Trim().Replace("D", "E");
                            var numqqq = -1f;
                            if (float.TryParse(numqqqCStr, out numqqq))
                            {
                                construct.Ro = numqqq;
                            }
                        }
                      }
                    else
                    {
                        readckok = -1;
                        readok = 1;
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
                                long ksoob = 1;
                                long precenrDz = 0;

                                var fileSym = 1277;
                                var staticd = (int) construct.FullArray.Array[5];
                                long sof;
                                object[] ooo;

                                if (isaccesor is FileAccessor4)
                                {
                                    var fi = new FileInfo(heateddataFileName);
                                    precenrDz = fi.Length - 409; // 409 byte offset
                                    var iz1 = p/64;
                                    var ost1 = p - iz1*64;
                                    var nd = 1L;
                                    if (ost1 == 0)
                                        nd = 0;
                                    sof = (iz1 + nd)*8 + iz1*16*16 + ost1*4;
                                    ksoob = precenrDz/sof;
                                    isaccesor.ReadInt32(100, br);
                                }
                                else
                                {
                                    var fi = new FileInfo(heateddataFileName);
                                    precenrDz = fi.Length;
                                    var iz1 = p/32;
                                    var ost1 = p - iz1*32;
                                    var nd = 1L;
                                    if (ost1 == 0)
                                        nd = 0;
                                    sof = (iz1 + nd)*2 + iz1*16*8 + ost1*4;
                                    var iz2 = f/32;
                                    var ost2 = f - iz2*32;
                                    nd = 1L;
                                    if (ost2 == 0)
                                        nd = 0;
                                    var ofse5 = (iz2 + nd)*2 + iz2*128 + ost2*4;
                                    ksoob = (precenrDz - 410 - ofse5)/sof;
                                    br.ReadBytes(1);
                                    var dhkdRecordCount = isaccesor.ReadInt32(100, br).Array;
                                    construct.FullArray.Array[13] = dhkdRecordCount[7];
                                    construct.FullArray.Array[14] = dhkdRecordCount[8];
                                    construct.FullArray.Array[15] = dhkdRecordCount[9];

                                    if (Math.Abs(precenrDz - (sof*readok + ofse5 + 410)) < 10)
                                        fileSym = 1288;
                                    else
                                    {
                                        MessageBox.Show(
                                            " Не произведен расчет на сервере. Искажения будут отображены не корректно! Произведите расчет на сервере. Дискретизацию и Граничные условия изменять не надо.");
                                        ksoob = (precenrDz - 410)/sof;
                                        fileSym = 1277;
                                        if (Math.Abs(precenrDz - (sof*readok + 410)) > 10)
                                        {
                                            ooo =
                                                new object[] {"lenf: ", precenrDz, " ofse: ", sof, " ofse5: ", ofse5, " dl=", precenrDz - sof - 410};
                                            MessageBox.Show(string.Concat(ooo));
                                        }
                                    }
                                }

                                if ((ksoob != readok) && ((readok != 0)))
                                {
                                    ooo = new Object[] {"Errors!!!ks: ", readok, " <>  ns: ", ksoob};
                                    MessageBox.Show(string.Concat(ooo));
                                }
                                ksoob = readok;
                                var SnepshotFirst = ksoob;
                                if (ksoob > 1)
                                {
                                    construct.Nestacionary = new float[p*ksoob];
                                    long p1 = 0;
                                    for (var i = 0; i < ksoob; i++)
                                    {
                                        construct.Temeratures = isaccesor.ReadFloat(p, br);
                                        for (var j = 0; j < p; j++)
                                        {
                                            construct.Nestacionary[p1 + j] = construct.Temeratures.Array[j];
                                        }
                                        p1 = p1 + p;
                                    }
                                    if (fileSym == 1277)
                                        construct.alam = isaccesor.CreateFloat(f, br);
                                    else
                                        construct.alam = isaccesor.ReadFloat(f, br);
                                    var ktmin = -1;
                                    var ktmax = -1;
                                    var tmkkstart = -1;
                                    var tmkkend = -1;


                                    var maxmaxtemp = (float) -999;
                                    var minmintemp = (float) 999999;
                                    var mesansmax = -10.0f;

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
                                                tmkkend = i;
                                            }
                                            if (ta < minmintemp)
                                            {
                                                minmintemp = ta;
                                                tmkkstart = i;
                                            }

                                            var tb = construct.Nestacionary[p1 + mb];
                                            if (tb > maxmaxtemp)
                                            {
                                                maxmaxtemp = tb;
                                                tmkkend = i;
                                            }
                                            if (tb < minmintemp)
                                            {
                                                minmintemp = tb;
                                                tmkkstart = i;
                                            }


                                            var tc = construct.Nestacionary[p1 + mc];
                                            if (tc < minmintemp)
                                            {
                                                minmintemp = tc;
                                                tmkkstart = i;
                                            }
                                            if (tc > maxmaxtemp)
                                            {
                                                maxmaxtemp = tc;
                                                tmkkend = i;
                                            }

                                            var td = construct.Nestacionary[p1 + md];

                                            if (td < minmintemp)
                                            {
                                                minmintemp = td;
                                                tmkkstart = i;
                                            }
                                            if (td > maxmaxtemp)
                                            {
                                                maxmaxtemp = td;
                                                tmkkend = i;
                                            }


                                            var mesans = Math.Abs((ta + tc - (tb + td))*0.5f);
                                            if (mesans > mesansmax)
                                            {
                                                mesansmax = mesans;
                                                ktmin = m;
                                                ktmax = i;
                                            }
                                        }
                                        p1 = p1 + p;
                                    }
                                    construct.FullArray.Array[8] = mesansmax;
                                    construct.FullArray.Array[9] = ktmin;


                                    var cnt = (float) 123;
                                    cnt = axexArray.Array[construct.Connection[ktmin*4]];
                                    cnt = cnt + axexArray.Array[construct.Connection[ktmin*4 + 1]];
                                    cnt = cnt + axexArray.Array[construct.Connection[ktmin*4 + 2]];
                                    cnt = cnt + axexArray.Array[construct.Connection[ktmin*4 + 3]];

                                    cnt = cnt*0.25f;
                                    construct.FullArray.Array[28] = cnt;

                                    cnt = aYArray.Array[construct.Connection[ktmin*4]];
                                    cnt = cnt + aYArray.Array[construct.Connection[ktmin*4 + 1]];
                                    cnt = cnt + aYArray.Array[construct.Connection[ktmin*4 + 2]];
                                    cnt = cnt + aYArray.Array[construct.Connection[ktmin*4 + 3]];

                                    cnt = cnt*0.25f;
                                    construct.FullArray.Array[29] = cnt;
                                    cnt = aZArray.Array[construct.Connection[ktmin*4]];
                                    cnt = cnt + aZArray.Array[construct.Connection[ktmin*4 + 1]];
                                    cnt = cnt + aZArray.Array[construct.Connection[ktmin*4 + 2]];
                                    cnt = cnt + aZArray.Array[construct.Connection[ktmin*4 + 3]];

                                    cnt = cnt*0.25f;
                                    construct.FullArray.Array[30] = cnt;


                                    construct.FullArray.Array[25] = ktmax;
                                    construct.FullArray.Array[27] = SnepshotFirst;
                                    construct.FullArray.Array[31] = tmkkstart;
                                    construct.FullArray.Array[32] = tmkkend;

                                    ksoob = 1; // первый слепок

                                    if (ksoob > SnepshotFirst)
                                        ksoob = SnepshotFirst;
                                    if (ksoob < 1)
                                        ksoob = 1;
                                    p1 = (ksoob - 1)*p;

                                    for (var i = 0; i < p; i++)
                                    {
                                        construct.Temeratures.Array[i] = construct.Nestacionary[p1 + i];
                                    }

                                    construct.Ns = SnepshotFirst;
                                    if (isaccesor is FileAccessor4)
                                    {
                                        isaccesor = new FileAccessor5();
                                        construct.alam = isaccesor.CreateFloat(f, br);
                                        isaccesor = new FileAccessor4();
                                    }
                                }
                                else if ((staticd == 1288) && (fileSym == 1288))
                                {
                                    MessageBox.Show("Старая версия файла! Произведите пересохранение файлов.");
                                    construct.Temeratures = isaccesor.ReadFloat(p, br);
                                    if (isaccesor is FileAccessor4)
                                    {
                                        isaccesor = new FileAccessor5();
                                        construct.alam = isaccesor.CreateFloat(f, br);
                                        isaccesor = new FileAccessor4();
                                    }
                                    else
                                    {
                                        MessageBox.Show("Static 1288 read");
                                        construct.alam = isaccesor.CreateFloat(f, br);
                                    }
                                }
                                else
                                {
                                    if (fileSym == 1277)
                                    {
                                        if (isaccesor is FileAccessor4)
                                        {
                                            isaccesor = new FileAccessor5();
                                            construct.alam = isaccesor.CreateFloat(f, br);
                                            isaccesor = new FileAccessor4();
                                        }
                                        else
                                            construct.alam = isaccesor.CreateFloat(f, br);
                                        construct.Temeratures = isaccesor.ReadFloat(p, br);
                                    }
                                    else
                                    {
                                        construct.Temeratures = isaccesor.ReadFloat(p, br);
                                        construct.alam = isaccesor.ReadFloat(f, br);
                                    }
                                }
                            }
                        }
                        construct.Temeratures.Max = -999999999;
                        construct.Temeratures.Min = 999999999;
                        if (readok > 1) // read info from mnm
                        {
                            var l = 0;
                            for (var j = 0; j < readok; j++)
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

                        construct.Temeratures.Max = construct.Temeratures.Max + (float) 0.001; // need for trasholds in messages
                        if (readckok == 1)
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
                    var arrayDiagram = new int[maxz];
                    for (var i = 0; i < maxz; i++)
                    {
                        arrayDiagram[i] = 0;
                    }
                    for (var i = 0; i < p; i++)
                    {
                        var ww = (int) ((aZArray.Array[i] - construct.MinZ)*100 + 0.05f);

                        arrayDiagram[ww] = arrayDiagram[ww] + 1;
                    }
                    var wwww = 0;
                    for (var i = 0; i < maxz; i++)
                    {
                        if (arrayDiagram[i] != 0)
                            wwww++;
                    }
                    construct.FullArray.Array[26] = wwww;
                }
                catch (Exception exe)
                {
                    throw new ValneTix.BaseEcxeption("read FSV", exe);
                }
                #endregion
                file = "1r";

                receiver.Construction = construct;

                return new CommandResult(CommandResultEnum.OK, "FileOpen " + Path.GetFileNameWithoutExtension( xyz_path ));
            }
            catch (Exception exe)
            {
                return new CommandResult(CommandResultEnum.Error, "Ошибка при открытии файла " + file, exe);
            }
        }
        #endregion
        #region Command Constructor arguments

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
