/*
 * Returns a decomposer for a composition type. Only KeyNameFormat is handled here, so JsonFormat,
 * which CompositorProvider accepts, is not accepted by this provider.
 */
using System;
using System.Diagnostics;
using VALVIVEX.Tools.Log.EventReporting.Compositioning;
using VALVIVEX.Tools.Providers.Abstracts;


namespace VALVIVEX.Tools.Providers
{
    public class DecomposerProvider : IDecomposerProvider
    {
        #region Fields

        private KeyNameFormatDecomposer decomposer;

        #endregion

        #region Implementation

        /// <summary>
        /// Gets a decomposer according to the composition type
        /// </summary>
        /// <typeparam name="TDecomposer"></typeparam>
        /// <param name="compositionType">The composition type</param>
        /// <returns>The decomposer instance</returns>
        public TDecomposer GetDecomposer<TDecomposer>(CompositionType compositionType) where TDecomposer : Log.EventReporting.Abstracts.IDecomposer
        {
            try
            {
                switch (compositionType)
                {
                    case CompositionType.KeyNameFormat:
                        // One KeyNameFormatDecomposer, created on first request, is cast through
                        // IDecomposer to the requested type. A type it does not implement throws
                        // InvalidCastException.
                        return (TDecomposer)(Log.EventReporting.Abstracts.IDecomposer)Decomposer;
                    default:
                        throw new NotImplementedException(compositionType.ToString());
                }
            }
            catch (Exception e)
            {
                // Any failure, including an unsupported composition type, is traced and turned
                // into default, which is null for reference types, so callers must check the
                // result.
                Trace.WriteLine(e.Message);
                return default(TDecomposer);
            }
        }

        #endregion

        #region Properties

        protected KeyNameFormatDecomposer Decomposer=> decomposer ?? (decomposer = new KeyNameFormatDecomposer());

        #endregion

    }
}
