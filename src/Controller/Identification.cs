/*
 * Keeps a per-user identifier and a run counter under the current user's SOFTWARE\Temper registry
 * key. It combines them with a machine-name hash and the product version into one string, which is
 * also available as Base64. Reading creates the key if it is missing and writes defaults on first
 * use. Failures return Guid.Empty or -1 instead of throwing.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Text;

namespace Temper.Controller
{
    public class Identification
    {
        private const string m_RegGuidPath = @"SOFTWARE\Temper";
        private const string m_IdentificatorName = @"Identificator";
        private const string m_RunsCount = @"RunsCount";    // количество запусков программы 



        public string ProductVersion
        {
            get
            {
                return Application.ProductVersion.ToString();
            }
        }

        public int MachineNameHash
        {
            get
            {
                return Environment.MachineName.GetHashCode();
            }
        }

        public Guid GuidFromRegistry
        {
            get
            {
                try
                {
                    Guid retVal = Guid.Empty;
                    RegistryKey rk = Registry.CurrentUser.CreateSubKey(m_RegGuidPath);
                    // A missing value falls back to Guid.Empty. A stored value that is not a GUID
                    // makes the constructor throw, which returns Guid.Empty.
                    retVal = new Guid(rk.GetValue(m_IdentificatorName, Guid.Empty).ToString());

                    if (retVal == Guid.Empty)
                    {
                        // The new GUID is stored as a string and read back, so the value returned
                        // is the one written.
                        rk.SetValue(m_IdentificatorName, Guid.NewGuid(), RegistryValueKind.String);
                    }
                    retVal = new Guid(rk.GetValue(m_IdentificatorName, Guid.Empty).ToString());
                    return retVal;
                }
                catch // Взводится при отсутсвии прав администратора
                {
                    return Guid.Empty;
                }
            }
            
        }
        
        /// <summary>
        /// Возвращает уникальную строку, идентифицирующую данный компьютер
        /// </summary>
        public string GetAllInfo
        {
            get
            {
                // The fields are joined with semicolons as hash;version;runs;guid. Reading this
                // property may write to the registry.
                return MachineNameHash + ";" + ProductVersion + ";" + ReadRunsCountFromRegistry() + ";"  + GuidFromRegistry;
            }
        }

        /// <summary>
        /// Возвращает уникальную закодированную строку, идентифицирующую данный компьютер
        /// </summary>
        public string GetAllInfoEncoded
        {
            get
            {
                // Encoding.ASCII turns any non-ASCII character into '?' before the Base64 step.
                return Convert.ToBase64String(Encoding.ASCII.GetBytes (GetAllInfo));
            }
        }

        /// <summary>
        /// Создает значение UUID 
        /// </summary>
        public void CreateGuid()
        {
            // The property is read only for its side effect of storing a GUID on first use.
            var guid = GuidFromRegistry;
        }

        /// <summary>
        /// Получить количество запусков
        /// </summary>
        public int ReadRunsCountFromRegistry()
        {
            try
            {
                int retVal = -1;
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(m_RegGuidPath);
                retVal = (int)rk.GetValue(m_RunsCount, -1);

                // Any stored value below 1, including the -1 default for a missing value, is reset
                // to 0. For example, a first read writes 0 and returns 0.
                if (retVal < 1)
                {
                    rk.SetValue(m_RunsCount, 0, RegistryValueKind.DWord);
                }

                retVal = (int)rk.GetValue(m_RunsCount, -1);

                return retVal;
            }
            catch // Взводится при отсутсвии прав администратора
            {
                return -1;
            }
        }

        /// <summary>
        /// Увеличить количество запусков 
        /// </summary>
        public int IncRunsCountInRegistry()
        {
            int retVal=-1;
            try
            {
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(m_RegGuidPath);
                // This writes the current count plus one, so a stored 4 becomes 5 and a fresh key
                // goes from 0 to 1.
                rk.SetValue(m_RunsCount, ReadRunsCountFromRegistry() + 1, RegistryValueKind.DWord);
                retVal = (int)rk.GetValue(m_RunsCount, -1);
                return retVal;
            }
            catch // Взводится при отсутсвии прав администратора
            {
                // Returns -1 unless the value had already been read back before the failure.
                return retVal;
            }
        }
    }
}
