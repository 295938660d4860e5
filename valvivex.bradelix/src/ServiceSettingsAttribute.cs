/*
 * Declares two internal attributes: a marker with no members for properties, and
 * ServiceSettingsAttribute, which carries the Method, Path, Ucel and Modul strings and may be
 * applied once to any target.
 */
namespace valvivex.bradelix
{
    [System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
    internal sealed class __DynamicallyInvokableAttribute : System.Attribute
    {
        public __DynamicallyInvokableAttribute()
        {
        }
    }

    [System.AttributeUsage(System.AttributeTargets.All, Inherited = false, AllowMultiple = false)]
    internal sealed class ServiceSettingsAttribute : System.Attribute
    {
        public string Method { get; set; }

        public string Path { get; set; }

        public string Ucel { get; set; }

        public string Modul { get; set; }
    }
}
