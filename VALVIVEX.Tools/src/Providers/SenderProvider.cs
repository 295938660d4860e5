/*
 * Returns the sender for a recipient type. Only DialogMisHttps is supported, backed by one
 * DialogMisHttpsSender that is created on first request and reused afterwards. Errors never escape
 * this method.
 */
using System;
using System.Diagnostics;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;
using VALVIVEX.Tools.Log.EventReporting.Model;
using VALVIVEX.Tools.Providers.Abstracts;
using VALVIVEX.Tools.Recipients.Abstracts;
using VALVIVEX.Tools.Repositories.FileSystem.Abstract;
using VALVIVEX.Tools.Senders;
using VALVIVEX.Tools.Senders.Abstracts;

namespace VALVIVEX.Tools.Providers
{
    public class SenderProvider : ISenderProvider
    {
        #region Fields

        private DialogMisHttpsSender dialogMisHttpsSender;

        #endregion

        #region Implementations
        
        /// <summary>
        /// Gets a sender according to the recipient type
        /// </summary>
        /// <typeparam name="TSender"></typeparam>
        /// <param name="recipientType">The recipient type</param>
        /// <returns>The sender instance</returns>
        public TSender GetSender<TSender>(RecipientType recipientType) where TSender : ISender
        {
            try
            {
                switch (recipientType)
                {
                    case RecipientType.DialogMisHttps:
                        // The cast goes through ISender to reach the type parameter; InjectManager
                        // requests ISender itself.
                        return (TSender)(ISender)DialogMisHttpsSender;                    
                    default:
                        throw new NotImplementedException(recipientType.ToString());
                }
            }
            catch (Exception e)
            {
                // Unknown recipients and failed casts are traced and yield default, which is null
                // for reference types. InjectManager then fails on SendMessage and traces that
                // too.
                Trace.WriteLine(e.Message);
                return default(TSender);
            }
        }

        #endregion

        #region Properties

        protected DialogMisHttpsSender DialogMisHttpsSender => dialogMisHttpsSender ?? (dialogMisHttpsSender = new DialogMisHttpsSender());

        #endregion

    }
}
