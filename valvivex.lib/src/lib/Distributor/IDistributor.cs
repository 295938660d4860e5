namespace valvivex.lib.Distributor
{
    /// <summary>
    /// The name the container maps; callers cast to the versioned client interface they need.
    /// </summary>
    public interface IDistributor
    {
    }
}
