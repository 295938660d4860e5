/*
 * Picks the unified log out of a persisted source. Two nested switches, on the requested log type
 * and then on the source's type, choose the path, and mimeType is accepted but never read.
 */
using System;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;
using VALVIVEX.Tools.Repositories.FileSystem.Abstract;

namespace VALVIVEX.Tools.Log.EventReporting.Converters
{
    public class LogConverter
    {
        /// <summary>
        /// Only UnifiedLog output from a ValvivexServerSpyInfoDetail source is supported; every
        /// other combination is traced and yields null, so callers must check for null.
        /// </summary>
        public IUnifiedLog ConvertPersistedSourceToUnifiedLog<TPersistedSource>(
        TPersistedSource persistedSource, UnifiedLogType unifiedLogType, MimeType mimeType)
            where TPersistedSource : IPersistedSource
        {
            try
            {
                switch (unifiedLogType)
                {
                    case UnifiedLogType.UnifiedLog:
                        switch (persistedSource.PersistedSourceType)
                        {
                            case PersistedSourceType.ValvivexServerSpyInfoDetail:
                                return persistedSource.UnifiedLog;
                            default:
                                throw new NotImplementedException(persistedSource.PersistedSourceType.ToString());
                        }
                    default:
                        throw new NotImplementedException(unifiedLogType.ToString());
                }
            }
            catch (Exception ex)
            {
                // This also catches exceptions raised while reading the source's properties, such
                // as a null reference-type persistedSource, and those likewise end in null.
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return null;
            }
        }
    }
}
