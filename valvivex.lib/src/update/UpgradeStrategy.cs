namespace valvivex.update
{
	/// <summary>
	/// Note: It should not have any dependencies.
	/// </summary>
	public class UpgradeStrategy
	{
		/// <summary>
		/// These values are compared as plain strings elsewhere, so renaming one changes behaviour
		/// for anything matching on it.
		/// </summary>
		public const string UPGRADESTRATEGY_CLIENTSERVERMODULEDOWNGRADE = "ClientServerModuleDownGrade";
		public const string UPGRADESTRATEGY_CLIENTSERVERMODULE = "ClientServerModule";
		public const string UPGRADESTRATEGY_AISUPGRADESTRATEGY = "AisStrategy";
		public const string UPGRADESTRATEGY_AISDOWNGRADESTRATEGY = "AisDowngradeStrategy";
	}
}
