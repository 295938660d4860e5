/*
 * Serializable enum of supported SQL engines, with one member, SqlLite3.
 */
using System;

namespace MSQL
{
    [Serializable]
    public enum SqlEngine
    {
        SqlLite3
    }
}
