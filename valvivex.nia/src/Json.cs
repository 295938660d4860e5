/*
 * A JObject subclass that adds loading from and saving to files, an emptiness check, and lookups
 * that return an empty string when a path finds nothing. Load merges the top-level properties of a
 * file into this object instead of replacing it. Save writes the object's ToString text and can
 * create a missing target directory, asking first unless silent. The static SelectValue overloads
 * apply the same empty-string lookup to any JObject or JToken.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace valvivex.nia
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public class Json : JObject, IDisposable
    {
        public bool Load(string fileName)
        {
            bool result = true;

            // A missing file gives false without throwing.
            if (!File.Exists(fileName))
            {
                result = false;
                return result;
            }

            try
            {
                JObject json = JObject.Parse(File.ReadAllText(fileName));
                foreach (KeyValuePair<string, JToken> item in json)
                {
                    // JObject.Add throws on a name this object already holds. That exception is
                    // caught below and Load returns false, but properties added before the
                    // duplicate stay in the object.
                    this.Add(item.Key, item.Value);
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public bool Save(string fileName, bool silent = false)
        {
            bool result = true;

            var root = System.IO.Path.GetDirectoryName(fileName);
            // A file name without a directory part skips this block and is written to the current
            // directory.
            if (!string.IsNullOrWhiteSpace(root) && !Directory.Exists(root))
            {
                DialogResult subResult = DialogResult.None;
                if (!silent)
                {
                    var message = string.Format("Adresář '{0}' pro uložení souboru neexistuje.\nChcete ji vytvořit?", root);
                    subResult = MessageBox.Show(null, message, "Dotaz", MessageBoxButtons.YesNo);
                }

                // In silent mode the directory is created without asking. A failed creation still
                // shows an error box, even when silent. Answering No returns false and nothing is
                // written.
                if (subResult == DialogResult.Yes || silent)
                {
                    try
                    {
                        Directory.CreateDirectory(root);
                    }
                    catch
                    {
                        MessageBox.Show(null, string.Format("Adresář '{0}' se nepodařilo vytvořit.", root), "Chyba");
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            try
            {
                // JObject.ToString produces indented JSON. Any write error is swallowed and
                // returns false.
                File.WriteAllText(fileName, this.ToString());
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public bool IsEmpty()
        {
            return (this.Count == 0);
        }

        public void Dispose()
        {
            // Only suppresses finalization; no resources are released.
            GC.SuppressFinalize(this);
        }

        public string SelectValue(string key)
        {
            string returnValue = "";
            // The key is a JSONPath expression. No match gives "", a JSON null gives null, and an
            // object or array value makes the string cast throw.
            JToken node = this.SelectToken(key);
            if (node != null)
            {
                returnValue = (string)node;
            }

            return returnValue;
        }

        public static string SelectValue(JObject source, string key)
        {
            string returnValue = "";

            JToken node = source?.SelectToken(key);
            if (node != null)
            {
                returnValue = (string)node;
            }

            return returnValue;
        }

        public static string SelectValue(JToken source, string key)
        {
            string returnValue = "";

            JToken node = source?.SelectToken(key);
            if (node != null)
            {
                returnValue = (string)node;
            }

            return returnValue;
        }

        public void AddObjectToArray(string path, JToken item)
        {
            ((JArray)this[path]).Add(item);
        }

        public JToken SelectOrCreateArray(string path)
        {
            JToken node = null;

            node = this.SelectToken(path);
            if (node == null)
            {
                // The new top-level property takes the whole path string as its name and starts as
                // an empty array. The token is then selected again, so the caller gets the array
                // that now lives inside this object.
                this.Add(new JProperty(path, Newtonsoft.Json.JsonConvert.DeserializeObject<JArray>("[]")));
                node = this.SelectToken(path);
            }

            return node;
        }
    }
}
