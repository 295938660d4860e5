/*
 * A module name paired with an integer version, as listed in IInitStruct.Modules.
 */
using System;

namespace valvivex.lib.cgmserver
{
    public interface IInitModule
    {
        string Module { get; set; }
        int Version { get; set; }
    }
}
