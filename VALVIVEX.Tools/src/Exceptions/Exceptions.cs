/*
 * Defines exceptions meant to be shown to users, carrying WinForms help navigation data
 * (HelpCommand and HelpParam) that survives binary serialization. UserWebException adds a factory
 * that turns a WebException into a message chosen by its status. The factory keeps the original as
 * the inner exception, so the Status property can report it later.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Net;
using VALVIVEX.Tools.Properties;


namespace VALVIVEX.Tools.Exceptions
{

    #region class UserException

    /// <summary>
    /// HelpCommand defaults to AssociateIndex; HelpParam stays null unless a constructor or setter
    /// supplies it.
    /// </summary>
    [Serializable]
    public class UserException : ApplicationException
    {

        private string helpParam;
        private HelpNavigator helpCommand = HelpNavigator.AssociateIndex;

        #region constructors
        public UserException(string message) : base(message)
        {
        }

        public UserException(string message, string helpParam)
            : base(message)
        {
            this.HelpParam = helpParam;
        }

        public UserException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public UserException(string message, Exception innerException, string helpParam)
            : base(message, innerException)
        {
            this.HelpParam = helpParam;
        }

        /// <summary>
        /// Restores the two extra fields that GetObjectData writes under the keys "HelpCommand" and
        /// "HelpParam". These key names must stay in step with that method.
        /// </summary>
        protected UserException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            this.HelpCommand = (HelpNavigator)info.GetValue("HelpCommand", typeof(HelpNavigator));
            this.HelpParam = info.GetString("HelpParam");
        }
        #endregion constructors

        /// <summary>
        /// Hidden from editors and marked obsolete so that code supplies a message; when used
        /// anyway, it falls back to a generic text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("You should always specify an error message.")]
        public UserException() : base("Unknown exception occurred")
        {
        }

        /// <summary>
        /// Adds nothing to the base behaviour apart from the DefaultValue attribute.
        /// </summary>
        [DefaultValue((string)null)]
        public override string HelpLink
        {
            get
            {
                return base.HelpLink;
            }
            set
            {
                base.HelpLink = value;
            }
        }

        [DefaultValue(HelpNavigator.AssociateIndex)]
        public HelpNavigator HelpCommand
        {
            get
            {
                return this.helpCommand;
            }
            set {
                this.helpCommand = value;
            }
        }

        [DefaultValue((string)null)]
        public string HelpParam
        {
            get
            {
                return this.helpParam;
            }
            set {
                this.helpParam = value;
            }
        }

        /// <summary>
        /// Writes the base exception data first, then the two help fields, which the serialization
        /// constructor reads back under the same keys.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            base.GetObjectData(info, context);
            info.AddValue("HelpCommand", this.HelpCommand, typeof(HelpNavigator));
            info.AddValue("HelpParam", this.HelpParam, typeof(string));
        }
    }

    #endregion class UserException

    #region class UserWebException

    /// <summary>
    /// Carries the same help data as UserException; each constructor forwards to the matching base
    /// constructor.
    /// </summary>
    [Serializable]
    public class UserWebException : UserException
    {

        #region constructors

        public UserWebException(string message)
            : base(message)
        {
        }

        public UserWebException(string message, string helpParam)
            : base(message, helpParam)
        {
        }

        public UserWebException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public UserWebException(string message, Exception innerException, string helpParam)
            : base(message, innerException, helpParam)
        {
        }

        protected UserWebException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion constructors

        /// <summary>
        /// Reads the status from an inner WebException. If the inner exception is missing or of
        /// another type, UnknownError is returned.
        /// </summary>
        public WebExceptionStatus Status
        {
            get
            {
                var webEx = this.InnerException as WebException;

                if (webEx != null)
                {
                    return webEx.Status;
                }
                return WebExceptionStatus.UnknownError;
            }
        }

        /// <summary>
        /// Chooses a localized message by status and keeps e as the inner exception. Name
        /// resolution, connect and trust failures get a specific message plus a hint on a second
        /// line, joined by CRLF. For example, ConnectFailure gives CONNECT_FAILURE, a line break,
        /// then CHECK_INET_CONN, and Status later returns ConnectFailure. Every other status gets
        /// COMMUNICATION_FAILURE alone.
        /// </summary>
        public static UserWebException FromWebException(WebException e)
        {
            switch (e.Status)
            {
                case WebExceptionStatus.NameResolutionFailure:
                    return new UserWebException(Resources.NAME_RESOLUTION_FAILURE + "\r\n" + Resources.CHECK_INET_CONN_AND_DNS, e);
                case WebExceptionStatus.ConnectFailure:
                    return new UserWebException(Resources.CONNECT_FAILURE + "\r\n" + Resources.CHECK_INET_CONN, e);
                case WebExceptionStatus.TrustFailure:
                    return new UserWebException(Resources.TRUST_FAILURE + "\r\n" + Resources.CHECK_CERTIFICATE_POLICY, e);
                default:
                    return new UserWebException(Resources.COMMUNICATION_FAILURE, e);
            }
        }

    }

    #endregion class UserWebException
}
