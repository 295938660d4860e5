/*
 * Carries the startup settings in one settable bundle: AIS endpoint, server name and port, serial,
 * key and certificate strings, shared folder root, and the module and product lists.
 */
namespace valvivex.lib.cgmserver
{
    public interface IInitStruct
    {
        string AisType { get; set; }
        string AisUrl { get; set; }
        string Certificate { get; set; }
        string G2SharedFolderRootDir { get; set; }
        string Key { get; set; }
        IInitModule[] Modules { get; set; }
        string[] Products { get; set; }
        string Serial { get; set; }
        string ServerName { get; set; }
        string ServerPort { get; set; }
    }

}
