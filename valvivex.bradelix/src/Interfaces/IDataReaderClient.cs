/*
 * Lets a class claim a response by its content type and body, and return the IDataReader that will
 * convert it.
 */
using System.Runtime.InteropServices;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    interface IDataReaderClient
    {
        IDataReader GetDataReader();
        bool IsMine(string responseContentType, string content);
    }
}
