/*
 * Describes where each module's requests are sent. Every class pairs one ModulesEnum value with
 * one serverId through IsMine. Each one holds the schema, host, port and path that AbsoluteUri
 * joins, along with X_VALVIVEX_INVOKE and optional certificate, Authorization and JwtAuthServer
 * values. GetContract always returns the same instance. In the ServerClient namespace it returns
 * the instance untouched, so initializers or the caller must supply the address. In the
 * VALVIVEXServer namespace it first overwrites ServerHost and ServerPort from ComStarterCore. The
 * serverIds are 0, 1 and -1 in ServerClient, and -3 and 3 in VALVIVEXServer.
 */
using valvivex.bradelix.ServerClient.VALVIVEXServer;
using System;
using System.Net;using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace valvivex.bradelix.ServerClient
{
	/// <summary>
	/// Serves the TERMIX service with user-supplied settings. It matches serverId 0, the same value
	/// it sends in X_VALVIVEX_INVOKE. Nothing here fills the connection fields, so the caller must
	/// set them before use.
	/// </summary>
	[ComVisible(false)]
	public class TERMIX_CustomContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		/// <summary>
		/// AisType and AisUrl have no initializer, so they stay null until a caller assigns them.
		/// Only the KRZP classes copy them from ComStarterCore.ServerCoreService at construction.
		/// </summary>
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		/// <summary>
		/// The property is get-only with an initializer, so the value is fixed for the life of the
		/// instance and cannot be reassigned.
		/// </summary>
		public string X_VALVIVEX_INVOKE { get; } = "0";
		/// <summary>
		/// SslCertificate is only stored here. The empty Dispose does not touch it, so disposing
		/// the contract leaves the certificate as it was.
		/// </summary>
		public X509Certificate2 SslCertificate { get; set; }
		public string Authorization { get; set; }
		public string JwtAuthServer { get; set; }


		/// <summary>
		/// Both conditions must hold. A TERMIX request with serverId 1 fails here and is taken by
		/// TERMIX_ProductionContract, and any other module returns false whatever the id.
		/// </summary>
		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.TERMIX && serverId == 0;
		}

		/// <summary>
		/// Nothing is read from ComStarterCore here, so AbsoluteUri depends only on what the caller
		/// assigned to the four address properties.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			return this;
		}
		/// <summary>
		/// Dispose is empty, so a using block around an instance releases nothing.
		/// </summary>
		public void Dispose() { }
	}

	/// <summary>
	/// ComVisible(false) keeps this type out of COM exposure even when the assembly itself is
	/// COM-visible.
	/// </summary>
	[ComVisible(false)]
	public class TERMIX_ProductionContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		/// <summary>
		/// "1" is the same value that IsMine accepts as serverId below, so the id used for
		/// selection and the value carried in X_VALVIVEX_INVOKE agree.
		/// </summary>
		public string X_VALVIVEX_INVOKE { get; } = "1";
		public X509Certificate2 SslCertificate { get; set; }
		public string Authorization { get; set; }
		public string JwtAuthServer { get; set; }

		/// <summary>
		/// TERMIX is split by id. The id 1 matches here, 0 matches TERMIX_CustomContract, and -3
		/// matches TERMIX_DeveloperContract in the VALVIVEXServer namespace.
		/// </summary>
		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.TERMIX && serverId == 1;
		}

		/// <summary>
		/// All address properties lack initializers, so after this call AbsoluteUri still reads
		/// "://:/" unless the caller has filled them.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			return this;
		}

		public void Dispose() { }
	}
}

