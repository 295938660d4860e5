/*
 * Resolves server root directory and Postgres port; the second version adds superuser name and
 * password.
 */
namespace valvivex.lib
{
	public interface IValvivexServerConfig
	{
		string ResolveValvivexServerRootDir();
		string ResolvePostgressPort();
	}

	public interface IValvivexServerConfig2 : IValvivexServerConfig
	{
		string GetPostgresSuperUserName();

		string GetPostgresSuperUserPassword();
	}
}
