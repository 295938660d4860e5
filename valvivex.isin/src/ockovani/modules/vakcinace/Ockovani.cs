using System;
using System.Collections.Generic;

namespace valvivex.isin.ockovani.modules.vakcinace {
    /// <summary>
    /// Holds one vaccination record; ID is publicly settable while the other values are set only by
    /// the class or a subclass.
    /// </summary>
    class Ockovani {

        /// <summary>
        /// Vrats a nastavuje klic davky v VALVIVEX
        /// </summary>
        public string ID { get; set; }


        /// <summary>
        /// Vrati a nastavi datum ockovani
        /// </summary>
        public DateTime? Datum { get; protected set; }

        /// <summary>
        /// Vrati a nastavi identifikace davky
        /// </summary>
        public string Id { get; protected set; }

        /// <summary>
        /// Vrati a nastavi cislo ockovaci latky
        /// </summary>
        public string Kod { get; protected set; }

        /// <summary>
        /// Vrati a nastavi nazev davky
        /// </summary>
        public string Nazev { get; protected set; }

        /// <summary>
        /// Vrati a nastavi sarzi ockovaci latky
        /// </summary>
        public string Sarze { get; protected set; }

        /// <summary>
        /// Vrati a nastavi typ davky
        /// </summary>
        public string Typ { get; protected set; }

        /// <summary>
        /// Vrati a nastavi sukl kod davky
        /// </summary>
        public string KodSUKL { get; protected set; }

        /// <summary>
        /// Vrati a nastavi aplikacni cestu davky
        /// </summary>
        public string AplikacniCesta { get; protected set; }

        /// <summary>
        /// Vrati a nastavi misto aplikace davky
        /// </summary>
        public string MistoAplikace { get; protected set; }

        /// <summary>
        /// Vrati a nastavi sezname nemoci, proti kterym se ockovalo
        /// </summary>
        public List<Nemoc> Nemoci { get; protected set; } = new List<Nemoc>();

        /// <summary>
        /// Vrati a nastavi poskytovatele zdravotni
        /// </summary>
        public Provedl Subjekt { get; protected set; } = new Provedl();

        /// <summary>
        /// Vrati a nastavi poznamku u ockovani
        /// </summary>
        public string Poznamka { get; protected set; }

        /// <summary>
        /// Vrati a nastavi pořadí danné dávky
        /// </summary>
        public int? PoradiDavky { get; protected set; }

        /// <summary>
        /// Vrati a nastavi expiraci davky
        /// </summary>
        public DateTime? Expirace { get; protected set; }


        /// <summary>
        /// Vyprazdni data
        /// </summary>
        public void Clear() {
            // Both ID and Id are cleared; they are separate properties differing only in case.
            ID = null;
            Datum = null;
            Id = null;
            Kod = null;
            Nazev = null;
            Sarze = null;
            Typ = null;
            KodSUKL = null;
            AplikacniCesta = null;
            MistoAplikace = null;
            // The list and Subjekt objects are emptied in place rather than replaced, so existing
            // references to them stay valid.
            Nemoci.Clear();
            Subjekt.Clear();
            Poznamka = null;
            PoradiDavky = null;
            Expirace = null;
        }
    }
}
