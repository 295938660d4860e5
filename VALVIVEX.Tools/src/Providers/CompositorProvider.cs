/*
 * Returns a compositor for a composition type. One KeyNameFormatCompositor is created on first
 * use, and that same instance is handed out for both KeyNameFormat and JsonFormat.
 */
using System;
using System.Diagnostics;
using VALVIVEX.Tools.Log.EventReporting.Compositioning;
using VALVIVEX.Tools.Providers.Abstracts;


namespace VALVIVEX.Tools.Providers
{
    public class CompositorProvider : ICompositorProvider
    {
        #region Fields

        private KeyNameFormatCompositor compositor;

        #endregion

        #region Implementation

        /// <summary>
        /// Gets a compositor according to the compositio type
        /// </summary>
        /// <typeparam name="TCompositor"></typeparam>
        /// <param name="compositionType">The compositio type</param>
        /// <returns>The compositor instance</returns>
        public TCompositor GetCompositor<TCompositor>(CompositionType compositionType) where TCompositor : Log.EventReporting.Abstracts.ICompositor
        {
            try
            {
                switch (compositionType)
                {
                    case CompositionType.KeyNameFormat:
                    case CompositionType.JsonFormat:
                        // The cast goes through ICompositor because C# has no direct conversion
                        // from a class to a type parameter. If the instance does not implement
                        // TCompositor, an InvalidCastException is thrown and handled below.
                        return (TCompositor)(Log.EventReporting.Abstracts.ICompositor)Compositor;
                    default:
                        throw new NotImplementedException(compositionType.ToString());
                }
            }
            catch (Exception e)
            {
                // Unsupported types and bad casts are only traced; the caller gets default, which
                // is null for reference types.
                Trace.WriteLine(e.Message);
                return default(TCompositor);
            }
        }

        #endregion

        #region Properties

        protected KeyNameFormatCompositor Compositor => compositor ?? (compositor = new KeyNameFormatCompositor());

        #endregion

    }
}
