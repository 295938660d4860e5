/*
 * Stores a persisted source in memory, sends it as a JSON unified log to the DialogMisHttps
 * recipient, and then clears it. PersistAndSend and Send both take the same one-slot semaphore and
 * wait up to one second for it, so only one of them runs at a time on an instance. Send converts
 * the source through LogConverter and picks a sender. For the Default workflow it also deletes the
 * file-system copy keyed by UnifiedLog.Examined. Both methods write any exception, including a
 * semaphore timeout, to Trace instead of throwing it.
 */
using System;
using System.Diagnostics;
using System.Threading;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;

using VALVIVEX.Tools.Log.EventReporting.Converters;
using VALVIVEX.Tools.Log.EventReporting.Model;
using VALVIVEX.Tools.Providers.Abstracts;


using VALVIVEX.Tools.Recipients.Abstracts;
using VALVIVEX.Tools.Repositories.Abstracts;
using VALVIVEX.Tools.Repositories.FileSystem.Abstract;



namespace VALVIVEX.Tools.Log.EventReporting.Injectors
{
    public class InjectManager: IInjectManager
    {
        #region Fields

        /// <summary>
        /// Shared between calls: LocalPersistInjected sets it under the semaphore, PersistAndSend
        /// reads it after the semaphore is released, and Delete nulls it.
        /// </summary>
        protected IPersistedSource PersistedSource;
        private LogConverter logConverter;
        private ISenderProvider senderProvider;
        private IRepositoryProvider repositoryProvider;                
        /// <summary>
        /// Count one and maximum one, so it works as a non-reentrant lock across both public
        /// methods.
        /// </summary>
        private readonly SemaphoreSlim injectSemaphore;
        /// <summary>
        /// Milliseconds each method waits for the semaphore before it throws MethodAccessException.
        /// </summary>
        private const int Timeout = 1000;

        #endregion

        #region Methods

        public InjectManager()
        {            
            injectSemaphore = new SemaphoreSlim(1, 1);
        }

        #endregion

        #region Implementations

        public void PersistAndSend<TPersistedSource>(TPersistedSource persistedSource, InjectWorkflowType workflowType) where TPersistedSource : IPersistedSource
        {
            try
            {
                if (!injectSemaphore.Wait(Timeout)) throw new MethodAccessException("PERSIST_INJECT_SEMAPHORE");
                try
                {
                    LocalPersistInjected(persistedSource);
                }
                finally
                {
                    // Released before Send runs, because Send waits on the same non-reentrant
                    // semaphore and would otherwise time out after one second.
                    injectSemaphore.Release();
                }
                
                // Send catches its own exceptions, so Delete still runs when conversion or sending
                // fails.
                Send(PersistedSource, RecipientType.DialogMisHttps, UnifiedLogType.UnifiedLog, MimeType.ApplicationJson, workflowType);

                Delete();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);                                
            }
        }

        private void LocalPersistInjected<TPersistedSource>(TPersistedSource persistedSource) where TPersistedSource : IPersistedSource
        {
            PersistedSource = persistedSource;
        }

        private void Delete()
        {
            PersistedSource = null;
        }

        public void Send<TPersistedSource>(TPersistedSource persistedSource, RecipientType recipientType, UnifiedLogType unifiedLogType, MimeType mimeType, InjectWorkflowType sendingType = InjectWorkflowType.Default) where TPersistedSource : IPersistedSource
        {
            try
            {
                if (!injectSemaphore.Wait(Timeout)) throw new MethodAccessException("SEND_INJECT_SEMAPHORE");
                try
                {
                    var unifiedLog = LogConverter.ConvertPersistedSourceToUnifiedLog(persistedSource, unifiedLogType, mimeType);
                    SenderProvider.GetSender<Senders.Abstracts.ISender>(recipientType).SendMessage(unifiedLog, mimeType);
                    // With InjectWorkflowType.WithoutPersist the file-system entry is left in
                    // place.
                    if (sendingType == InjectWorkflowType.Default)
                        RepositoryProvider.GetRepository<IRepository>(RepositoryType.FileSystem).DeleteByKey(persistedSource.UnifiedLog.Examined);
                }
                finally
                {
                    injectSemaphore.Release();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                
            }

        }

        #endregion

        #region Providers

        protected LogConverter LogConverter => logConverter ?? (logConverter = new LogConverter());
        protected ISenderProvider SenderProvider => senderProvider ?? (senderProvider = new Providers.SenderProvider());
        protected IRepositoryProvider RepositoryProvider => repositoryProvider ?? (repositoryProvider = new Providers.RepositoryProvider());

        



        #endregion

    }
}
