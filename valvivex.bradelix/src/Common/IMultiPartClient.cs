/*
 * Declares the contracts for multipart sending: a client says whether a ServiceData item belongs
 * to it and supplies a writer that returns extra text fields and files as string dictionaries.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Common
{

    [ComVisible(false)]
    interface IMultiPartClient<T>
    {
        IMultiPartWriter<T> GetMultiPartWriter();
        bool IsMine(ServiceData<T> source);
    }

    [ComVisible(false)]
    interface IMultiPartWriter<T>
    {
        Dictionary<string, string> GetAdditionalContent(ServiceData<T> source);
        Dictionary<string, string> GetAdditionalFiles(ServiceData<T> source);
    }

}
