/*
 * Turns node temperatures, or a per-element value derived from them, into palette texture
 * coordinates plus a legend of evenly spaced bounds. The caller passes a construction and a
 * palette of RGB byte triples to ReCalculate, then reads TextureCoord and Legenda. Both stay null
 * until then, or when the construction has no temperature array. Inaccuracys also writes the peak
 * element's centroid, value and index into construction.FullArray, and both subclasses wrap any
 * exception in ValneTix.BaseEcxeption.
 */
using System;

namespace Temper.View
{
    /// <summary>
    /// Base class holding the two output arrays; each ReCalculate call replaces both or sets both
    /// to null.
    /// </summary>
    public abstract class aIsotermsData
    {

        #region private members
        protected float[] m_TextureCoord = null;
        protected float[] m_Legenda = null;
        #endregion

        #region public members

        /// <summary>
        /// colors is read as RGB triples, so its length divided by 3 gives the number of palette
        /// entries.
        /// </summary>
        public abstract void ReCalculate(Temper.Model.Construction construction, byte[] colors);

        #endregion

        #region properties

        public float[] TextureCoord
        {
            get { return m_TextureCoord; }
        }

        public float[] Legenda
        {
            get { return m_Legenda; }
        }


        #endregion

    }

    public class Temperatures : aIsotermsData
    {

        public override void ReCalculate(Temper.Model.Construction construction, byte[] colors)
        {
            try
            {
                if ((construction != null) && (construction.Temeratures != null) && (construction.Temeratures.Array != null))
                {
                    float[] temper = construction.Temeratures.Array;
                    // массив тмператур - координат в текстуре
                    m_TextureCoord = new float[temper.Length];
                    // количество цветов в палитре
                    int countcolors = colors.Length / 3;
                    // Max - Min
                    float maxmin = construction.Temeratures.Max - construction.Temeratures.Min;

                    // Legenda has one more bound than there are colors; Min 10, Max 20 and 4
                    // colors give 10, 12.5, 15, 17.5, 20. The endpoints are assigned directly, so
                    // the last bound is exactly Max.
                    m_Legenda = new float[countcolors + 1];
                    m_Legenda[0] = construction.Temeratures.Min;
                    m_Legenda[countcolors] = construction.Temeratures.Max;
                    for (int i = 1; i < countcolors; i++)
                    {
                        m_Legenda[i] = construction.Temeratures.Min + (maxmin / countcolors) * i;
                    }

                    // Coordinates run from 0 at Min to countcolors/32 at Max; with 16 colors, Max
                    // maps to 0.5.
                    float xcoordcount = countcolors / 32.0f;

                    for (int i = 0; i < temper.Length; i++)
                    {
                        float tt = temper[i] - construction.Temeratures.Min;
                        // If Max equals Min, maxmin is zero and float division gives NaN rather
                        // than throwing.
                        float xcoord = (tt / maxmin) * xcoordcount;
                        m_TextureCoord[i] = xcoord;
                    }
                }
                else
                {
                    // Clearing both arrays keeps results from an earlier call from being returned.
                    m_TextureCoord = null;
                    m_Legenda = null;
                }
            }
            catch (System.Exception ex)
            {
                throw new ValneTix.BaseEcxeption(ex); 
            }
        }
    }


    public class Inaccuracys : aIsotermsData
    {

        /// <summary>
        /// Takes half the absolute difference between the diagonal sums t0+t2 and t1+t3; 10, 12,
        /// 14, 11 gives |24 - 23| * 0.5 = 0.5. t4 does not enter the result.
        /// </summary>
        public float CalcInnac(float t0, float t1, float t2, float t3, float t4)
        {
            // погрешность положим 0.5 C
            return Math.Abs(t0 + t2 - (t1 + t3)) * 0.5f;
        }

