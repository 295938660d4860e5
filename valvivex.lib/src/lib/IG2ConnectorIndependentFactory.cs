/*
 * The factory makes an IG2InterfaceIndependent for each IDatabaseAisInfo. Its Invoke takes a
 * g2Func name and JSON input and returns a string.
 */
using System;
using System.Collections.Concurrent;

namespace valvivex.lib
{
    public interface IG2ConnectorIndependentFactory : IDisposable
    {
        IG2InterfaceIndependent Create(IDatabaseAisInfo db);
    }
    public interface IG2InterfaceIndependent : IDisposable
    {
        string Invoke(string g2Func, string inputJson);
    }
}
