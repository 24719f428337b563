using System;

namespace Temper.ValneTix
{
    /// <summary>
    /// Информация о неизвестных моментах
    /// </summary>
    public class TestInfo
    {
        static bool m_isTest;

        /// <summary>
        /// Индикатор исследовательского режима
        /// </summary>
        public static bool IsTest
        {
            get { return TestInfo.m_isTest; }
            set { TestInfo.m_isTest = value; }
        }
    }
    /// <summary>
    /// Wrapper class for array
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ExtArray<T>
    {
        /// <summary>
        /// Array
        /// </summary>
        public T[] Array;
        /// <summary>
        /// Мин. зн. в Array
        /// </summary>
        public T Min;
        /// <summary>
        /// Макс. зн. в Array
        /// </summary>
        public T Max;
    }
}
