using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
#nullable enable
namespace valvivex.lib
{
	/// <summary>
	/// Late-bound COM dispatch interface; the Guid must not change or registered COM clients break.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("BE9E559C-1D12-40D8-84BC-071124690F75")]
	[Description("Default resolver of critical exceptions.\r\n" +
				 "It resolves the exception by displaying a form with apology and with button allowing to send the exception to program manufacturer.\r\n" +
				 "It allows user to type steps to reproduce and comments.\r\n" +
				 "After the user clicks the Send button, resolver sends the exception together with additional information to the specified URL.")]
	public interface IValvivexG2CriticalErrorResolver
	{
		/// <summary>
		/// Gets or sets URL of the exception service
		/// </summary>
		string Url
		{
			[Description("Gets or sets URL of the server receiving exceptions.\r\n" +
						 "Default is http://www.support-portal.example/ExceptionService/")]
			get;
			set;
		}

		/// <summary>
		/// Gets or sets name of the user reporting the exception.
		/// </summary>
		string? UserName
		{
			[Description("Gets or sets name of the user sending the exception. Optional.\r\n" +
						 "It will be part of the information sent together with exception.")]
			get;
			set;
		}

		/// <summary>
		/// Gets or sets email of the user reporting the exception
		/// </summary>
		string? UserEmail
		{
			[Description("Gets or sets e-mail of the user sending the exception. Optional.\r\n" +
						 "It will be part of the information sent together with exception.")]
			get;
			set;
		}

		/// <summary>
		/// Gets or sets code (ICO) of the organization reporting the exception
		/// </summary>
		string? UserHcpCode
		{
			[Description("Gets or sets Health Care Provider code (ICZ) of the organization sending the exception. Optional.\r\n" +
						 "It will be part of the information sent together with exception.")]
			get;
			set;
		}

		/// <summary>
		/// Gets or sets serial number
		/// </summary>
		string? UserLicenceSerialNumber
		{
			[Description("Gets or sets licence serial number. Optional.\r\n" +
						 "It will be part of the information sent together with exception.")]
			get;
			set;
		}

		/// <summary>
		/// Gets or sets SAP ID
		/// </summary>
		string? SapId
		{
			[Description("Gets or sets customer SAP ID. Optional.\r\n" +
						 "It will be part of the information sent together with exception.")]
			get;
			set;
		}

		/// <summary>
		/// Gets or sets product name
		/// </summary>
		string? ProductName
		{
			[Description("Gets or sets product name. Optional. If not specified, the system tries to find proper product name.\r\n" +
						 "It will be part of the information sent together with exception.")]
			get;
			set;
		}

		/// <summary>
		/// Gets or sets product version
		/// </summary>
		string? ProductVersion
		{
			[Description("Gets or sets product version. Optional. If not specified, the system tries to find proper product version.\r\n" +
						 "It will be part of the information sent together with exception.")]
			get;
			set;
		}

		/// <summary>
		/// Gets or sets product build time
		/// </summary>
		DateTime BuildTime
		{
			[Description("Gets or sets product build time UTC. Optional. If not specified, the system tries to find the proper build time.\r\n" +
						 "It will be part of the information sent together with exception.")]
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a graphical zoom used in the program
		/// </summary>
		int Zoom
		{
			// A zoom of 0 means it is not specified.
			[Description("Gets or sets a graphical zoom used in the program. Optional. Default is 0, which means 'not specified'.")]
			get;
			set;
		}

		string UICulture
		{
			[Description("Gets or sets UI culture of the current thread. Can be in the form 'cs-CZ' or 'sk-SK'.")]
			get;
			set;
		}

		/// <summary>
		/// Shows a dialog to resolve the exception.
		/// </summary>
		[Description("Shows a dialog to resolve the specified error.")]
		void ResolveError(int dlgOwnerHandle, string exceptionText, string sourceStackText, string headerText);
	}
}
