/*
 * Turns a JSON array of version records into a dictionary keyed by record id, creating one
 * DistributorItem per array child and leaving out records whose id stayed Guid.Empty. Any
 * exception during building goes through ExceptionProcess, which stores it in a per-thread
 * LastException wrapped as DistributorException and raises OnException. Build calls it in silent
 * mode, so it neither logs to the container nor rethrows, and the caller gets whatever items were
 * added before the failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using valvivex.lib;
using valvivex.lib.Distributor;
using Newtonsoft.Json.Linq;

namespace VALVIVEX.Tools.Distributor
{
    [ComVisible(false)]
    internal class DistributorListVersionBuilder : IDisposable
    {
        // typ + nazev + uroven detailu
        private static BooleanSwitch ssIntf = new BooleanSwitch(typeof(DistributorController).Name.ToLowerInvariant(), $"Protokoluje rozhrani {typeof(DistributorController)}", "0");

        public event EventHandler<ExceptionArgs> OnException;

        /// <summary>
        /// Holds the caller's JArray instance itself, not a copy, so Dispose empties that same
        /// array for the caller too.
        /// </summary>
        private JArray versions;

        public bool ShowErrorRequested { get; set; } = true;

        /// <summary>
        /// Each thread sees its own value, and since the field is static, all instances on one
        /// thread share it.
        /// </summary>
        [ThreadStatic]
        private static Exception _lastException;

        public Exception LastException
        {
            get
            {
                return _lastException;
            }
            // Assigning null only clears it; any exception that is not yet a DistributorException
            // is wrapped first and then reported through OnException with a null sender, while an
            // existing DistributorException is stored as is and raises no event.
            private set
            {
                _lastException = value;
                if ((value != null) && (!(value is DistributorException)))
                {
                    _lastException = new DistributorException(value, new StackTrace(value, true));
                    OnException?.Invoke(null, new ExceptionArgs(_lastException));
                }
            }
        }
        public DistributorListVersionBuilder(JArray listVersion, bool showErrorRequested = true)
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.Distributor.DistributorListVersionBuilder|{DateTime.Now:o}");
            versions = listVersion;
            ShowErrorRequested = showErrorRequested;
        }

        /// <summary>
        /// Uvolnění zdroje.
        /// </summary>
        public void Dispose()
        {
            // Clears the shared array, so a later Build on this instance finds versions null, and
            // the resulting exception is caught there, giving an empty dictionary.
            versions.RemoveAll();
            versions = null;
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.Distributor.DistributorListVersionBuilder|{DateTime.Now:o}");
        }

        /// <summary>
        /// Vytvoreni listu s dostupnými verzemi na Distributoru.
        /// </summary>
        /// <returns>Verze nebo neobsahuji nic nevraci null.</returns>
        public Dictionary<Guid, IDistributorItem> Build()
        {
            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|+VALVIVEX.Tools.Distributor.DistributorListVersionBuilder.Build()|{DateTime.Now:o}");
            // Resets the per-thread error so that an error from an earlier call is not mistaken
            // for one from this call.
            LastException = null;
            Dictionary<Guid, IDistributorItem> retVal = new Dictionary<Guid, IDistributorItem>();
            try
            {
                foreach (var child in versions.Children())
                {
                    IDistributorItem item = new DistributorItem(child);
                    // A duplicate id makes Dictionary.Add throw; the catch ends the loop, so items
                    // added before the duplicate stay and all later records are lost.
                    if (item.Id != Guid.Empty)
                        retVal.Add(item.Id, item);
                }
            }
            catch (Exception exc)
            {
                // The silent default leaves both branches in ExceptionProcess off, so Build always
                // returns normally.
                ExceptionProcess(exc, $"VALVIVEX.Tools.Distributor.DistributorListVersionBuilder.Build()");
            }

            Trace.WriteLineIf(ssIntf.Enabled, $"[{ssIntf.DisplayName}]|-VALVIVEX.Tools.Distributor.DistributorListVersionBuilder.Build()|{DateTime.Now:o}");

            return retVal;
        }

        private void ExceptionProcess(Exception exc, string ident, bool silent = true, string[] trackLines = null)
        {
            LastException = exc;
            Trace.WriteLine($"[{ssIntf.DisplayName}]|#{ident}|{DateTime.Now:o}|{exc.Message}|{exc.InnerException?.Message}");
            // Only a non-silent call reaches either branch: with ShowErrorRequested set, the error
            // is logged through the container, and without it the wrapped LastException is
            // rethrown.
            if (!silent && ShowErrorRequested)
            {
                ValvivexContainer.LogException(exc, ident, new StackTrace(exc, true), trackLines);
            }
            if (!silent && !ShowErrorRequested)
            {
                throw LastException;
            }
        }
    }

    
}
