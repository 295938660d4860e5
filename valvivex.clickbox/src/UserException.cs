using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using valvivex.clickbox.logger;

namespace valvivex.clickbox
{
	/// <summary>
	/// Výjímka oznamující uživatelský problém.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class UserException : Exception
	{
		/// <summary>
		/// Hidden from IntelliSense and marked obsolete so callers supply a message. If used
		/// anyway, it yields a fixed text.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[Obsolete("You should always specify an error message.")]
		public UserException() : base("Unknown exception occurred") { }

		/// <summary>
		/// Vytvoří nový objekt <see cref="UserException"/> s nastavenou zprávou erroru.
		/// </summary>
		/// <param name="message">Zpráva popisující důvod erroru.</param>
		public UserException(string message) : base(message) { }

		/// <summary>
		/// Vytvoří nový objekt <see cref="UserException"/> s nastavenou zprávou erroru i helpParamem.
		/// </summary>
		/// <param name="message">Zpráva popisující důvod erroru.</param>
		/// <param name="helpParam">String pro ContextHelp.</param>
		public UserException(string message, string helpParam) : base(message) { HelpParam = helpParam; }

		/// <summary>
		/// Vytvoří nový objekt <see cref="UserException"/> s nastavenou zprávou erroru a referencí na inner exception.
		/// </summary>
		/// <param name="message">Zpráva popisující důvod erroru.</param>
		/// <param name="innerException">Referenec na inner výjímku.</param>
		public UserException(string message, Exception innerException) : base(message, innerException) { }

		/// <summary>
		/// Vytvoří nový objekt <see cref="UserException"/> s nastavenou zprávou erroru, referencí na inner exception apod.
		/// </summary>
		/// <param name="message">Zpráva popisující důvod erroru.</param>
		/// <param name="innerException">Referenec na inner výjímku.</param>
		/// <param name="helpParam">String pro ContextHelp.</param>
		public UserException(string message, Exception innerException, string helpParam) :
			base(message, innerException) { HelpParam = helpParam; }

		/// <summary>
		/// Initializes a new instance of the UserException. 
		/// </summary>
		/// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
		protected UserException(System.Runtime.Serialization.SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}
			// These keys must match the names written in GetObjectData, or deserialization fails.
			HelpCommand = (HelpNavigator)info.GetValue("HelpCommand", typeof(HelpNavigator));
			HelpParam = info.GetString("HelpParam");
		}

		/// <summary>
		/// Starts as AssociateIndex to agree with the DefaultValue attribute on HelpCommand.
		/// </summary>
		private HelpNavigator helpCommand = HelpNavigator.AssociateIndex;
		private string helpParam;

		/// <summary>
		/// Overridden only to attach the DefaultValue attribute. Behaviour is that of the base
		/// property.
		/// </summary>
		[System.ComponentModel.DefaultValue(null)]
		public override string HelpLink
		{
			get { return base.HelpLink; }
			set { base.HelpLink = value; }
		}

		[System.ComponentModel.DefaultValue(HelpNavigator.AssociateIndex)]
		public HelpNavigator HelpCommand
		{
			get { return helpCommand; }
			set { helpCommand = value; }
		}

		/// <summary>
		/// Null unless set by a constructor taking helpParam or by deserialization.
		/// </summary>
		[System.ComponentModel.DefaultValue(null)]
		public string HelpParam
		{
			get { return helpParam; }
			set { helpParam = value; }
		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Validate information.
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}
			// The base call stores message, inner exception and stack trace first. The two help
			// fields are appended after it.
			base.GetObjectData(info, context);
			info.AddValue("HelpCommand", HelpCommand, typeof(HelpNavigator));
			info.AddValue("HelpParam", HelpParam, typeof(string));
		}
	}
}
