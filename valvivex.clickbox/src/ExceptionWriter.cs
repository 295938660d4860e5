/*
 * Turns an exception into a structured error report. The report is first a JSON object holding the
 * type name, code, message, inner exception, stack trace and originalErrors, and is then offered
 * as XML with a result root, as a string, or written to a COM IStream. The constructor classifies
 * the exception through ExceptionTypeConvert, and every output path goes through ToJson. Each
 * conversion catches its own failure and reports the exception that broke the conversion instead,
 * using the static helpers.
 */
using valvivex.clickbox.logger;
using valvivex.clickbox.Tools;
using valvivex.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Xml;
using Xml = valvivex.clickbox.Tools.Xml;

namespace valvivex.clickbox
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ExceptionWriter : IExceptionWriter, IDisposable
    {
        public Exception inner { get; private set; }
        public string ExceptionType { get; }
        public int ErrorCode { get; } = -1;

        #region contructors
        /// <summary>
        /// A null argument is logged as an ArgumentException but not stored. inner then stays null,
        /// ExceptionType null and ErrorCode -1, and ToJson returns an empty object.
        /// </summary>
        public ExceptionWriter(Exception e)
        {
            if (e == null)
            {
                e = new ArgumentException(Localization.GetResource("Exception.NullArgumeent", "Exception"));
                Logger.Exception(e, true);
            }
            else
            {
                inner = e;
                using (var convert = new ExceptionTypeConvert(inner))
                {
                    ExceptionType = convert.ExceptionType();
                    ErrorCode = convert.ErrorCode;
                }
            }
        }
        /// <summary>
        /// Builds a nested exception so that the report carries both texts, the second one as
        /// errorInnerException.
        /// </summary>
        public ExceptionWriter(string exception, string innerException) : this(new Exception(exception, new Exception(innerException)))
        { }

        public ExceptionWriter(string exception) : this(new Exception(exception)) { }
        #endregion

        public void Dispose()
        {
            inner = null;
        }

        /// <summary>
        /// No fields are added when inner is null, and errorCode is written as a string. An
        /// exception while building is logged, and whatever was added before it is returned.
        /// </summary>
        public JObject ToJson()
        {
            JObject result = new JObject();
            try
            {
                if (inner != null)
                {
                    result = new JObject(new JProperty("exception", ExceptionType));
                    result.Add(new JProperty("errorCode", ErrorCode.ToString()));
                    result.Add(new JProperty("errorMessage", inner?.Message));
                    if (inner?.InnerException != null)
                        result.Add(new JProperty("errorInnerException", inner.InnerException.ToString()));
                    result.Add(new JProperty("trace", inner?.StackTrace));
                    // InnerExceptionBuilder receives the outer message as its default. As a
                    // result, originalErrors describes the inner exception's message, or is null
                    // when there is no inner exception.
                    using (var innerException = new InnerExceptionBuilder(inner, ErrorCode, inner?.Message))
                    {
                        result.Add(new JProperty("originalErrors", innerException.ToJson()));
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
            }
            return result;
        }

        public XmlDocument ToXmlDoc()
        {
            try
            {
                return JsonTool.JsonToXml(ToJson(), "result");
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                var result = new XmlDocument();
                // When conversion fails, the report describes the conversion error instead of the
                // original exception.
                result.LoadXml(ToString(e));
                return result;
            }
        }

        public Xml ToXml()
        {
            try
            {
                return new Xml(JsonTool.JsonToXml(ToJson(), "result"));
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                return ToXml(e);
            }
        }

        public void ToIStream(System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            try
            {
                StreamConventor.ToIStream(ToXmlDoc(), xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                var fallback = new XmlDocument();
                fallback.LoadXml(ToString(e));
                StreamConventor.ToIStream(fallback, xmlOutput);
            }
        }

        public string ToXmlAsString()
        {
            // ToString goes through here, so printing a writer gives the XML report.
            return ToXmlDoc().OuterXml;
        }

        public override string ToString() => ToXmlAsString();


        public static string ToString(Exception e)
        {
            return ToXml(e).ToString();
        }

        /// <summary>
        /// If constructing or converting fails, a second writer reports that failure; an exception
        /// inside that second attempt propagates to the caller.
        /// </summary>
        public static Xml ToXml(Exception e)
        {
            try
            {
                using (ExceptionWriter converter = new ExceptionWriter(e))
                {
                    return converter.ToXml();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
                using (ExceptionWriter converter = new ExceptionWriter(ex))
                {
                    return converter.ToXml();
                }
            }
        }

        public static void ToIstream(Exception e, System.Runtime.InteropServices.ComTypes.IStream output)
        {
            try
            {
                using (ExceptionWriter converter = new ExceptionWriter(e))
                {
                    converter.ToIStream(output);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, true);
                using (ExceptionWriter converter = new ExceptionWriter(ex))
                {
                    converter.ToIStream(output);
                }
            }

        }
    }
}
