using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using valvivex.isin.logger;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace valvivex.Tools
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Json : JObject, IDisposable
    {
        /// <summary>
        /// Metoda pro načtení ze souboru
        /// </summary>
        /// <param name="fileName">Jméno souboru</param>
        /// <returns>Vrací true, pokud se načtení podaří, jinak false</returns>
        public bool Load(string fileName)
        {
            // A missing file returns false and leaves current content unchanged.
            bool result = true;
            if (!File.Exists(fileName))
            {
                result = false;
                return result;
            }
            try
            {
                // Properties are merged into the existing content and do not replace it. A key
                // that already exists makes Add throw, which returns false, and keys added before
                // that point stay.
                foreach (KeyValuePair<string, JToken> token in JObject.Parse(File.ReadAllText(fileName)))
                {
                    base.Add(token.Key, token.Value);
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Metoda pro zápis do souboru
        /// </summary>
        /// <param name="fileName">Jméno souboru</param>
        /// <param name="silent">Parametr pro tichý režim (bez dialogů)</param>
        /// <returns>Vrací true, pokud se zápis podaří, jinak false</returns>
        public bool Save(string fileName, bool silent = false)
        {
            bool result = true;
            // A file name with no directory part skips the check and is written relative to the
            // current directory.
            string dir = System.IO.Path.GetDirectoryName(fileName);
            if (!string.IsNullOrWhiteSpace(dir) && !Directory.Exists(dir))
            {
                DialogResult dialogResult = DialogResult.None;
                if (!silent)
                {
                    string message = string.Format("Adresář '{0}' pro uložení souboru neexistuje.\nChcete ji vytvořit?", dir);
                    dialogResult = MessageBox.Show(null, message, "Dotaz", MessageBoxButtons.YesNo);
                }
                // In silent mode the directory is created without asking. Declining the prompt
                // returns false without writing.
                if (dialogResult == DialogResult.Yes || silent)
                {
                    try
                    {
                        Directory.CreateDirectory(dir);
                    }
                    catch
                    {
                        MessageBox.Show(null, string.Format("Adresář '{0}' se nepodařilo vytvořit.", dir), "Chyba");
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
                // JToken.ToString writes indented JSON.
                File.WriteAllText(fileName, this.ToString());
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Metoda pro zjištění, zda je Json prázdný
        /// </summary>
        /// <returns>Vrací true, pokud je Json prázdný, jinak false</returns>
        public bool IsEmpty()
        {
            if (this.Count == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Metoda pro uvolnění paměti
        /// </summary>        
        public void Dispose()
        {
            // There are no unmanaged resources. Dispose only suppresses finalization and leaves
            // the content intact.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Metoda pro získání hodnoty
        /// </summary>
        /// <param name="key">Klíč</param>
        /// <returns>Vrací hodnotu</returns>
        public string SelectValue(string key)
        {
            // Returns "" when the path is not found, and null for a JSON null. A path that hits an
            // object or array makes the string cast throw.
            string result = "";
            var token = this.SelectToken(key);
            if (token != null)
            {
                result = (string)token;
            }
            return result;
        }
        /// <summary>
        /// Metoda pro získání hodnoty
        /// </summary>
        /// <param name="source">Zdrojový objekt</param>
        /// <param name="key">Klíč</param>
        /// <returns>Vrací hodnotu</returns>
        public static string SelectValue(JObject source, string key)
        {
            string result = "";
            JToken value = source?.SelectToken(key);
            if (value != null)
            {
                result = (string)value;
            }
            return result;
        }
        /// <summary>
        /// Metoda pro získání hodnoty
        /// </summary>
        /// <param name="source">Zdrojový objekt</param>
        /// <param name="key">Klíč</param>
        /// <returns>Vrací hodnotu</returns>
        public static string SelectValue(JToken source, string key)
        {
            string result = "";
            JToken value = source?.SelectToken(key);
            if (value != null)
            {
                result = (string)value;
            }
            return result;
        }
        /// <summary>
        /// Metoda pro přidání objektu do pole
        /// </summary>
        /// <param name="path">Cesta</param>
        /// <param name="item">Objekt</param>
        public void AddObjectToArray(string path, JToken item)
        {
            // This is a direct property lookup, not a JSONPath. The property must already hold an
            // array, for example one created by SelectOrCreateArray, or the cast or Add fails.
            JArray arr = (JArray)this[path];
            arr.Add(item);
        }
        /// <summary>
        /// Metoda pro výběr nebo vytvoření pole
        /// </summary>
        /// <param name="path">Cesta</param>
        /// <returns>Získaný nebo vytvořený token</returns>
        public JToken SelectOrCreateArray(string path)
        {
            JToken result = null;
            result = this.SelectToken(path);
            if (result == null)
            {
                // The path text becomes the property name as given and is added at the top level.
                this.Add(new JProperty(path, JsonConvert.DeserializeObject<JArray>("[]")));
                result = this.SelectToken(path);
            }
            return result;
        }
    }
}
