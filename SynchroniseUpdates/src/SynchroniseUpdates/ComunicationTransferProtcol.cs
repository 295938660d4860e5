/*
 * Lists two transfer protocol choices: http as 0 and https as 1.
 */
#region Using Directives


using SharpBits.Base;

#endregion

namespace SynchroniseUpdates
{
   public enum ComunicationTransferProtcol
    {
        http = 0,
        https = 1
    }
}
