/*
 * Reads summary information from a Windows Installer package, opened either through a database
 * handle or straight from a file path, and returns single properties as text or as a date. Both
 * constructors fill the one shared handle that every read and Dispose use, so Dispose must come
 * last. Each public getter calls getProperty, which fetches the raw value, type code and text
 * through the Msi helper, and then rejects any property whose type code does not match that
 * getter.
 */
using System;
using System.Runtime.InteropServices;

namespace Dialog.Win32
{
    /// <summary>
    /// Získání informací o instalačním balíku.
    /// </summary>
    /// <remarks>
    /// Tyto informace (tzv. Property Sets) jsou v XP zobrazitelné jako "Informace o verzi" a "Komentář"
    /// v kolonách souboru v Exploreru
    /// </remarks>
    public class MsiSummary : IDisposable
    {
        #region Data members
        
        /// <summary>
        /// Handle to the opened summary information, set by a constructor and handed to Msi.free in
        /// Dispose.
        /// </summary>
        protected IntPtr msiSummary;
        
        #endregion Data members

        #region Constructors
        
        public MsiSummary(IntPtr msiDatabase)
        {
            Msi.check(Msi.MsiGetSummaryInformation(msiDatabase, null, 0, out msiSummary), "MsiGetSummaryInformation");
        }
        
        public MsiSummary(string msiPath)
        {
            // Opens by file path with no database handle, whereas the other constructor passes a
            // database handle and a null path.
            Msi.check(Msi.MsiGetSummaryInformation(IntPtr.Zero, msiPath, 0, out msiSummary),
                "MsiGetSummaryInformation");
        }
        
        #endregion // Constructors

        #region method Dispose

        public void Dispose()
        {
            Msi.free(msiSummary);
        }

        #endregion // method Dispose

        #region method GetPropertyAsDatetime

        public DateTime GetPropertyAsDatetime(Msi.SummaryPropertyId uiProperty)
        {
            int uiDataType=0;
            int iValue=0;
            System.Runtime.InteropServices.FILETIME ftValue=new FILETIME();
            string szValue;

            getProperty((int)uiProperty, ref uiDataType, ref iValue, ref ftValue, out szValue);
            if (uiDataType != 64)
                throw new ArgumentException("Požadovaná property není v formátu VT_FILETIME");

            // The low word is cast to uint before widening so a value with its top bit set is not
            // sign-extended; for example, high 1 and low 0 give 4294967296, which FromFileTime
            // turns into local time.
            ulong ftValueAsUint64;
            ftValueAsUint64 = (uint) ftValue.dwLowDateTime;
            return DateTime.FromFileTime( (long)((uint)ftValue.dwHighDateTime)<<32 | (long)ftValueAsUint64 );
        }

        #endregion // method GetPropertyAsDatetime

        #region method GetPropertyAsString

        public string GetPropertyAsString(Msi.SummaryPropertyId uiProperty)
        {
            int uiDataType=0;
            int iValue=0;
            System.Runtime.InteropServices.FILETIME ftValue=new FILETIME();
            string szValue;

            getProperty((int)uiProperty, ref uiDataType, ref iValue, ref ftValue, out szValue);
            if (uiDataType != 30)
                throw new ArgumentException("Požadovaná property není v formátu VT_LPSTR");

            return szValue;
        }

        #endregion // method GetPropertyAsString

        #region method getProperty
        
        protected void getProperty(int uiProperty, ref int uiDataType, ref int iValue,
                                ref System.Runtime.InteropServices.FILETIME ftValue, out string szValue)
        {
            System.Text.StringBuilder szValBuf;
            szValBuf = new System.Text.StringBuilder(4096);
            int bufSize = szValBuf.Capacity;

            int rc = Msi.MsiSummaryInfoGetProperty(msiSummary, uiProperty, out uiDataType, out iValue,
                out ftValue, szValBuf, ref bufSize);
            // When the text does not fit in 4096 characters, bufSize comes back as the needed
            // length, so the buffer grows by one for the terminating null and the call is repeated
            // once.
            if (rc == Msi.ERROR_MORE_DATA && uiDataType == 30)
            {
                szValBuf.Capacity = bufSize+1;
                bufSize = szValBuf.Capacity;
                rc = Msi.MsiSummaryInfoGetProperty(msiSummary, uiProperty, out uiDataType, out iValue,
                    out ftValue, szValBuf, ref bufSize);
            }
            Msi.check(rc,"MsiSummaryInfoGetProperty");

            // Cuts the builder to the length the call reported, so the returned text holds only
            // the value.
            szValBuf.Length = bufSize;
            szValue = szValBuf.ToString();
        }

        #endregion method getProperty
    }
}
