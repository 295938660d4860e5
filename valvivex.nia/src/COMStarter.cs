using valvivex.nia.logger;
using System;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Security.Authentication;
using System.Xml;

namespace valvivex.nia
{
    /// <summary>
    /// COM entry point. AutoDual exposes a class interface whose layout follows this class's public
    /// members, so changing them changes what early-bound clients see.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("80846FA4-4A87-49DF-AC04-0A0D11FB92A4")]
    public class ComStarter : IDisposable
    {
        /// <summary>
        /// Chcete zobrazovat informace o provedení operace?
        /// </summary>
        [ComVisible(true)]
        public static bool ShowErrorRequested { get; set; } = true;

        /// <summary>
        /// Pro zachování kompatibility s kmensem, kdy byl k dispozici obsah initializeDoc xml
        /// </summary>
        [ComVisible(false)]
        public static XmlElement InitializeDoc { get; set; } = null;
        /// <summary>
        /// Core, InitializeDoc and Starter are static, so one initialization is shared by every
        /// ComStarter in the process.
        /// </summary>
        [ComVisible(false)]
        public static ModulCore Core { get; set; } = null;
        [ComVisible(true)]
        public ComSuklNia Sukl;


        public ComStarter()
        {
            logger.Logger.MethodAndTrace();
            Sukl = new ComSuklNia();
        }

        [ComVisible(false)]
        public static ComStarter Starter { get; set; } = null;

        #region Implementation of IDisposable
        /// <summary>
        /// Clears the shared Starter and empties the shared InitializeDoc, even when another
        /// instance set them.
        /// </summary>
        public void Dispose()
        {
            logger.Logger.MethodAndTrace();
            Starter = null;
            Sukl.Dispose();
            if(InitializeDoc!=null)
                InitializeDoc.RemoveAll();
        }
        #endregion

       

        /// <summary>
        /// Signs the user in to Core, whose login the gateway requests send; SetAlcatrazService
        /// and SetTokenService only log their arguments.
        /// </summary>
        [ComVisible(false)]
        public void Login(string userId)
        {
            logger.Logger.MethodAndTrace(new logger.LoggerParams("userId", userId));
            Core?.Login(userId);

            logger.Logger.ResultAndTrace();
        }


        [ComVisible(false)]
        public void SetAlcatrazService(Object alcatrazService)
        {
            logger.Logger.MethodAndTrace(new logger.LoggerParams("alcatrazService", alcatrazService));

            logger.Logger.ResultAndTrace();
        }

        [ComVisible(false)]
        public void SetTokenService(Object tokenService)
        {
            logger.Logger.MethodAndTrace(new logger.LoggerParams("tokenService", tokenService));

            logger.Logger.ResultAndTrace();
        }

        /// <summary>
        /// Used for entity APIs to obtain host application context
        /// </summary>
        [ComVisible(false)]
        public void Initialize(System.Xml.XmlElement initializeDoc)
        {
            logger.Logger.MethodAndTrace(new logger.LoggerParams("initializeDoc", initializeDoc != null ? initializeDoc.OuterXml?.ToString() : null));
            //Aplikace sama parsuje xml uložíme ho do statické třídy
            try
            {
                // Core is built first. If ModulCore throws, InitializeDoc and Starter keep their
                // earlier values, and the error is logged rather than passed to the caller.
                ComStarter.Core = new ModulCore(initializeDoc);
                InitializeDoc = initializeDoc;
                Starter = this;

            }
            catch (Exception ex)
            {
                logger.Logger.Exception(ex, true);
            }
            logger.Logger.ResultAndTrace();
        }


        /// <summary>
        /// COM-facing variant that takes the XML as text. Malformed XML is logged and leaves the
        /// earlier state in place.
        /// </summary>
        [ComVisible(true)]
        public void Init(string initalizeDocStr)
        {

            logger.Logger.MethodAndTrace(new LoggerParams("initializeDoc", initalizeDocStr));
            //Aplikace sama parsuje xml uložíme ho do statické třídy
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.LoadXml(initalizeDocStr);
                Initialize(xml.DocumentElement);
            }
            catch (Exception ex)
            {
                logger.Logger.Exception(ex, true);
            }
            logger.Logger.ResultAndTrace();
        }
    }
}
