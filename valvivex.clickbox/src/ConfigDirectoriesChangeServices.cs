/*
 * Forwards a directories configuration change to the config-directories-change service, using the
 * user XML given at construction and the data XML given to Save.
 */
using valvivex.logger;
using valvivex.clickbox.Services;
using valvivex.clickbox.Tools;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.clickbox
{
    [ComVisible(false)]
    public class ConfigDirectoriesChangeServices : IDisposable
    {
        private Xml xmlUser { get; set; }
        public Xml xmlOutput { get; private set; }

        #region ctros
        public ConfigDirectoriesChangeServices(Xml xmlUser)
        {
            this.xmlUser = xmlUser;
        }
        #endregion

        public void Dispose()
        {
            xmlUser = null;
            xmlOutput = null;
        }

        /// <summary>
        /// Returns the service code unchanged and replaces xmlOutput with the reply on every call
        /// that returns, so a failed call also overwrites earlier output.
        /// </summary>
        public int Save(Xml xmlData)
        {
            var result = SendToService.Json("config-directories-change", xmlUser, xmlData, out Tools.Xml serviceXml);
            xmlOutput = serviceXml;
            return result;
        }
    }
}
