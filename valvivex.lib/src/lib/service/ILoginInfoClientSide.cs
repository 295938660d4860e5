/*
 * Adds observable login and logout user ids and a write-only server version and instance id.
 */
using System;

namespace valvivex.lib.service
{
    public interface ILoginInfoClientSide : ILoginInfo
    {
        IObservable<int> LoginAisUserId { get; }
        IObservable<int> LogoutAisUserId { get; }
        string ServerVersion { set; }
        string ServiceInstanceID { set; }
    }
}
