/*
 * Bundles what is recorded about one exception together with the persisted source it belongs to:
 * the exception, a detail message, a captured stack trace, track lines, context info and a
 * handling type. Only PersistedSource can be set publicly. The other values are set once by the
 * full constructor and stay null or default after the parameterless one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;
using VALVIVEX.Tools.Log.EventReporting.Compositioning;
using VALVIVEX.Tools.Log.EventReporting.Model;
using PersistedSourceType = VALVIVEX.Tools.Log.EventReporting.Abstracts.PersistedSourceType;

namespace VALVIVEX.Tools.Log.EventReporting.Model
{
    public class ValvivexServerSpyInfo
    {
        public ValvivexServerSpyInfo(PersistedSource persistedSource, 
            Exception exception, 
            string detailMessage, 
            StackTrace sourceStack, 
            IEnumerable<string> trackLines, 
            ExceptionContextInfo contentInfo,
            ExceptionContextInfo.ExceptionHandlingType exHandlingType) : 
            this()
        {
            this.PersistedSource = persistedSource;

            this.Exception = exception;
            this.DetailMessage = detailMessage;
            this.SourceStack = sourceStack;
            // Copies trackLines into a new list, so later changes to the caller's collection do
            // not reach TrackLines; a null trackLines throws ArgumentNullException.
            this.TrackLines = new List<string>(trackLines);
            this.ContentInfo = contentInfo;
            this.ExHandlingType = exHandlingType;
        }

        public ValvivexServerSpyInfo()
        {
        }

        public PersistedSource PersistedSource { get; set; }
        public Exception Exception { get; private set; }
        public string DetailMessage { get; private set; }
        public StackTrace SourceStack { get; private set; }
        public List<string> TrackLines { get; private set; }
        public ExceptionContextInfo ContentInfo { get; private set; }
        public ExceptionContextInfo.ExceptionHandlingType ExHandlingType { get; private set; }

        /// <summary>
        /// A separate property from ExHandlingType above despite the similar name; neither
        /// constructor assigns it, so it keeps the enum's default value.
        /// </summary>
        public ExceptionContextInfo.ExceptionHandlingType exHandlingType { get; private set; }
    }
}
