using System;
using System.Management;

namespace conftool.ROOT.CIMV2.Win32
{
  /// <summary>
  /// WMI class Win32_LogicalShareSecuritySetting: the security descriptor of a share.
  /// </summary>
  public class LogicalShareSecuritySetting
  {
    private readonly ManagementObject setting;

    public LogicalShareSecuritySetting(ManagementPath path)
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
