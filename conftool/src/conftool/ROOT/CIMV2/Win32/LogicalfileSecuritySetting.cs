using System;
using System.Management;

namespace conftool.ROOT.CIMV2.Win32
{
  /// <summary>
  /// WMI class Win32_LogicalFileSecuritySetting: the security descriptor of a file or folder.
  /// </summary>
  public class LogicalfileSecuritySetting
  {
    private readonly ManagementObject setting;

    public LogicalfileSecuritySetting(ManagementPath path)
    {
      setting = new ManagementObject(path);
    }

    public uint GetSecurityDescriptor(out ManagementBaseObject descriptor)
    {
      ManagementBaseObject outParams = setting.InvokeMethod("GetSecurityDescriptor", null, null);
      descriptor = (ManagementBaseObject)outParams["Descriptor"];
      return Convert.ToUInt32(outParams["ReturnValue"]);
    }

    public uint SetSecurityDescriptor(ManagementBaseObject descriptor)
    {
      ManagementBaseObject inParams = setting.GetMethodParameters("SetSecurityDescriptor");
      inParams["Descriptor"] = descriptor;
      ManagementBaseObject outParams = setting.InvokeMethod("SetSecurityDescriptor", inParams, null);
      return Convert.ToUInt32(outParams["ReturnValue"]);
    }
  }
}
