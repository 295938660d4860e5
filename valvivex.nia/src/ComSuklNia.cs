/*
 * Exposes four gateway operations to COM callers, each in a stream form and a string form. Every
 * public method wraps the user XML in an Xml object and passes it, with an operation code, to
 * Call. Call copies it into a SuklNiaWrapper, applies an optional UUID from it, runs the matching
 * wrapper method and stores its Boolean in Success. The public method then writes the returned XML
 * to the output stream or string. Any exception it catches itself becomes error XML in that same
 * place, so the caller gets error XML where a result would go.
 */
using valvivex.nia.extended;
using valvivex.nia.logger;
using System;
using System.Runtime.InteropServices;

namespace valvivex.nia
{
    /// <summary>
    /// COM entry point. Each Xml/Str pair does the same work and differs only in how the user XML
    /// comes in and the result goes out. The return value mirrors Success from the last call.
    /// </summary>
    [ComVisible(true)]
    [Guid("495A3270-E2F4-4961-99F8-4CEE3F63135A")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ComSuklNia : IDisposable
    {
        /// <summary>
        /// Set only inside Call, which clears it at the start and then stores the wrapper's result;
        /// every public method returns it after its call finishes.
        /// </summary>
        public Boolean Success
        {
            get;
            private set;
        }

        public Guid UUID { get; set; }

        /// <summary>
        /// Construction and disposal only write trace entries. No wrapper or stream is kept between
        /// calls, because Call creates and disposes its own SuklNiaWrapper each time.
        /// </summary>
        public ComSuklNia()
        {
            Logger.MethodAndTrace();
        }

        public void Dispose()
        {
            Logger.ResultAndTrace();
        }

        [ComVisible(true)]
        public Boolean LoginXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            try
            {
                // Call never throws, so this handler mainly covers parsing the input and writing
                // to the output stream.
                this.Call(new Xml(xmlUser), SuklNiaMethod.Login).ToIStream(xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                // Errors from parsing the input or writing the output become exception XML,
                // written into the same output stream the result would have used.
                ExceptionBuilder.ToIstream(e, xmlOutput);
            }
            Logger.ResultAndTrace();
            return Success;
        }

        [ComVisible(true)]
        public Boolean LoginStr(String xmlUser, out String xmlOutput)
        {
            Logger.MethodAndTrace();
            try
            {
                // The null-conditional is dead here because Call never returns null, and is absent
                // in the Logout and Reload variants.
                xmlOutput = this.Call(new Xml(xmlUser), SuklNiaMethod.Login)?.ToString();
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                // The out parameter is assigned on both paths. On failure it holds the exception
                // XML as a string in place of the result.
                xmlOutput = ExceptionBuilder.ToXml(e).ToString();
            }
            Logger.ResultAndTrace();
            return Success;
        }

        [ComVisible(true)]
        public Boolean LogoutXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            try
            {
                this.Call(new Xml(xmlUser), SuklNiaMethod.Logout).ToIStream(xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                ExceptionBuilder.ToIstream(e, xmlOutput);
            }
            Logger.ResultAndTrace();
            return Success;
        }

        [ComVisible(true)]
        public Boolean LogoutStr(String xmlUser, out String xmlOutput)
        {
            Logger.MethodAndTrace();
            try
            {
                xmlOutput = this.Call(new Xml(xmlUser), SuklNiaMethod.Logout).ToString();
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                xmlOutput = ExceptionBuilder.ToXml(e).ToString();
            }
            Logger.ResultAndTrace();
            return Success;
        }

        [ComVisible(true)]
        public Boolean StatusXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            try
            {
                this.Call(new Xml(xmlUser), SuklNiaMethod.Status).ToIStream(xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                ExceptionBuilder.ToIstream(e, xmlOutput);
            }
            Logger.ResultAndTrace();
            return Success;
        }

        [ComVisible(true)]
        public Boolean StatusStr(String xmlUser, out String xmlOutput)
        {
            Logger.MethodAndTrace();
            try
            {
                xmlOutput = this.Call(new Xml(xmlUser), SuklNiaMethod.Status)?.ToString();
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                xmlOutput = ExceptionBuilder.ToXml(e).ToString();
            }
            Logger.ResultAndTrace();
            return Success;
        }

        [ComVisible(true)]
        public Boolean ReloadXml(System.Runtime.InteropServices.ComTypes.IStream xmlUser, System.Runtime.InteropServices.ComTypes.IStream xmlOutput)
        {
            Logger.MethodAndTrace();
            try
            {
                this.Call(new Xml(xmlUser), SuklNiaMethod.Refresh).ToIStream(xmlOutput);
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                ExceptionBuilder.ToIstream(e, xmlOutput);
            }
            Logger.ResultAndTrace();
            return Success;
        }

        [ComVisible(true)]
        public Boolean ReloadStr(String xmlUser, out String xmlOutput)
        {
            Logger.MethodAndTrace();
            try
            {
                xmlOutput = this.Call(new Xml(xmlUser), SuklNiaMethod.Refresh).ToString();
            }
            catch (Exception e)
            {
                Logger.Exception(e, false);
                xmlOutput = ExceptionBuilder.ToXml(e).ToString();
            }
            Logger.ResultAndTrace();
            return Success;
        }

        /// <summary>
        /// Runs one operation and always returns XML, either the operation result or the error.
        /// Success is reset first so it never carries over from a previous call.
        /// </summary>
        private Xml Call(Xml xmlUser, SuklNiaMethod method)
        {
            // The start time goes back to ResultAndTrace only on the normal path. The default
            // branch and the catch return without passing it.
            DateTime startDateTime = Logger.MethodAndTrace();

            this.Success = false;

            try
            {
                // The wrapper gets a copy because its Dispose clears its XML with RemoveAll.
                using (SuklNiaWrapper suklNia = new SuklNiaWrapper(new Xml(xmlUser)))
                {
                    // A UUID element that is not a valid GUID throws and is reported as an
                    // exception result. Login replaces the UUID with a new one anyway.
                    if (xmlUser.DocumentElement.SelectSingleNode("UUID") != null)
                    {
                        suklNia.UUID = new Guid(xmlUser.SelectSingleValue("UUID"));
                    }

                    // Each branch stores the wrapper's Boolean directly. ReloadXml and ReloadStr
                    // pass Refresh, which maps to the wrapper's Reload method.
                    switch (method)
                    {
                        case SuklNiaMethod.Login:
                            this.Success = suklNia.Login();
                            break;
                        case SuklNiaMethod.Logout:
                            this.Success = suklNia.Logout();
                            break;
                        case SuklNiaMethod.Refresh:
                            this.Success = suklNia.Reload();
                            break;
                        case SuklNiaMethod.Status:
                            this.Success = suklNia.Status();
                            break;
                        // Reached only for an enum value that none of the public methods pass. The
                        // error XML is returned rather than thrown, so the outer catch does not
                        // log it and Success stays false.
                        default:
                            this.Success = false;
                            return ExceptionBuilder.ToXml(new Exception(String.Format("Je požadovana neznámá metoda {0}.", method), new Exception("Požadovaná metoda není v NIA poskytované SÚKLem nalezena.")));
                    }

                    Logger.ResultAndTrace(startDateTime);

                    // Returning inside the using block still disposes the wrapper, after the
                    // return value has been taken.
                    return suklNia.xmlOutput;

                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, true);
                // Success is cleared again because a branch may already have set it to true before
                // a later step failed, such as the logger call or the wrapper's Dispose when the
                // using block ends.
                this.Success = false;
                return ExceptionBuilder.ToXml(e);
            }

        }
    }
}
