/*
 * Turns a file name back into its parts by format, but only Unformated is handled and is returned
 * as is. Any other format throws NotImplementedException, which is caught, traced and answered
 * with the same unchanged fileName.
 */
using System;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;
using VALVIVEX.Tools.Log.EventReporting.Model;

namespace VALVIVEX.Tools.Log.EventReporting.Compositioning
{
    public class KeyNameFormatDecomposer: IDecomposer
    {
        public FileName Decompose(FileName fileName)
        {
            try
            {
                switch (fileName.KeyNameFormat)
                {
                    case KeyNameFormatType.Unformated:
                        return fileName;
                    default:
                        throw new NotImplementedException(fileName.KeyNameFormat.ToString());
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                return fileName;
            }

        }
    }
}
