using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Common
{
  /// <summary>
  /// Tells how a data contract member is processed (Mode) and in which direction (Scope).
  /// </summary>
  [ComVisible(false)]
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
  public class PropertyConditionAttribute : Attribute
  {
    public string Name { get; }
    public DataContractProcessMode Mode { get; }
    public DataContractProcessModeScope Scope { get; }

    public PropertyConditionAttribute(string name, DataContractProcessMode mode, DataContractProcessModeScope scope)
    {
      Name = name;
      Mode = mode;
      Scope = scope;
    }
  }
}

namespace valvivex.bradelix
{
  /// <summary>How a data contract member is processed.</summary>
  public enum DataContractProcessMode
  {
    Process,
    Ignore
  }

  /// <summary>Direction in which a processing mode applies.</summary>
  public enum DataContractProcessModeScope
  {
    ReadWrite,
    Read,
    Write
  }
}
