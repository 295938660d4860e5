using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using valvivex.isin.logger;
using valvivex.isin.ockovani.modules.vakcinace;
using valvivex.isin.Tools;
using valvivex.isin.Tools.XmlAdaptor;

namespace valvivex.isin.ockovani.modules.vakcinace {
    /// <summary>
    /// Načíte od uživatele data pro vakcinaci
    /// </summary>
    [ComVisible(false)]
    [Guid("C74DB732-2B07-4EE9-9840-F17F0562A026")]
    class VakcinaceDavka {
        /// <summary>
        /// Trace switch on by default via value "1", named after the lowercased class name.
        /// </summary>
        internal static System.Diagnostics.BooleanSwitch ssIntf = new System.Diagnostics.BooleanSwitch(
            typeof(VakcinaceDavka).Name.ToLowerInvariant(),
            string.Format("Protokoluje rozhraní {0}", typeof(VakcinaceDavka)),
            "1"
        );

        /// <summary>
        /// Vrati a nastavi odkaz na davku
        /// </summary>
        public int? Ident { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví číslo dávky
        /// </summary>
        public string CisloDavky { get; protected set; }

        /// <summary>
        /// Setters are protected, so only this class or a subclass can fill the batch data; outside
        /// code sees it read-only.
        /// </summary>
        public string CisloPacienta {get; protected set;}

        public string Email { get; protected set; }

        public string Telefon { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví kód očkovací látky
        /// </summary>
        public string OckovaciLatkaKod { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví sukl kód očkovací látky
        /// </summary>
        public string OckovaciLatkaSUKLKod { get; protected set; }
        
        /// <summary>
        /// Vrátí a nastaví název očkovací látky
        /// </summary>
        public string OckovaciLatkaNazev { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví datum vakcinace
        /// </summary>
        public DateTime? DatumVakcinace { get; protected set; }
      
        /// <summary>
        /// Vrátí a nastaví typ vakcinace
        /// </summary>
        public string TypVakcinace { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví kod typu vakcinace
        /// </summary>
        public string TypVakcinaceKod { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví pořadí dané dávky
        /// </summary>
        public int? PoradiPodaneDavky { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví šarže očkovací látky
        /// </summary>
        public string Sarze { get; protected set; }        

        /// <summary>
        /// Vrátí a nastaví sukl kód aplikační cesty
        /// </summary>
        public string AplikacniCestaSUKLKod { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví kód aplikační cesty
        /// </summary>
        public string AplikacniCestaKod { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví název aplikační cesty
        /// </summary>
        public string AplikacniCestaNazev { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví kód místa aplikace
        /// </summary>
        public string MistoAplikaceKod { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví název místa aplikace
        /// </summary>
        public string MistoAplikaceNazev { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví název nemoci
        /// </summary>
        public string NazevNemoci { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví kód zdravotní pojišťovny
        /// </summary>
        public string ZdravotniPojistovnaKod {
            get;
            protected set;
        }

        /// <summary>
        /// Vrátí a nastaví expiraci
        /// </summary>
        public DateTime? Expirace { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví poznámku
        /// </summary>
        public string Poznamka { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví PCZ
        /// </summary>
        public string Pcz { get; protected set; }

        /// <summary>
        /// Like the other values, settable only from within the class hierarchy.
        /// </summary>
        public string Icp { get; protected set; }

        /// <summary>
        /// Vrátí a nastaví upozornění pokud dávka nemohla být vydána
        /// </summary>
        public string WarningMessage { get; protected set; }
    }
}
