using VALVIVEX.Tools.Repositories.FileSystem.Abstract;
using VALVIVEX.Tools.Recipients.Abstracts;

namespace VALVIVEX.Tools.Log.EventReporting.Abstracts
{
    /// <summary>
    /// Manazer pre prijimanie eventov a ich spracovanie
    /// </summary>
    public interface IInjectManager
    {
        /// <summary>
        /// Mapovanie <see cref="IPersistedSource"/>  do <see cref="IUnifiedLog"/>
        /// uloženie <see cref="IPersistedSource"/>  do repository a odoslanie nato príjimateľovi
        /// </summary>
        /// <typeparam name="TPersistedSource">podmienka typu <see cref="IPersistedSource"/></typeparam>
        /// <param name="persistedSource"><see cref="TPersistedSource"/> </param>
        /// <param name="workflowType"><see cref="InjectWorkflowType"/></param>
        void PersistAndSend<TPersistedSource>(TPersistedSource persistedSource, InjectWorkflowType workflowType) where TPersistedSource : IPersistedSource;

        /// <summary>
        /// Mapovanie <see cref="IPersistedSource"/>  do <see cref="IUnifiedLog"/>
        /// a odoslanie priamo príjimateľovi
        /// </summary>
        /// <typeparam name="TPersistedSource">podmienka typu <see cref="IPersistedSource"/></typeparam>
        /// <param name="persistedSource"><see cref="TPersistedSource"/></param>
        /// <param name="recipientType"><see cref="RecipientType"/></param>
        /// <param name="unifiedLogType"><see cref="UnifiedLogType"/></param>
        /// <param name="mimeType"><see cref="MimeType"/></param>
        /// <param name="sendingType"><see cref="InjectWorkflowType"/></param>
        void Send<TPersistedSource>(TPersistedSource persistedSource, RecipientType recipientType, UnifiedLogType unifiedLogType, MimeType mimeType, InjectWorkflowType sendingType = InjectWorkflowType.Default) where TPersistedSource : IPersistedSource;
    }
}
