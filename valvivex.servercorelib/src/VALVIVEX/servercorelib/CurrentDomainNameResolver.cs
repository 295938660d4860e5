/*
 * Looks up the server that a domain PrincipalContext connects to and passes its name to an
 * ICurrentDomainNamePublisher. BackgroudJob has the one-object-state shape of a background
 * callback, and it takes the publisher from that state.
 */
using System;
using System.Diagnostics;
using valvivex.servercorelib;

namespace valvivex.servercorelib
{
    public class CurrentDomainNameResolver
    {
        private static readonly System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(typeof(CurrentDomainNameResolver).Name.ToLowerInvariant(), "Protokoluje rozhranni " + typeof(CurrentDomainNameResolver).ToString(), "1");

        /// <summary>
        /// Write-only sink for the name; the setter runs on whatever thread invokes BackgroudJob.
        /// </summary>
        public interface ICurrentDomainNamePublisher
        {
            string CurrentDomainName { set; }
        }

        public class BackgroudJobStarter
        {

            private System.Threading.CancellationToken ct;
            private ICurrentDomainNamePublisher currentDomainNamePublisher;

            public BackgroudJobStarter(System.Threading.CancellationToken ct, ICurrentDomainNamePublisher currentDomainNamePublisher)
            {
                this.ct = ct;
                this.currentDomainNamePublisher = currentDomainNamePublisher;
            }
        }

        /// <summary>
        /// Does nothing beyond the entry trace when state is not an ICurrentDomainNamePublisher.
        /// The domain context is created without a domain name, so the machine's own domain is
        /// used. If that fails, for example on a machine outside a domain, the exception is traced
        /// and the publisher is left unset.
        /// </summary>
        public static void BackgroudJob(object state)
        {
            Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|+getDcAsync|{1}", ssIntf.DisplayName, System.DateTime.Now.ToString("s")));
            ICurrentDomainNamePublisher publisher = state as ICurrentDomainNamePublisher;
            if (publisher != null)
            {
                try
                {
                    using (var ctx = new System.DirectoryServices.AccountManagement.PrincipalContext(System.DirectoryServices.AccountManagement.ContextType.Domain))
                    {
                        publisher.CurrentDomainName = ctx.ConnectedServer;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.ToString());
                }
                Trace.WriteLineIf(ssIntf.Enabled, string.Format("[{0}]|-getDcAsync|{1}", ssIntf.DisplayName, System.DateTime.Now.ToString("s")));
            }
        }
    }
}
