/*
 * Pairs a client that decides whether it handles a given ServiceData with the writer it returns.
 * The writer supplies additional content entries and additional file entries for that source as
 * string dictionaries.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.CommonData
{
    [ComVisible(false)]
    interface IMultiPartClient<T>
    {
        bool IsMine(ServiceData<T> source);
        IMultiPartWriter<T> GetMultiPartWriter();
    }

    [ComVisible(false)]
    interface IMultiPartWriter<T>
    {
        Dictionary<string, string> GetAdditionalContent(ServiceData<T> source);
        Dictionary<string, string> GetAdditionalFiles(ServiceData<T> source);
    }
}
