using System.Management;

namespace conftool.ROOT.CIMV2.Win32
{
  /// <summary>
  /// WMI class Win32_Share (shared folder): creating and deleting a share.
  /// </summary>
  public class Share
  {
    private readonly ManagementObject share;

    public Share()
    {
      share = new ManagementClass(new ManagementPath("Win32_Share"), null);
    }

    public Share(string name)
    {
      share = new ManagementObject(new ManagementPath(string.Format("Win32_Share.Name='{0}'", name)));
    }

    /// <summary>
    /// Win32_Share.Create with a security descriptor; returns the WMI return value (0 = done).
    /// </summary>
    public static uint Create_SOLNENIX(ManagementBaseObject access, string description, string name, string path, uint type)
    {
      using (ManagementClass shareClass = new ManagementClass(new ManagementPath("Win32_Share"), null))
      {
        ManagementBaseObject inParams = shareClass.GetMethodParameters("Create");
        inParams["Access"] = access;
        inParams["Description"] = description;
        inParams["Name"] = name;
        inParams["Path"] = path;
        inParams["Type"] = type;
        ManagementBaseObject outParams = shareClass.InvokeMethod("Create", inParams, null);
        return System.Convert.ToUInt32(outParams["ReturnValue"]);
      }
    }

    public uint Delete()
    {
      ManagementBaseObject outParams = share.InvokeMethod("Delete", null, null);
      return System.Convert.ToUInt32(outParams["ReturnValue"]);
    }
  }
}
