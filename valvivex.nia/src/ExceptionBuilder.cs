/*
 * Turns an exception into a result payload: an XML document, the same XML written to a COM
 * IStream, or a JSON object. Each static helper wraps one ExceptionBuilder in using. If building
 * the payload throws, the helper logs that error and builds the payload from the new exception
 * instead. A building failure is therefore reported in the payload rather than thrown, unless the
 * second attempt also fails.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Newtonsoft.Json.Linq;

namespace valvivex.nia
{
    [Guid("A551FB68-4E1F-422b-9565-12F44CB92D89"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(false)]
    public interface IExceptionBuilder
    {

        void ToIStream(IStream stream);

        JObject ToJson();

        extended.Xml ToXml();

        int ErrorCode { get; }
    }

    internal class ExceptionBuilder : IExceptionBuilder, IDisposable
    {
        private Exception exception;

        private int errorCode { get; set; }

        public ExceptionBuilder(Exception e)
        {
            exception = e;
        }

        public void Dispose()
        {
            exception = null;
        }

        public int ErrorCode
        {
            get
            {
                return errorCode;
            }
        }

        /// <summary>
        /// Serializes the ToXml result into the caller's stream through extended.Xml.ToIStream.
        /// </summary>
        public void ToIStream(IStream stream)
        {
            this.ToXml().ToIStream(stream);
        }

        public JObject ToJson()
        {
            // Ignores the wrapped exception; the result is always {"result": []}.
            return new JObject(new JProperty("result", Array.Empty<object>()));
        }

        public extended.Xml ToXml()
        {
            extended.Xml xml = new extended.Xml("<result />");
            // Children are added in order: the exception message first, then the error code as
            // text.
            xml.InsertChild("exception", exception.Message);
            xml.InsertChild("errorCode", errorCode.ToString());
            return xml;
        }

        public static extended.Xml ToXml(Exception e)
        {
            try
            {
                // Dispose only clears the exception reference, and ToXml has already used it by
                // then.
                using (ExceptionBuilder builder = new ExceptionBuilder(e))
                {
                    return builder.ToXml();
                }
            }
            catch (Exception ex)
            {
                logger.Logger.Exception(ex, true);
                using (ExceptionBuilder builder = new ExceptionBuilder(ex))
                {
                    return builder.ToXml();
                }
            }
        }

        public static void ToIstream(Exception e, IStream output)
        {
            try
            {
                using (ExceptionBuilder builder = new ExceptionBuilder(e))
                {
                    builder.ToIStream(output);
                }
            }
            catch (Exception ex)
            {
                logger.Logger.Exception(ex, true);
                using (ExceptionBuilder builder = new ExceptionBuilder(ex))
                {
                    builder.ToIStream(output);
                }
            }
        }

        public static JObject ToJson(Exception e)
        {
            try
            {
                using (ExceptionBuilder builder = new ExceptionBuilder(e))
                {
                    return builder.ToJson();
                }
            }
            catch (Exception ex)
            {
                logger.Logger.Exception(ex, true);
                using (ExceptionBuilder builder = new ExceptionBuilder(ex))
                {
                    return builder.ToJson();
                }
            }
        }
    }

}
