using System;
using System.IO;

namespace Temper.Model
{
    /// <summary>
    /// Конструкция
    /// </summary>
    public class Construction
    {
        // Координаты узлов
        float[] m_XYZ;
        // Элементы
        int[] m_Connection;
        // Кол-во элементов
        int m_BoxCount;
        // Температура
        ValneTix.ExtArray<float> m_Temeratures;
        // Альфа
        ValneTix.ExtArray<float> m_alam;
        /// <summary>
        /// Setting any of the array properties, the temperature extremes, MinZ or MaxZ recalculates
        /// Status through DetectStatus.
        /// </summary>
        ValneTix.ExtArray<float> m_FullArray;

        float? m_MinTemerature;
        float? m_MaxTemerature;

        // Границы по X
        float m_MinX;
        float m_MaxX;

        // Границы по Y
        float m_MinY;
        float m_MaxY;

        // Границы по Z
        float m_MinZ;
        float m_MaxZ;

        // Центр тяжести X
        float m_CenterX;
        // Центр тяжести Y
        float m_CenterY;
        // Центр тяжести Z
        float m_CenterZ;
        int m_NuMinTemp;
        int m_NuMaxTemp;
        float? m_ro;
        string m_FileFullPath;

        /// <summary>
        /// Nestacionary
        /// </summary>
        public float[] Nestacionary;

        /// <summary>
        /// Ns
        /// </summary>
        public long Ns;

        /// <summary>
        /// Статус
        /// </summary>
        public eStatus Status
        {
            get { return m_Status; }
        }

        /// <summary>
        /// Координаты узлов
        /// </summary>
        public Single[] XYZ
        {
            get { return m_XYZ; }
            set
            {
                m_XYZ = value;
                DetectStatus();
            }
        }

        /// <summary>
        /// Кол-во узлов
        /// </summary>
        public int KnotsCount
        {
            get
            {
                // Coordinates are stored flat as x, y, z triples, so 30 floats give 10 nodes; a
                // trailing partial triple is dropped.
                if (XYZ != null) return XYZ.Length / 3;
                else return 0;
            }
        }

        /// <summary>
        /// Кол-во ячеек
        /// </summary>
        public int BoxCount
        {
            get { return m_BoxCount; }
            set { m_BoxCount = value; }
        }

        /// <summary>
        /// Ro
        /// </summary>
        public float? Ro
        {
            get { return m_ro; }
            set { m_ro = value; }
        }

        /// <summary>
        /// Элементы
        /// </summary>
        public int[] Connection
        {
            get { return m_Connection; }
            set
            {
                m_Connection = value;
                DetectStatus();
            }
        }

        /// <summary>
        /// Temperatures
        /// </summary>
        public ValneTix.ExtArray<float> Temeratures
        {
            get { return m_Temeratures; }
            set
            {
                m_Temeratures = value;
                DetectStatus();
            }
        }

        /// <summary>
        /// alam
        /// </summary>
        public ValneTix.ExtArray<float> alam
        {
            get { return m_alam; }
            set
            {
                m_alam = value;
                DetectStatus();
            }
        }

        /// <summary>
        /// FullArray
        /// </summary>
        public ValneTix.ExtArray<float> FullArray
        {
            get { return m_FullArray; }
            set
            {
                m_FullArray = value;
                DetectStatus();
            }
        }

        /// <summary>
        /// MinTemerature
        /// </summary>
        public float? MinTemerature
        {
            get { return m_MinTemerature; }
            set
            {
                m_MinTemerature = value;
                DetectStatus();
            }
        }

        /// <summary>
        /// MaxTemerature
        /// </summary>
        public float? MaxTemerature
        {
            get { return m_MaxTemerature; }
            set
            {
                m_MaxTemerature = value;
                DetectStatus();
            }
        }

        /// <summary>
        /// Границы по X
        /// </summary>
        public float MinX
        {
            get { return m_MinX; }
            set { m_MinX = value; }
        }

        /// <summary>
        /// Границы по X
        /// </summary>
        public float MaxX
        {
            get { return m_MaxX; }
            set { m_MaxX = value; }
        }
        /// <summary>
        /// узлы в которых температура мин темп.
        /// </summary>
        public int NuMinTemp
        {
            get { return m_NuMinTemp; }
            set { m_NuMinTemp = value; }
        }
        /// <summary>
        /// узлы в которых температура макс темп.
        /// </summary>
        public int NuMaxTemp
        {
            get { return m_NuMaxTemp; }
            set { m_NuMaxTemp = value; }
        }

        /// <summary>
        /// Центр тяжести X
        /// </summary>
        public float CenterX
        {
            get { return m_CenterX; }
            set { m_CenterX = value; }
        }

        /// <summary>
        /// Границы по Y
        /// </summary>
        public float MinY
        {
            get { return m_MinY; }
            set { m_MinY = value; }
        }

        /// <summary>
        /// Границы по Y
        /// </summary>
        public float MaxY
        {
            get { return m_MaxY; }
            set { m_MaxY = value; }
        }
        /// <summary>
        /// Центр тяжести Y
        /// </summary>
        public float CenterY
        {
            get { return m_CenterY; }
            set { m_CenterY = value; }
        }

        /// <summary>
        /// Границы по Z
        /// </summary>
        public float MinZ
        {
            get { return m_MinZ; }
            set
            {
                m_MinZ = value;
                DetectStatus();
            }
        }

        /// <summary>
        /// Границы по Z
        /// </summary>
        public float MaxZ
        {
            get { return m_MaxZ; }
            set
            {
                m_MaxZ = value;
                DetectStatus();
            }
        }
        /// <summary>
        /// Центр тяжести Z
        /// </summary>
        public float CenterZ
        {
            get { return m_CenterZ; }
            set { m_CenterZ = value; }
        }

        /// <summary>
        /// Полный путь к файлу
        /// </summary>
        public string FileFullPath
        {
            get { return m_FileFullPath; }
            set { m_FileFullPath = value; }
        }

        /// <summary>
        /// Имя файла
        /// </summary>
        public string FileName
        {
            get { return System.IO.Path.GetFileNameWithoutExtension(FileFullPath); }
        }

        /// <summary>
        /// Detect current status
        /// </summary>
        public void DetectStatus()
        {
            eStatus stat = eStatus.Unknown;
            // Unknown is 1, not 0, so it is a real bit; it is replaced rather than combined when
            // geometry is present.
            if (XYZ != null && Connection!=null)
            {
                stat = eStatus.Descr;
                // Temperature is reported only alongside Descr and only for a non-empty
                // temperature array; Temperatures with a null Array would throw here.
                if (this.Temeratures != null && this.Temeratures.Array.Length > 0) 
                    stat |= eStatus.Temperature;
            }
            m_Status = stat;
        }
        /// <summary>
        /// Materials and Border are never set by DetectStatus.
        /// </summary>
        eStatus m_Status = eStatus.Unknown;

        /// <summary>
        /// Status
        /// </summary>
        [Flags]
        public enum eStatus
        {
            /// <summary>
            /// Unknown
            /// </summary>
            Unknown = 1,
            /// <summary>
            /// Description of elements
            /// </summary>
            Descr = 2,
            /// <summary>
            /// Материалы
            /// </summary>
            Materials = 4,
            /// <summary>
            /// Поверхности теплообмена
            /// </summary>
            Border = 8,
            /// <summary>
            /// Температура
            /// </summary>
            Temperature = 16,
        }

    }
}
