namespace valvivex.lib.Converters
{
    /// <summary>
    /// The name the container maps; callers cast to the versioned interface they need.
    /// </summary>
    public interface IZipUtility
    {
    }
}
