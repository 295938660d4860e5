/*
 * Resolves a stream converter and a zip utility, each from its own ValvivexContainer, and disposes
 * both together.
 */
using System;
using valvivex.lib;
using valvivex.lib.Converters;

namespace VALVIVEX.Tools.Helpers
{
    internal class ConverterContainer : IDisposable
    {
        public bool Disposing { get; private set; }

        public IConverter_v1 StreamConvert { get; private set; }

        public IZipUtility_v1 ZipUtility { get; private set; }

        public ConverterContainer()
        {
            // The as casts yield null when the resolved object lacks the _v1 interface; Dispose
            // tolerates that through null-conditional calls.
            this.StreamConvert = new ValvivexContainer().Resolve<IConverter>() as IConverter_v1;
            this.ZipUtility = new ValvivexContainer().Resolve<IZipUtility>() as IZipUtility_v1;
        }

        public void Dispose()
        {
            // A second Dispose call returns here without touching the members again.
            if (this.Disposing)
                return;
            this.Disposing = true;
            this.StreamConvert?.Dispose();
            this.ZipUtility?.Dispose();
        }
    }
}