namespace valvivex.bradelix.ServerClient.VALVIVEXServer
{
	/// <summary>
	/// Several class names in this namespace, such as KRP_DeveloperContract and
	/// KRZP_ProductionContract, also exist in the ServerClient namespace. The namespace a reference
	/// resolves to decides which serverId and which GetContract behaviour it gets.
	/// </summary>
	[ComVisible(false)]
	public class DU_DeveloperContract : interfaces.IServerContract , IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }
		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }

		/// <summary>
		/// The property is get-only with no initializer, so it is null on every instance and cannot
		/// be set later. In this namespace only the two KRZP classes give it a value, "-3" and "3".
		/// </summary>
		public string X_VALVIVEX_INVOKE { get; }
		public string Authorization { get; set; }
		public X509Certificate2 SslCertificate { get; set; }
		public string JwtAuthServer { get; set; }

		/// <summary>
		/// DU matches only with serverId -3, the id every developer class in this namespace uses.
		/// DU_ProductionContract takes 3.
		/// </summary>
		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.DU && serverId == -3;
		}

		/// <summary>
		/// Each call overwrites ServerPort and ServerHost from ComStarterCore, so values set
		/// earlier by a caller are lost and later changes in ComStarterCore take effect on the next
		/// call. ServerSchema and ServerPath are left alone, so with both null, host "srv" and port
		/// "8080", AbsoluteUri reads "://srv:8080/".
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			ServerPort = ComStarterCore.ValvivexServerPort;
			ServerHost = ComStarterCore.ValvivexServerName;
			return this;
		}

		public void Dispose() { }
	}

	[ComVisible(false)]
	public class ELP_DeveloperContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }
		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }

		public string X_VALVIVEX_INVOKE { get; }
		public string Authorization { get; set; }
		public X509Certificate2 SslCertificate { get; set; }
		public string JwtAuthServer { get; set; }

		/// <summary>
		/// ELP with serverId -3 matches here. ELP with 3 goes to ELP_ProductionContract.
		/// </summary>
		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.ELP && serverId == -3;
		}

		/// <summary>
		/// The returned reference is this instance. Any earlier reference to it sees the newly
		/// assigned host and port too.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			ServerPort = ComStarterCore.ValvivexServerPort;
			ServerHost = ComStarterCore.ValvivexServerName;
			return this;
		}

		public void Dispose() { }
	}

	/// <summary>
	/// This class answers serverId -3. The ServerClient class with the same name answers -1 and
	/// never changes its own host and port.
	/// </summary>
	[ComVisible(false)]
	public class KRP_DeveloperContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }
		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }

		public string X_VALVIVEX_INVOKE { get; }
		public string Authorization { get; set; }
		public X509Certificate2 SslCertificate { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRP && serverId == -3;
		}

		/// <summary>
		/// The address is filled from ComStarterCore on each call, just as in the other classes of
		/// this namespace.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			ServerPort = ComStarterCore.ValvivexServerPort;
			ServerHost = ComStarterCore.ValvivexServerName;
			return this;
		}

		public void Dispose() { }
	}

	/// <summary>
	/// This class handles KRPZS for serverId -3 only. KRPZS_ProductionContract here takes 3, and
	/// the ServerClient classes take 0, -1 and 1.
	/// </summary>
	[ComVisible(false)]
	public class KRPZS_DeveloperContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }
		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }

		public string X_VALVIVEX_INVOKE { get; }
		public X509Certificate2 SslCertificate { get; set; }
		public string Authorization { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRPZS && serverId == -3;
		}

		/// <summary>
		/// ServerSchema and ServerPath are never assigned here, so unless a caller sets them they
		/// add nothing to AbsoluteUri.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			ServerPort = ComStarterCore.ValvivexServerPort;
			ServerHost = ComStarterCore.ValvivexServerName;
			return this;
		}

		public void Dispose() { }
	}

	/// <summary>
	/// This is the only developer class in this namespace that comes with a starting address,
	/// schema, path and invoke value.
	/// </summary>
	[ComVisible(false)]
	public class KRZP_DeveloperContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		/// <summary>
		/// These values are read from ComStarterCore.ServerCoreService while the object is being
		/// constructed. ServerCoreService must therefore be reachable at that point, and later
		/// changes to it are not reflected here.
		/// </summary>
		public string AisType { get; set; } = ComStarterCore.ServerCoreService.AisType;
		public string AisUrl { get; set; } = ComStarterCore.ServerCoreService.AisUrl;

		public string ServerSchema { get; set; } = "https";
		public string ServerHost { get; set; } = "localhost";
		public string ServerPort { get; set; } = "12343";
		public string ServerPath { get; set; } = "bradelix/krzp";
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		/// <summary>
		/// "-3" matches the serverId that IsMine accepts below.
		/// </summary>
		public string X_VALVIVEX_INVOKE { get; } = "-3";
		public string Authorization { get; set; } = "Basic CREDENTIALS_PLACEHOLDER";
		public X509Certificate2 SslCertificate { get; set; }
		public string JwtAuthServer { get; set; } = "https://jsuint-auth-ez.bradelix.cz/connect/token";

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRZP && serverId == -3;
		}

		/// <summary>
		/// The path bradelix/krzp is kept, so the final address becomes the relay host and port plus
		/// this fixed path.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			ServerPort = ComStarterCore.ValvivexServerPort;
			ServerHost = ComStarterCore.ValvivexServerName;
			return this;
		}

		public void Dispose() { }
	}


	/// <summary>
	/// This class handles SZZ for serverId -3. No other SZZ class appears in this namespace or in
	/// ServerClient.
	/// </summary>
	[ComVisible(false)]
	public class SZZ_DeveloperContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; }
		public string Authorization { get; set; }
		public X509Certificate2 SslCertificate { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.SZZ && serverId == -3;
		}

		/// <summary>
		/// The address is filled on each call from ComStarterCore, with ServerSchema and ServerPath
		/// left as the caller set them.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			ServerPort = ComStarterCore.ValvivexServerPort;
			ServerHost = ComStarterCore.ValvivexServerName;
			return this;
		}

		public void Dispose() { }
	}
	

	/// <summary>
	/// This class handles TERMIX for serverId -3. It sits beside TERMIX_CustomContract (0) and
	/// TERMIX_ProductionContract (1) in ServerClient, so the three ids do not overlap.
	/// </summary>
	[ComVisible(false)]
	public class TERMIX_DeveloperContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; }
		public string Authorization { get; set; }
		public X509Certificate2 SslCertificate { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.TERMIX && serverId == -3;
		}

		/// <summary>
		/// Unlike the TERMIX classes in ServerClient, this one takes its host and port from
		/// ComStarterCore on each call.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			ServerPort = ComStarterCore.ValvivexServerPort;
			ServerHost = ComStarterCore.ValvivexServerName;
			return this;
		}

		public void Dispose() { }
	}

	/// <summary>
	/// This class handles DU for serverId 3. It differs from DU_DeveloperContract only in that id,
	/// because both take their address from ComStarterCore in GetContract.
	/// </summary>
	[ComVisible(false)]
	public class DU_ProductionContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; }
		public X509Certificate2 SslCertificate { get; set; }
		public string Authorization { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.DU && serverId == 3;
		}

		/// <summary>
		/// The host and port come from the same ComStarterCore values as the developer classes, so
		/// the serverId alone tells production and developer apart for DU.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			ServerPort = ComStarterCore.ValvivexServerPort;
			ServerHost = ComStarterCore.ValvivexServerName;
			return this;
		}

		public void Dispose() { }
	}

	/// <summary>
	/// This class handles ELP for serverId 3. X_VALVIVEX_INVOKE stays null on every instance.
	/// </summary>
	[ComVisible(false)]
	public class ELP_ProductionContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; }
		public X509Certificate2 SslCertificate { get; set; }
		public string Authorization { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.ELP && serverId == 3;
		}

		/// <summary>
		/// The same ComStarterCore overwrite happens as in ELP_DeveloperContract, so both ELP
		/// contracts resolve to one host and port.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{

			ServerPort = ComStarterCore.ValvivexServerPort;
			ServerHost = ComStarterCore.ValvivexServerName;
			return this;
		}

		public void Dispose() { }
	}

	/// <summary>
	/// This class handles KRP for serverId 3. The ServerClient class with the same name answers 1
	/// and sends "1".
	/// </summary>
	[ComVisible(false)]
	public class KRP_ProductionContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; }
		public X509Certificate2 SslCertificate { get; set; }
		public string Authorization { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRP && serverId == 3;
		}

		/// <summary>
		/// Each call replaces host and port, so reading AbsoluteUri before the first call shows
		/// only the caller's own values.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{

			ServerPort = ComStarterCore.ValvivexServerPort;
			ServerHost = ComStarterCore.ValvivexServerName;
			return this;
		}

		public void Dispose() { }
	}

	/// <summary>
	/// This class handles KRPZS for serverId 3. X_VALVIVEX_INVOKE is null, just as in
	/// KRPZS_DeveloperContract here.
	/// </summary>
	[ComVisible(false)]
	public class KRPZS_ProductionContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; }
		public X509Certificate2 SslCertificate { get; set; }
		public string Authorization { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRPZS && serverId == 3;
		}

		/// <summary>
		/// Only ServerHost and ServerPort are taken from ComStarterCore. ServerSchema and
		/// ServerPath stay null unless assigned.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{

			ServerPort = ComStarterCore.ValvivexServerPort;
			ServerHost = ComStarterCore.ValvivexServerName;
			return this;
		}

		public void Dispose() { }
	}

	/// <summary>
	/// This class mirrors KRZP_DeveloperContract in this namespace but uses serverId 3, sends "3"
	/// and has its own JwtAuthServer.
	/// </summary>
	[ComVisible(false)]
	public class KRZP_ProductionContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		/// <summary>
		/// The copy is taken once, at construction, from ComStarterCore.ServerCoreService.
		/// </summary>
		public string AisType { get; set; } = ComStarterCore.ServerCoreService.AisType;
		public string AisUrl { get; set; } = ComStarterCore.ServerCoreService.AisUrl;

		/// <summary>
		/// These starting host and port values last only until GetContract replaces them, while the
		/// schema and path are kept.
		/// </summary>
		public string ServerSchema { get; set; } = "https";
		public string ServerHost { get; set; } = "localhost";
		public string ServerPort { get; set; } = "12343";
		public string ServerPath { get; set; } = "bradelix/krzp";
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		/// <summary>
		/// "3" is the serverId that IsMine accepts below.
		/// </summary>
		public string X_VALVIVEX_INVOKE { get; } = "3";
		public X509Certificate2 SslCertificate { get; set; }
		public string Authorization { get; set; } = "Basic CREDENTIALS_PLACEHOLDER";
		public string JwtAuthServer { get; set; } = "https://auth.ezdravi.gov.cz/connect/token";

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRZP && serverId == 3;
		}

		public interfaces.IServerContract GetContract()
		{

			ServerPort = ComStarterCore.ValvivexServerPort;
			ServerHost = ComStarterCore.ValvivexServerName;
			return this;
		}

		public void Dispose() { }
	}
}

