/*
 * Holds a ValvivexServerSpyInfo supplied at construction, so the injector can call Analyze and
 * then read its PersistedSource through SpyInfo.
 */
using VALVIVEX.Tools.Log.EventReporting.Model;


namespace VALVIVEX.Tools.Log.EventReporting.Analyzers
{
    public class ValvivexServerSpyInfoAnalyzer
    {
        #region Methods

        public ValvivexServerSpyInfoAnalyzer(ValvivexServerSpyInfo spyInfo)
        {
            SpyInfo = spyInfo;
        }

        #endregion

        #region Implementations

        public void Analyze()
        {
            
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set only by the constructor, which does not check for null.
        /// </summary>
        public ValvivexServerSpyInfo SpyInfo { get; private set; }

        #endregion

    }


}
