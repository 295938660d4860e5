/*
 * Declares two checks, each taking a path and returning bool.
 */
using System.Collections.Concurrent;

namespace valvivex.lib
{
    public interface IMedicalNetConfiguration
    {
        bool IsConfiguredMedicalNet(string cgmserverpath);
        bool IsDemoLicence(string licensePath);
    }
}