        public override void ReCalculate(Temper.Model.Construction construction, byte[] colors)
        {
            try
            {
                if ((construction != null) && (construction.Temeratures != null) && (construction.Temeratures.Array != null))
                {
                    float[] temper = construction.Temeratures.Array;
                    // Connection holds four node indices per element; integer division drops any
                    // trailing entries beyond a multiple of four.
                    int[] IDs = construction.Connection;
                    m_TextureCoord = new float[IDs.Length / 4];
                    float[] innacuratys = new float[m_TextureCoord.Length];

                    // Starting the extremes at opposite ends lets the first element set both.
                    float max = float.MinValue;
                    float min = float.MaxValue;

                    // With no elements, these stay 0, so node 0's coordinates are written below
                    // and max stays float.MinValue.
                    int MaxMassivID = 0;
                    int I1 = 0;
                    int I2 = 0;
                    int I3 = 0;
                    int I4 = 0;

                    // обход всех элементов
                    for(int i = 0; i < IDs.Length/4; i++)
                    {
                        // добадим индекс у текстуры
                        int ID1 = IDs[i * 4];
                        int ID2 = IDs[i * 4 + 1];
                        int ID3 = IDs[i * 4 + 2];
                        int ID4 = IDs[i * 4 + 3];
                        // alam.Array is indexed per element and must be at least as long as the
                        // element count.
                        float thick = construction.alam.Array[i];
                        float innac = CalcInnac(temper[ID1], temper[ID2], temper[ID3], temper[ID4], thick);
                        innacuratys[i] = innac;
                        min = Math.Min(min, innac);
                        // The strict comparison runs before max is updated, so among equal peaks
                        // the first element is kept.
                        if(innac > max)
                        {
                            MaxMassivID = i;
                            I1 = ID1;
                            I2 = ID2;
                            I3 = ID3;
                            I4 = ID4;
                        }
                        max = Math.Max(max, innac);
                    }

                  
                    //вставка
                    float center = (construction.XYZ[I1 * 3] + construction.XYZ[I2 * 3] + construction.XYZ[I3 * 3] + construction.XYZ[I4 * 3]) * 0.25f;
                    // XYZ stores three floats per node; the x-average of the peak element's four
                    // nodes always goes to slot 10 but reaches slot 28 only while slot 27 is zero.
                    construction.FullArray.Array[10] = center;
                    if (construction.FullArray.Array[27] == 0)
                    {
                        construction.FullArray.Array[28] = center;
                    }

                    center = (construction.XYZ[I1 * 3+1] + construction.XYZ[I2 * 3+1] + construction.XYZ[I3 * 3+1] + construction.XYZ[I4 * 3+1])* 0.25f ;
                    construction.FullArray.Array[11] = center;
                    if (construction.FullArray.Array[27] == 0)
                    {
                        construction.FullArray.Array[29] = center;
                    }

                    center = (construction.XYZ[I1 * 3+2] + construction.XYZ[I2 * 3+2] + construction.XYZ[I3 * 3+2] + construction.XYZ[I4 * 3+2]) * 0.25f;
                    construction.FullArray.Array[12] = center;
                    if (construction.FullArray.Array[27] == 0)
                    {
                        construction.FullArray.Array[30] = center;
                    }


                    // The same slot-27 check gates storing the peak value and its element index.
                    if (construction.FullArray.Array[27] == 0)
                    {
                        construction.FullArray.Array[8] = max;
                        construction.FullArray.Array[9] = MaxMassivID;
                    }

                    int countcolors = colors.Length / 3;
                    float maxmin = max - min;

                    // The legend spans this call's inaccuracy min and max; it is built as in
                    // Temperatures.
                    m_Legenda = new float[countcolors + 1];
                    m_Legenda[0] = min;
                    m_Legenda[countcolors] = max;
                    for (int i = 1; i < countcolors; i++)
                    {
                        m_Legenda[i] = min + (maxmin / countcolors) * i;
                    }

                    // The divisor here is 33, so the peak value maps to countcolors/33.
                    float xcoordcount = countcolors / 33.0f;

                    for (int i = 0; i < innacuratys.Length; i++)
                    {
                        float tt = innacuratys[i] - min;
                        float xcoord = (tt / maxmin) * xcoordcount;
                        m_TextureCoord[i] = xcoord;
                    }
                }
                else
                {
                    m_TextureCoord = null;
                    m_Legenda = null;
                }
            }
            catch (System.Exception ex)
            {
                // The original exception is passed into the wrapper.
                throw new ValneTix.BaseEcxeption(ex);
            }
        }

    }
}
