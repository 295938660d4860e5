/*
 * Resolves an ICoreService from a newly built ValvivexContainer when constructed, and records in
 * the static IsInvoke whether that produced a service. Dispose releases that service once. A
 * failed resolve is traced only when the switch is enabled, and it leaves Ais null and IsInvoke
 * false.
 */
using System;
using System.Diagnostics;

namespace VALVIVEX.Tools.ADEL.Core
{
    public class CoreFaktory : IDisposable
    {
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(CoreFaktory).Name.ToLowerInvariant(), string.Format("Protokoluje rozhraní {0}", typeof(CoreFaktory)), "1");
        public static bool IsInvoke { get; private set; } = false;
        public valvivex.lib.Common.ICoreService Ais { get; private set; }
        public bool Disposed { get; private set; }

        public CoreFaktory()
        {
            try
            {
                var valviVexSelfTest = new valvivex.lib.ValvivexContainer();
                this.Ais = valviVexSelfTest.Resolve<valvivex.lib.Common.ICoreService>();
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[valvivex.tools.adel.core.{0}]|{1:o}|{2}|{3}", ssIntf.DisplayName, DateTime.Now, "*CoreFaktory.ctor", ex));
            }
            finally
            {
                // This runs in finally, so IsInvoke is rewritten on every construction, including
                // after a caught failure. The most recently constructed instance decides its
                // value.
                IsInvoke = this.Ais != null;
            }
        }

        public void Dispose()
        {
            if (Disposed)
                return;
            Disposed = true;
            ((IDisposable)this.Ais)?.Dispose();
            this.Ais = null;
        }

    } // CoreFaktory

} // namespace VALVIVEX.Tools.ADEL.Core
