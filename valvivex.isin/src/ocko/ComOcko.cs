/*
 * Exposes COM entry points that take XML as an IStream or a string, pass it to service classes,
 * and return an int result code, with the reply XML written to an output stream or an out string.
 * ComOcko is the root object: it creates one instance of each sub-object and offers a probe call
 * to the api/v2 Probe endpoint. ComOckoCiselnikyOptions forwards requests to its parent
 * ComOckoCiselniky with RequestMethod.OPTIONS. ComOckoPacienti runs each operation through the
 * shared PostHlaseni helper. PostHlaseni builds a PacientServices from the user and data XML,
 * makes one call, and turns exceptions into an error code plus error XML unless
 * ComMainStarter.ShowErrorRequested is off.
 */
using valvivex.isin.logger;
using valvivex.isin.ockovani.modules.pacient;
using valvivex.isin.Tools.XmlAdaptor;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.isin.ocko
{
    /// <summary>
    /// základní třída poskytující rozhraní instanci isinu pro odesílání a příjem dat přes COM rozhraní
    /// </summary>
    [Guid("7D49F90D-7521-465B-A14C-BA6FDD486839")]
    [ComVisible(true)]
    public class ComOcko : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose call so that later calls return at once. It is never cleared.
        /// </summary>
        public bool Disposing { get; private set; }

        /// <summary>
        /// Each sub-object is built with the root object. The public setters let a COM client
        /// replace an instance, and Dispose acts on whichever instance is set at that time.
        /// </summary>
        [ComVisible(true)]
        public ComOckoCiselniky Ciselniky { get; set; } = new ComOckoCiselniky();

		[ComVisible(true)]
		public ComOckoPacienti Pacienti { get; set; } = new ComOckoPacienti();

		[ComVisible(true)]
		public ComOckoVakcinace Vakcinace { get; set; } = new ComOckoVakcinace();

		[ComVisible(true)]
		public ComInfekcniOnemocneni HlaseniInfO { get; set; } = new ComInfekcniOnemocneni();

		[ComVisible(true)]
		public ComHlaseniSARI HlaseniSARI { get; set; } = new ComHlaseniSARI();

		/// <summary>
		/// The property initializers have already run before this body, so the constructor only
		/// logs.
		/// </summary>
		public ComOcko()
        {
            Logger.MethodAndTrace();
        }

        /// <summary>
        /// Disposes Ciselniky, Pacienti, Vakcinace and HlaseniInfO, in that order. A repeated call
        /// stops at the guard.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return;

            // The flag is raised before the sub-objects are disposed, so a re-entrant call made
            // during their disposal returns at the guard instead of recursing.
            Disposing = true;

            Ciselniky.Dispose();
			Pacienti.Dispose();
			Vakcinace.Dispose();
			HlaseniInfO.Dispose();
			Logger.ResultAndTrace();
        }

		#region Služby

		/// <summary>
		/// Sends the caller's XML to the api/v2 Probe endpoint and writes the reply into xmlOutput
		/// as Xml. On an exception the exception XML goes into the stream instead.
		/// </summary>
		public int TestServiceXml(IStream xmlUser, IStream xmlOutput)
        {
            int result = 0;

            Xml response = null;

            try
            {
                // The user XML is read from the stream and sent in its string form. The reply is
                // asked for as JSON and arrives in jsonResult.
                result = SendToServices.SendToService( "api/v2", "Probe", RequestMethod.GET, ResponseType.JSON, new Xml(xmlUser).ToString(), null, out string jsonResult, null, true );
                // If the call or this parse throws, response stays null, so the log below records
                // a null output.
                response = new Xml( jsonResult );

                response.ToIStream(xmlOutput);
            }
            catch (Exception e)
            {
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    exceptionWriter.ToXml().ToIStream(xmlOutput);

                    // A nonzero code already returned by SendToService is kept. For example, if
                    // SendToService returns 0 and the parse then throws, the writer's ErrorCode is
                    // returned.
                    if (result == 0) result = exceptionWriter.ErrorCode;
                }
            }

            Logger.Method(new LoggerParams("xmlOutput", response?.ToString()), new LoggerParams("return", result.ToString()));

            return result;
        }

        /// <summary>
        /// String twin of TestServiceXml: it sends the same request, and the reply or the exception
        /// XML comes back in xmlOutput. A null xmlUser throws on ToString inside the try, so it is
        /// reported as exception XML.
        /// </summary>
        public int TestServiceStr(string xmlUser, out string xmlOutput)
        {
            int result = 0;

            try
            {
                result = SendToServices.SendToService( "api/v2", "Probe", RequestMethod.GET, ResponseType.JSON, xmlUser.ToString(), null, out string jsonResult, null, true );
                xmlOutput = new Xml( jsonResult ).ToString();
            }
            catch (Exception e)
            {
                //Chyba - bude jen v xmlOut
                using (ExceptionWriter exceptionWriter = new ExceptionWriter(e))
                {
                    xmlOutput = exceptionWriter.ToXmlAsString();

                    // Same rule as in the stream variant: a code already set by SendToService wins
                    // over the writer's ErrorCode.
                    if (result == 0) result = exceptionWriter.ErrorCode;
                }
            }

            Logger.Method(new LoggerParams("xmlOutput", xmlOutput), new LoggerParams("return", result.ToString()));

            return result;
        }
		#endregion
    }



    /// <summary>
    /// Each method forwards to the parent's GetCiselnik with a fixed name and
    /// RequestMethod.OPTIONS. The Xml methods pass the output stream through, and the Str methods
    /// pass the out string.
    /// </summary>
    [ComVisible(true)]
    [Guid("B434E26D-AEBB-4E3B-93A7-00230F4BBB22")]
    public class ComOckoCiselnikyOptions : IDisposable
    {
        /// <summary>
        /// Set by the constructor and cleared by Dispose. Every forwarding method dereferences it,
        /// so they can only work before Dispose.
        /// </summary>
        private ComOckoCiselniky parentClass;

        #region Vlastnosti	
        /// <summary>
        /// Příznak, že je instance na dispose
        /// </summary>
        public bool Disposing { get; private set; }

        public Xml XmlOutput { get; private set; }
        #endregion

        public ComOckoCiselnikyOptions(ComOckoCiselniky comCiselnikyClass)
        {
            parentClass = comCiselnikyClass;
        }

        #region IDiposable
        /// <summary>
        /// Dispose only drops the reference; it does not dispose the parent.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;

            parentClass = null;
        }
        #endregion

        [ComVisible(true)]
        public int OckovaciLatkaXml(IStream xmlUser, IStream xmlOutput)
		{
			// The stream is parsed into Xml here, so a failure to read or parse xmlUser throws
			// before GetCiselnik is reached.
			return parentClass.GetCiselnik("OckovaciLatka", new Xml(xmlUser), xmlOutput, RequestMethod.OPTIONS);
		}

		[ComVisible(true)]
		public int OckovaciLatkaStr(string xmlUser, out string xmlOutput)
		{
			return parentClass.GetCiselnik("OckovaciLatka", new Xml(xmlUser), out xmlOutput, RequestMethod.OPTIONS);
		}


		/// <summary>
		/// Same forwarding as OckovaciLatka, using the name TypVakcinace.
		/// </summary>
		[ComVisible(true)]
		public int TypVakcinaceXml(IStream xmlUser, IStream xmlOutput)
		{
			return parentClass.GetCiselnik("TypVakcinace", new Xml(xmlUser), xmlOutput, RequestMethod.OPTIONS);
		}

		[ComVisible(true)]
		public int TypVakcinaceStr(string xmlUser, out string xmlOutput)
		{
			return parentClass.GetCiselnik("TypVakcinace", new Xml(xmlUser), out xmlOutput, RequestMethod.OPTIONS);
		}
	}

    /// <summary>
    /// Each public method wraps one PacientServices call in PostHlaseni. The pairs differ only in
    /// the service method used and in whether output goes to a stream or a string.
    /// </summary>
    [ComVisible(true)]
    [Guid("61349C3C-19FF-4E08-876C-CA6F7B9CE1C8")]
    public class ComOckoPacienti : IDisposable
    {
        /// <summary>
        /// Příznak, že je instance na dispose
        /// </summary>
        public bool Disposing { get; private set; }
        /// <summary>
        /// Static switch shared by all instances and passed to every Logger call in this class. It
        /// is named after the lowercased type name, and its default "1" makes it enabled unless
        /// configuration sets otherwise.
        /// </summary>
        internal static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch( typeof( ComOckoPacienti ).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof( ComOckoPacienti )}", "1" );
        public ComOckoPacienti()
		{
            Logger.Method( ssIntf );
        }

        #region IDiposable

        /// <summary>
        /// The class holds only this flag and the static switch, so Dispose just logs, once per
        /// instance.
        /// </summary>
        public void Dispose()
        {
            if (Disposing) return;
            Disposing = true;

            Logger.Result( ssIntf );
        }
        #endregion

        /// <summary>
        /// Runs one PacientServices operation. zavolejMetodu receives the service and a callback
        /// that stores the operation's int into res. T only chooses the output form: a string gets
        /// the serialized service, while for IStream zpracujVystup writes it and xmlOutput stays
        /// null on success. On a handled failure, xmlOutput holds the exception XML for either
        /// form.
        /// </summary>
        [ComVisible(false)]
        private int PostHlaseni<T>(Xml xmlUser, Xml xmlData, Action<PacientServices, Action<int>> zavolejMetodu, Action<PacientServices, T> zpracujVystup, out string xmlOutput)
        {
            Logger.MethodAndTrace( ssIntf );
            var res = 0;
            xmlOutput = null;

            try
            {
                // The using block disposes the service when an exception leaves it. The when
                // filter is evaluated before that disposal, and each catch body runs after it.
                using (var service = new PacientServices(xmlUser, xmlData))
                {
                    // The callback is the only way res is set on success. A service method that
                    // throws before returning leaves res at 0.
                    zavolejMetodu( service, u => { res = u; } );

                    // co se má vrátit
                    if (typeof(T) == typeof(String))
                    {
                        // The string form serializes the service here and never calls
                        // zpracujVystup.
                        xmlOutput = service.ToString();
                    }
                    else if (typeof(T) == typeof(IStream))
                    {
                        // The second argument is default(T), which is null for IStream. The
                        // wrappers ignore it and write to the stream they captured.
                        zpracujVystup(service, default(T));
                    }

                }
            }
            catch (Exception e) when (!ComMainStarter.ShowErrorRequested)
            {
                // With ShowErrorRequested off, the exception is logged and rethrown unchanged to
                // the COM caller. The Xml wrappers then never reach ZapisChybuDoStreamu.
                Logger.Exception(e, false);
                throw;
            }
            catch (Exception e)
            {
                Logger.Exception( e, false );
                using (var exceptionWriter = new ExceptionWriter( e ))
                {
                    // A code already delivered through the callback is kept. For example, if
                    // VyhledatDleId returns 5 and writing the output then throws, 5 is returned
                    // together with the exception XML.
                    if (res == 0) res = exceptionWriter.ErrorCode;
                    // Both forms get the error as a string. For IStream, the caller of PostHlaseni
                    // writes it to the stream.
                    if (typeof(T) == typeof(String))
                    {
                        xmlOutput = exceptionWriter.ToXmlAsString();
                    }
                    else if (typeof(T) == typeof(IStream))
                    {
                        xmlOutput = exceptionWriter.ToXmlAsString();
                    }
                }
            }

            // Logs res on success and on a handled error. A rethrown exception skips this line.
            Logger.ResultAndTrace( ssIntf, new LoggerParams( "return", res ));

            return res;
        }

        /// <summary>
        /// Returns the code from PostHlaseni unchanged. A null chyba, which is the success case,
        /// leaves the stream as the service wrote it.
        /// </summary>
        [ComVisible(false)]
        private static int ZapisChybuDoStreamu(int res, string chyba, IStream xmlOutput)
        {
            // Writes the error XML returned by PostHlaseni into the caller's output stream.
            if (chyba != null) new Xml(chyba).ToIStream(xmlOutput);
            return res;
        }

        [ComVisible(true)]
        public int VyhledatPacientaDleIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
	        // C# evaluates arguments left to right, so PostHlaseni has already set chyba through
	        // its out parameter when chyba is passed next. The second lambda writes to the
	        // captured xmlOutput.
	        return ZapisChybuDoStreamu(PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
		        (service, res) => { res( service.VyhledatDleId() ); },
		        (service, outputStream) => { service.ToIStream(xmlOutput); },
		        out string chyba ), chyba, xmlOutput);
        }

        [ComVisible(true)]
        public int VyhledatPacientaDleIdStr(string xmlUser, string xmlData, out string xmlOutput)
        {
	        // The third lambda is not invoked for the string form. The returned text comes from
	        // service.ToString() inside PostHlaseni.
	        return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
		        (service, res) => { res( service.VyhledatDleId() ); },
		        (service, outputStream) => { outputStream = service.ToString(); },
		        out xmlOutput );
        }
		
		

        /// <summary>
        /// VyhledatPacientaDleJmenoPrijmeniRc
        /// </summary>
        [ComVisible(true)]
        public int VyhledatDleJmenoPrijmeniRcXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
        {
	        // Same stream pattern, calling VyhledatDleJmenoPrijmeniRc.
	        return ZapisChybuDoStreamu(PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
		        (service, res) => { res( service.VyhledatDleJmenoPrijmeniRc() ); },
		        (service, outputStream) => { service.ToIStream(xmlOutput); },
		        out string chyba ), chyba, xmlOutput);
        }

        [ComVisible(true)]
        public int VyhledatDleJmenoPrijmeniRcStr(string xmlUser, string xmlData, out string xmlOutput)
        {
	        // String form of VyhledatDleJmenoPrijmeniRc; output comes from the serialized service.
	        return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
		        (service, res) => { res( service.VyhledatDleJmenoPrijmeniRc() ); },
		        (service, outputStream) => { outputStream = service.ToString(); },
		        out xmlOutput );
		}


		/// <summary>
		/// VyhledatPacientaDleJmenoPrijmeniDatumNarozeni
		/// </summary>
		[ComVisible(true)]
		public int VyhledatDleJmenoPrijmeniDatumNarozeniXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			// Same stream pattern, calling VyhledatDleJmenoPrijmeniDatumNarozeni.
			return ZapisChybuDoStreamu(PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.VyhledatDleJmenoPrijmeniDatumNarozeni() ); },
				(service, outputStream) => { service.ToIStream(xmlOutput); },
				out string chyba ), chyba, xmlOutput);
		}

		[ComVisible(true)]
		public int VyhledatDleJmenoPrijmeniDatumNarozeniStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			// String form; error XML replaces the output on a handled failure.
			return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.VyhledatDleJmenoPrijmeniDatumNarozeni() ); },
				(service, outputStream) => { outputStream = service.ToString(); },
				out xmlOutput );
		}


		/// <summary>
		/// VyhledatPacientaDleCislaPojistence
		/// </summary>
		[ComVisible(true)]
		public int VyhledatCizinceDleCislaPojistenceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			// Same stream pattern, calling VyhledatCizinceDleCislaPojistence.
			return ZapisChybuDoStreamu(PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.VyhledatCizinceDleCislaPojistence() ); },
				(service, outputStream) => { service.ToIStream(xmlOutput); },
				out string chyba ), chyba, xmlOutput);
		}

		[ComVisible(true)]
		public int VyhledatCizinceDleCislaPojistenceStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			// String form of the same call.
			return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.VyhledatCizinceDleCislaPojistence() ); },
				(service, outputStream) => { outputStream = service.ToString(); },
				out xmlOutput );
		}


		/// <summary>
		/// VyhledatPacientaDleCislaObcanskehoPrukazu
		/// </summary>
		[ComVisible(true)]
		public int VyhledatDleCislaObcanskehoPrukazuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			// Same stream pattern, calling VyhledatDleCislaObcanskehoPrukazu.
			return ZapisChybuDoStreamu(PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res(  service.VyhledatDleCislaObcanskehoPrukazu() ); },
				(service, outputStream) => { service.ToIStream(xmlOutput); },
				out string chyba ), chyba, xmlOutput);
		}

		[ComVisible(true)]
		public int VyhledatDleCislaObcanskehoPrukazuStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			// String form of the same call.
			return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.VyhledatDleCislaObcanskehoPrukazu() ); },
				(service, outputStream) => { outputStream = service.ToString(); },
				out xmlOutput );
		}



		/// <summary>
		/// VyhledatPacientaDleCislaPasu
		/// </summary>
		[ComVisible(true)]
		public int VyhledatDleCislaPasuXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			// Same stream pattern, calling VyhledatDleCislaPasu.
			return ZapisChybuDoStreamu(PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
				( service, res ) => { res( service.VyhledatDleCislaPasu() ); },
				(service, outputStream) => { service.ToIStream(xmlOutput); },
				out string chyba ), chyba, xmlOutput);
		}

		[ComVisible(true)]
		public int VyhledatDleCislaPasuStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			// String form of the same call.
			return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
				( service, res ) => { res( service.VyhledatDleCislaPasu() ); },
				(service, outputStream) => { outputStream = service.ToString(); },
				out xmlOutput );
		}

		/// <summary>
		/// VytvorPacientaCizince
		/// </summary>
		[ComVisible(true)]
		public int VytvorPacientaCizinceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			// Same stream pattern, calling VytvorPacientaCizince; its int result becomes the
			// return code.
			return ZapisChybuDoStreamu(PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.VytvorPacientaCizince() ); },
				(service, outputStream) => { service.ToIStream(xmlOutput); },
				out string chyba ), chyba, xmlOutput);
		}

		[ComVisible(true)]
		public int VytvorPacientaCizinceStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			// String form of the same call.
			return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.VytvorPacientaCizince() ); },
				(service, outputStream) => { outputStream = service.ToString(); },
				out xmlOutput );
		}

		/// <summary>
		/// VytvorNovorozence
		/// </summary>
		[ComVisible(true)]
		public int VytvorNovorozenceXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			// Same stream pattern, calling VytvorNovorozence.
			return ZapisChybuDoStreamu(PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.VytvorNovorozence() ); },
				(service, outputStream) => { service.ToIStream(xmlOutput); },
				out string chyba ), chyba, xmlOutput);
		}

		[ComVisible(true)]
		public int VytvorNovorozenceStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			// String form of the same call.
			return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.VytvorNovorozence() ); },
				(service, outputStream) => { outputStream = service.ToString(); },
				out xmlOutput );
		}

		/// <summary>
		/// AktualizovatPacientaZROB
		/// </summary>
		[ComVisible(true)]
		public int AktualizovatPacientaZROBXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			// Same stream pattern, calling AktualizovatPacientaZROB.
			return ZapisChybuDoStreamu(PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.AktualizovatPacientaZROB() ); },
				(service, outputStream) => { service.ToIStream(xmlOutput); },
				out string chyba ), chyba, xmlOutput);
		}

		[ComVisible(true)]
		public int AktualizovatPacientaZROBStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			// String form of the same call.
			return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.AktualizovatPacientaZROB() ); },
				(service, outputStream) => { outputStream = service.ToString(); },
				out xmlOutput );
		}

		/// <summary>
		/// MapovaniId
		/// </summary>
		[ComVisible(true)]
		public int MapovaniIdXml(IStream xmlUser, IStream xmlData, IStream xmlOutput)
		{
			// Same stream pattern, calling MapovaniId.
			return ZapisChybuDoStreamu(PostHlaseni<IStream>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.MapovaniId() ); },
				(service, outputStream) => { service.ToIStream(xmlOutput); },
				out string chyba ), chyba, xmlOutput);
		}

		[ComVisible(true)]
		public int MapovaniIdStr(string xmlUser, string xmlData, out string xmlOutput)
		{
			// String form of MapovaniId. Like every Str method here, it returns PostHlaseni's code
			// unchanged.
			return PostHlaseni<string>(new Xml(xmlUser), new Xml(xmlData),
				(service, res) => { res( service.MapovaniId() ); },
				(service, outputStream) => { outputStream = service.ToString(); },
				out xmlOutput );
		}


	}
}
