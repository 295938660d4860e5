/*
 * Chooses a content transformer: IsMine tests a response's content type and content, and
 * GetDataReader supplies the transformer.
 */
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    [ComVisible(false)]
    interface IContentTransformerProvider
    {
        IContentTransformer GetDataReader();
        bool IsMine(string responseContentType, string content);
    }
}
