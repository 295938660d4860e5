using System;
using System.Diagnostics;
using System.Xml.Linq;
using valvivex.Tools.Xml;

namespace valvivex.clickbox
{
   internal class ExceptionMessage
   {
      /// <summary>
      /// The exception's own message goes into the XML.
      /// </summary>
      static XDocument ToXDocument(Exception exc, string exceptionElement, StackTrace stack = null)
      {
          XDocument x_doc = null;
          if (stack != null)
          {
              // With a stack, the exception message sits in a message element and the stack text in
              // a sibling stack element.
              x_doc =
                new XDocument(
                 new XElement("result",
                  new XElement(exceptionElement, new XElement("message", exc.Message)),
                  new XElement("stack", stack.ToString())));
          }
          else 
          { 
              // Without a stack, the exception message is the element's direct content.
              x_doc =
                new XDocument(
                 new XElement("result",
                  new XElement(exceptionElement, exc.Message)));
          }
          return x_doc;
      }
      //---------------------------------------------------------------------------------------------------
      public static System.Xml.XmlDocument ToXmlDocument(Exception exc, StackTrace stack)
      {
         return XmlTool.ToXmlDocument(ToXDocument(exc, "exception", stack));
      }
      //---------------------------------------------------------------------------------------------------
      public static string ExceptionToString(Exception exc, StackTrace stack)
      {
         return XmlTool.ToXmlDocument(ToXDocument(exc, "exception", stack)).OuterXml;
      }
      //---------------------------------------------------------------------------------------------------
      public static string ErrorMessageToString(Exception exc)
      {
         // Uses the errormessage element name and never includes a stack.
         return XmlTool.ToXmlDocument(ToXDocument(exc, "errormessage")).OuterXml;
      }
      //---------------------------------------------------------------------------------------------------
   }
}
