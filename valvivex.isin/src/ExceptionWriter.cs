/*
 * Wraps one exception, classifies it once through ExceptionTypeConvert at construction, and
 * renders its name, code, message, inner message, stack trace and a nested errors object as JSON.
 * The XML document, XML string, XML adaptor and IStream forms are all converted from toJson(null).
 */
using System;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using valvivex.isin.Properties;
using valvivex.Tools;
using valvivex.isin.Tools;
using System.Runtime.InteropServices.ComTypes;
using System.Xml;

namespace valvivex.isin
{
    [ComVisible(false), Guid("46C966B5-BC7B-4F71-86BD-EF9986BAA875"), ClassInterface(ClassInterfaceType.None)]
    public class ExceptionWriter : IExceptionWriter, IDisposable
    {
        // Disposing flag.
        /// <summary>
        /// get value true, if class is on Dispose()
        /// </summary>
        public bool Disposing { get; private set; }


        public Exception Exception { get; private set; }
        public string ExceptionType { get; private set; }
        public int ErrorCode { get; private set; } = -1;

        public ExceptionWriter(Exception e)
        {
            Exception = e;
            ExceptionTypeConvert exceptionConvert;
            // The converter is disposed right after both values are read, so ExceptionType and
            // ErrorCode are snapshots taken at construction.
            using (exceptionConvert = new ExceptionTypeConvert(Exception))
            {
                ExceptionType = exceptionConvert.ExceptionType();
                ErrorCode = exceptionConvert.ErrorCode;
            }
        }

        //nepocitam ze budu v .net pouzivat konstruktor kde Finalni se zavola kdyz je null
        // Implement IDisposable.
        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;

            Exception = null;
        }
        /// <summary>
        /// Needs Exception to be non-null, since its Message and StackTrace are read without a null
        /// check, so call it before Dispose. errorCode is written as a string, and originalErrors
        /// comes from InnerExceptionBuilder fed with the exception's own message and code.
        /// </summary>
        public JObject toJson(string originalContent)
        {
            JObject jsonA = null;
            using (var exceptionBuilder = new InnerExceptionBuilder(Exception, ErrorCode, Exception.Message))
            {
                var original = Helper.ToJson(originalContent);

                jsonA = new JObject(
                        new JProperty("exception", ExceptionType))
                    {
                        {"errorCode", ErrorCode.ToString() },
                        {"errorMessage", Exception.Message},
                        {"errorInnerException", Exception?.InnerException?.Message ?? "" },
                        {"trace", Exception.StackTrace},
                        {"originalErrors", exceptionBuilder.ToJson()}
                    };

                // originalContent is added only when the parsed form has entries or the raw text
                // is non-empty; the parsed form is stored when it has entries, otherwise the raw
                // text.
                if ((original.Count > 0 || Helper.IsNotNullOrEmpty(originalContent)))
                    jsonA.Add(new JProperty("originalContent", original.Count > 0 ? (object)original : (object)originalContent));
            }
            return jsonA;
        }


        public void ToIStream(IStream stream)
        {
            ToXml().ToIStream(stream);
        }
       
        public XmlDocument ToXmlDoc()
        {
            return JsonTool.JsonToXmlDoc(toJson(null), "result");
        }
        public Tools.XmlAdaptor.Xml ToXml()
        {
           return JsonTool.JsonToXml(toJson(null).ToString(), "result");
        }
        public string ToXmlAsString()
        {
            return ToXmlDoc().OuterXml;
        }

        /// <summary>
        /// A null exception gives null rather than -1, so callers can tell no exception apart from
        /// an unclassified one.
        /// </summary>
        public static int? ToErrorCode(Exception exception)
        {
            if (exception == null) return null;

            using (ExceptionWriter ew = new ExceptionWriter(exception))
            {
                return ew.ErrorCode;
            }
        }
    }
}