namespace valvivex.bradelix.ServerClient
{
	/// <summary>
	/// This class handles KRP for serverId 0. Every connection property is left for the caller to
	/// fill.
	/// </summary>
	[ComVisible(false)]
	public class KRP_CustomContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		/// <summary>
		/// "0" matches the serverId accepted below, the same pairing that TERMIX_CustomContract and
		/// KRPZS_CustomContract use.
		/// </summary>
		public string X_VALVIVEX_INVOKE { get; } = "0";
		public X509Certificate2 SslCertificate { get; set; }
		public string Authorization { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRP && serverId == 0;
		}

		/// <summary>
		/// The instance comes back unchanged, so an unset instance gives "://:/".
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			return this;
		}
		public void Dispose() { }
	}

	/// <summary>
	/// This class answers serverId -1 and sends "-1". It keeps whatever address the caller gave it,
	/// unlike its namesake in VALVIVEXServer, which answers -3.
	/// </summary>
	[ComVisible(false)]
	public class KRP_DeveloperContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }
		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; } = "-1";

		public string Authorization { get; set; }
		public X509Certificate2 SslCertificate { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRP && serverId == -1;
		}

		/// <summary>
		/// Nothing is overwritten here, so host and port must be assigned before AbsoluteUri is
		/// used.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			return this;
		}
		public void Dispose() { }
	}

	/// <summary>
	/// This class handles KRP for serverId 1. Together with the 0 and -1 classes above it covers
	/// those three ids for KRP in this namespace.
	/// </summary>
	[ComVisible(false)]
	public class KRP_ProductionContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; } = "1";

		public string Authorization { get; set; }
		public X509Certificate2 SslCertificate { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRP && serverId == 1;
		}

		public interfaces.IServerContract GetContract()
		{
			return this;
		}

		public void Dispose() { }
	}


	/// <summary>
	/// This class handles KRPZS for serverId 0, with no starting values and X_VALVIVEX_INVOKE fixed
	/// at "0".
	/// </summary>
	[ComVisible(false)]
	public class KRPZS_CustomContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; } = "0";
		public X509Certificate2 SslCertificate { get; set; }
		public string Authorization { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRPZS && serverId == 0;
		}

		public interfaces.IServerContract GetContract()
		{
			return this;
		}
		public void Dispose() { }
	}

	/// <summary>
	/// This class handles KRPZS for serverId -1. Its namesake in VALVIVEXServer answers -3 and
	/// takes its host and port from ComStarterCore.
	/// </summary>
	[ComVisible(false)]
	public class KRPZS_DeveloperContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }
		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; } = "-1";
		public X509Certificate2 SslCertificate { get; set; }
		public string Authorization { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRPZS && serverId == -1;
		}

		public interfaces.IServerContract GetContract()
		{
			return this;
		}
		public void Dispose() { }
	}

	/// <summary>
	/// This class handles KRPZS for serverId 1 and returns itself unchanged from GetContract.
	/// </summary>
	[ComVisible(false)]
	public class KRPZS_ProductionContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; }
		public string AisUrl { get; set; }

		public string ServerSchema { get; set; }
		public string ServerHost { get; set; }
		public string ServerPort { get; set; }
		public string ServerPath { get; set; }
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; } = "1";
		public X509Certificate2 SslCertificate { get; set; }
		public string Authorization { get; set; }
		public string JwtAuthServer { get; set; }

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRPZS && serverId == 1;
		}

		public interfaces.IServerContract GetContract()
		{
			return this;
		}

		public void Dispose() { }
	}

	/// <summary>
	/// This is the only class whose address parts come from Helpers.ConfigurationHelper.LoadString.
	/// </summary>
	[ComVisible(false)]
	public class KRZP_CustomContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		/// <summary>
		/// These values are copied from ComStarterCore.ServerCoreService at construction, as in the
		/// other KRZP classes.
		/// </summary>
		public string AisType { get; set; } = ComStarterCore.ServerCoreService.AisType;
		public string AisUrl { get; set; } = ComStarterCore.ServerCoreService.AisUrl;
		

		/// <summary>
		/// Each part is loaded once, when the object is constructed, with a key and a second
		/// argument. The second arguments equal the fixed values in KRZP_ProductionContract below.
		/// A change in configuration after construction is seen only by a new instance or by direct
		/// assignment.
		/// </summary>
		public string ServerSchema { get; set; } = Helpers.ConfigurationHelper.LoadString("KrzpSchema", "https");
		public string ServerHost { get; set; } = Helpers.ConfigurationHelper.LoadString("KrzpHost", "api.bradelix.gov.cz");
		public string ServerPort { get; set; } = Helpers.ConfigurationHelper.LoadString("KrzpPort", "443");
		public string ServerPath { get; set; } = Helpers.ConfigurationHelper.LoadString("KrzpPath", "krzp");
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		/// <summary>
		/// "0" pairs with the serverId 0 that IsMine accepts.
		/// </summary>
		public string X_VALVIVEX_INVOKE { get; } = "0";
		public X509Certificate2 SslCertificate { get; set; }

		public string Authorization { get; set; } = "";
		public string JwtAuthServer { get; set; } = "https://auth.ezdravi.gov.cz/connect/token";

		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			return sluzba == ModulesEnum.KRZP && serverId == 0;
		}

		/// <summary>
		/// The configured address is returned as loaded. Nothing from ComStarterCore is applied.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			return this;
		}

		public void Dispose() { }
	}

	/// <summary>
	/// This class answers serverId -1 with its own fixed host and port, which GetContract does not
	/// replace.
	/// </summary>
	[ComVisible(false)]
	public class KRZP_DeveloperContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; } = ComStarterCore.ServerCoreService.AisType;
		public string AisUrl { get; set; } = ComStarterCore.ServerCoreService.AisUrl;

		public string ServerSchema { get; set; } = "https";
		public string ServerHost { get; set; } = "krzp-pzs-t2.bradelix.cz";
		public string ServerPort { get; set; } = "443";
		/// <summary>
		/// ServerPath is set to an empty string, so AbsoluteUri ends with a "/" right after the
		/// port.
		/// </summary>
		public string ServerPath { get; set; } = "";
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; } = "-1";
		public string Authorization { get; set; } = "";
		public X509Certificate2 SslCertificate { get; set; }
		public string JwtAuthServer { get; set; } = "https://jsuint-auth-ez.bradelix.cz/connect/token";
		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			// KRZP with -1 matches here. 0 and 1 go to KRZP_CustomContract and
			// KRZP_ProductionContract.
			return sluzba == ModulesEnum.KRZP && serverId == -1;
		}

		public interfaces.IServerContract GetContract()
		{
			return this;
		}

		public void Dispose() { }
	}

	/// <summary>
	/// This class answers serverId 1 with a fixed address. GetContract does not replace it.
	/// </summary>
	[ComVisible(false)]
	public class KRZP_ProductionContract : interfaces.IServerContract, IDisposable, interfaces.IServerClient
	{
		public string AisType { get; set; } = ComStarterCore.ServerCoreService.AisType;
		public string AisUrl { get; set; } = ComStarterCore.ServerCoreService.AisUrl;

		/// <summary>
		/// These four values give AbsoluteUri directly, with no overwrite before use.
		/// </summary>
		public string ServerSchema { get; set; } = "https";
		public string ServerHost { get; set; } = "api.bradelix.gov.cz";
		public string ServerPort { get; set; } = "443";
		public string ServerPath { get; set; } = "krzp";
		public string AbsoluteUri { get { return ServerSchema + "://" + ServerHost + ":" + ServerPort + "/" + ServerPath; } }
		public string X_VALVIVEX_INVOKE { get; } = "1";

		public string Authorization { get; set; } = "";
		public X509Certificate2 SslCertificate { get; set; }
		public string JwtAuthServer { get; set; } = "https://auth.ezdravi.gov.cz/connect/token";


		public bool IsMine(ModulesEnum sluzba, int serverId)
		{
			// KRZP with serverId 1 matches here. Its namesake in VALVIVEXServer answers 3.
			return sluzba == ModulesEnum.KRZP && serverId == 1;
		}

		/// <summary>
		/// The fixed address is returned unchanged unless a caller has reassigned its parts.
		/// </summary>
		public interfaces.IServerContract GetContract()
		{
			return this;
		}

		/// <summary>
		/// Dispose is empty. SslCertificate, if set, is not released with the contract.
		/// </summary>
		public void Dispose() { }
	}
}
