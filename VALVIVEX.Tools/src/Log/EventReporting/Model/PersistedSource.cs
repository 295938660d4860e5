/*
 * Pairs a persisted-source type with a UnifiedLog. Both constructors create the UnifiedLog, so it
 * stays non-null until a caller replaces it.
 */
using VALVIVEX.Tools.Log.EventReporting.Abstracts;
using VALVIVEX.Tools.Repositories.FileSystem.Abstract;

namespace VALVIVEX.Tools.Log.EventReporting.Model
{
    public sealed class PersistedSource : IPersistedSource
    {
        #region Fields

        #endregion

        #region Constructors

        public PersistedSource(PersistedSourceType persistedSourceType, MimeType mimeType, string productName, string serialNo)
        {
            PersistedSourceType = persistedSourceType;
            // The mime type, product name and serial number go only to the UnifiedLog; this class
            // keeps none of them itself.
            UnifiedLog = new UnifiedLog(mimeType, productName, serialNo);
        }

        public PersistedSource()
        {
            UnifiedLog = new UnifiedLog();            
        }

        #endregion

        #region Implementations

        

        #endregion

        #region Properties

        public UnifiedLog UnifiedLog { get; set; }
        public PersistedSourceType PersistedSourceType { get; set; }

        #endregion

    }

    
}
