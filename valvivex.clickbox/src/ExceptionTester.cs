/*
 * Declares a disposable type with constructors taking an exception or message texts, and
 * conversions to JSON, to XML and to a COM stream, plus a class that creates one in a using block
 * and writes its JSON form to the console.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices.ComTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using valvivex.lib;

namespace valvivex.clickbox {
    public class ExceptionTester : IDisposable {
        public bool Disposing { get; private set; }

        public ExceptionTester(Exception ex) {
        }

        public ExceptionTester(string message) {
        }

        public ExceptionTester(string message, string innerMessage) {
        }

        /// <summary>
        /// The Disposing flag makes every Dispose call after the first return at once.
        /// </summary>
        public void Dispose() {
            if (Disposing) {
                return;
            }

            Disposing = true;
        }

        public JObject ToJson() {
            return null;
        }

        public XmlDocument ToXml() {
            return null;
        }

        public void ToIStream(IStream toStream) {
        }
    }
       
    public class TTT {
        public void TTTest() {
            using (var w = new ExceptionTester(new Exception("TTTest"))) {
                Console.WriteLine(w.ToJson());
            }
        }

        /// <summary>
        /// Replaces the Message of the incoming event with a fixed text.
        /// </summary>
        private void Ew_OnUserMessageModify(object sender, ExceptionMessageEvent e) {
            e.Message = "Neni zadny problem.";
        }
    }
}
