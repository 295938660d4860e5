/*
 * Asynchronous node holding only an AbdominalniAortyUsg object. Dispose marks itself done, then
 * disposes that one child, and any later call returns early.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Modules;

namespace valvivex.bradelix.SZZ
{
    [ComVisible(true)]
    [Guid("9FD96D2B-C68F-415F-838B-2B230E5D63D3")]
    public class SZZ_Screening_AneurysmaAsync:IDisposable
    {
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        public new void Dispose()
        {
            if (Disposing)
                return;

            Disposing = true;

            AbdominalniAortyUsg.Dispose();
        }
        [ComVisible(true)]
        public SZZ_Screening_Aneurysma_AbdominaliAorty_UsgAsync AbdominalniAortyUsg { get; set; } = new SZZ_Screening_Aneurysma_AbdominaliAorty_UsgAsync();


    }
}
