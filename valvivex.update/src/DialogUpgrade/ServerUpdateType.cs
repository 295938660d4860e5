/*
 * Defines three named enum values for the kind of server update.
 */
namespace DialogUpgrade
{
    public enum ServerUpdateType
    {
        Local,
        CacheServer,
        DcomServer
    }
}
