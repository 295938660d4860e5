/*
 * Runs the analyzer on a spy info object, sends its persisted source through a new InjectManager
 * without deleting any file-system copy, and returns the start ticks, the end ticks and their
 * difference. Ticks are 100-nanosecond units, so a begin of 10,000,000 and an end of 10,050,000
 * give a Duration of 50000, which is five milliseconds.
 */
using System;
using VALVIVEX.Tools.Log.EventReporting.Analyzers;
using VALVIVEX.Tools.Log.EventReporting.Model;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;

namespace VALVIVEX.Tools.Log.EventReporting.Injectors
{
    public static class ValvivexServerExceptionContextInfoInjector
    {
        #region Methods

        public static string AnalyzeSpyInfo(ValvivexServerSpyInfo spyInfo)
        {
            var begin = DateTime.Now.Ticks;
            var spyInfoAnalyzer = new ValvivexServerSpyInfoAnalyzer(spyInfo);
            spyInfoAnalyzer.Analyze();

            //Persist analized spy of ValvivexServer on memory until send it

            var spyInfoInjectManager = new InjectManager();

            spyInfoInjectManager.PersistAndSend(spyInfoAnalyzer.SpyInfo.PersistedSource, InjectWorkflowType.WithoutPersist);

            var end = DateTime.Now.Ticks;
            return string.Format("Start: {0}, End: {1}, Duration: {2}",
                begin, end, checked(end - begin));

            
        }

        #endregion

    }
}
