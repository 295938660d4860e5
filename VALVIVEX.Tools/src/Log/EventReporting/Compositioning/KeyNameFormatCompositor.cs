/*
 * Builds a log file's KeyName from its parts, following FileName.KeyNameFormat. For
 * CachedFileName, Composite prepares KeyNameIds with four empty slots. FillProperties sets those
 * slots by indexer from the log's KeyForSending, a fixed target name and a SHA-1 of the compressed
 * bytes, then joins them with dots into KeyName and sets the extension to bz2. Unformated names
 * are left untouched. Both public methods catch every exception, write its message to Trace and
 * carry on, so an unsupported format leaves the file name as it was.
 */
using System;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;
using VALVIVEX.Tools.Log.EventReporting.Model;

using PersistedSourceType = VALVIVEX.Tools.Log.EventReporting.Abstracts.PersistedSourceType;

namespace VALVIVEX.Tools.Log.EventReporting.Compositioning
{
    /// <summary>
    /// Fills and saves FileName.KeyName.
    /// </summary>
    public class KeyNameFormatCompositor : ICompositor
    {
        public FileName Composite(FileName fileName)
        {
            try
            {
                switch (fileName.KeyNameFormat)
                {
                    case KeyNameFormatType.CachedFileName:
                        // Clearing first lets Composite run again on the same FileName without
                        // Dictionary.Add throwing on duplicate keys.
                        fileName.KeyNameIds.Clear();

                        fileName.KeyNameIds.Add(ComposioningConstants.SerialNo, String.Empty);
                        fileName.KeyNameIds.Add(ComposioningConstants.MachineId, String.Empty);
                        fileName.KeyNameIds.Add(ComposioningConstants.ContentSha1Hash, String.Empty);
                        fileName.KeyNameIds.Add(ComposioningConstants.TargetFileName, String.Empty);
                        break;
                    case KeyNameFormatType.Unformated:
                        break;
                    default:
                        // The catch below turns this into a trace message and returns fileName
                        // unchanged.
                        throw new NotImplementedException(fileName.KeyNameFormat.ToString());
                }

                return fileName;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return fileName;
            }

        }

        public void FillProperties(IUnifiedLog unifiedLog, byte[] bz2Bytes)
        {
            try
            {
                switch (unifiedLog.Examined.FileName.KeyNameFormat)
                {
                    case KeyNameFormatType.CachedFileName:
                        // Stored without a leading dot, because Examined.FullFileName adds the dot
                        // itself.
                        unifiedLog.Examined.Extension = "bz2";
                        this.FillCachedFileNameCompositeKeyIdValues(unifiedLog, bz2Bytes);
                        this.SetFileKeyName(unifiedLog);
                        break;
                    case KeyNameFormatType.Unformated:
                        break;
                    default:
                        throw new NotImplementedException(unifiedLog.Examined.FileName.KeyNameFormat.ToString());
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        #region Inner methods
        private void FillCachedFileNameCompositeKeyIdValues(IUnifiedLog unifiedLog, byte[] bz2Bytes)
        {
            unifiedLog.Examined.FileName.KeyNameIds[ComposioningConstants.SerialNo] = unifiedLog.KeyForSending.SerialNo;
            unifiedLog.Examined.FileName.KeyNameIds[ComposioningConstants.MachineId] = unifiedLog.KeyForSending.MachineId;
            // Always the fixed text "InjectTest"; it is not derived from the log.
            unifiedLog.Examined.FileName.KeyNameIds[ComposioningConstants.TargetFileName] = "InjectTest";
            unifiedLog.Examined.FileName.KeyNameIds[ComposioningConstants.ContentSha1Hash] = this.CalculateContentSha1Hash(bz2Bytes);
        }

        /// <summary>
        /// Returns the 20-byte SHA-1 digest as 40 lowercase hex characters, two per byte in byte
        /// order. A null array makes ComputeHash throw, and FillProperties then catches and traces
        /// the exception.
        /// </summary>
        private string CalculateContentSha1Hash(byte[] bz2Bytes)
        {
            using (System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed())
            {
                var hash = sha1.ComputeHash(bz2Bytes);
                return string.Format("{0:x2}{1:x2}{2:x2}{3:x2}{4:x2}{5:x2}{6:x2}{7:x2}{8:x2}{9:x2}{10:x2}{11:x2}{12:x2}{13:x2}{14:x2}{15:x2}{16:x2}{17:x2}{18:x2}{19:x2}",
                    hash[0], hash[1], hash[2], hash[3], hash[4], hash[5], hash[6], hash[7], hash[8], hash[9], hash[10], hash[11], hash[12], hash[13],
                    hash[14], hash[15], hash[16], hash[17], hash[18], hash[19]);
            }
        }

        private void SetFileKeyName(IUnifiedLog unifiedLog)
        {
            var dictionary = unifiedLog.Examined.FileName.KeyNameIds;
            // For example, SerialNo "S1", MachineId "M2", a hash and "InjectTest" give
            // "S1.M2.<hash>.InjectTest". A null value becomes empty text between its dots.
            var keyName = string.Format("{0}.{1}.{2}.{3}",
                    dictionary[ComposioningConstants.SerialNo],
                    dictionary[ComposioningConstants.MachineId],
                    dictionary[ComposioningConstants.ContentSha1Hash],
                    dictionary[ComposioningConstants.TargetFileName]
                );

            unifiedLog.Examined.FileName.KeyName = keyName;
        }

        #endregion
    }
}
