using valvivex.bradelix.Modules;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace valvivex.bradelix.SZZ
{
    /// <summary>
    /// Služby pro práci se screeningem plicních nádorů. 
    ///Jedná se o „Výzva k testu“, informační a rozhodovací dokument screeningu 
    ///plicních nádorů, výsledek LDCT vyšetření, výsledek pneumologického vyšetření, účast ve screeningu. 
    ///Všechny dokumenty jsou zasílány prostřednictvím těchto služeb.
    ///První fáze implementace zahrnuje poskytovatele OD. 
    ///V druhé fázi se implementace rozšíří i na poskytovatele PP.
    ///V rámci webových služeb je celý proces dělen na tři části. 
    ///První je připravována pacientova zpráva a odeslání podnětu k testu. 
    ///Na tuto zprávu první navazuje webová služba odesílající informované rozhodnutí. 
    ///Pokud se pacient do screeningu zapojí, přichází na řadu výsledky LDCT vyšetření. 
    ///Jestliže LDCT indikuje podezření na plicní nádor, pak se v dalším kroku odesílá zpráva o výsledku 
    ///pneumologického vyšetření. V posledním kroku dochází ke změnám v reálné účasti člověka ve screeningu. 
    ///K této změně se vztahuje služby poslední.
    /// </summary>
    [Guid("4152B0FD-E6D6-4804-B08A-6F7B1E38FCA5")]
    [ComVisible(true)]
    public class SZZ_Screening_Karcinom_Plic : IDisposable
    {
        /// <summary>
        /// Hidden from COM. It is set on the first Dispose call so that the children are released
        /// only once.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// Releases the LDCT, pneumological examination and participation services in turn. The
        /// objects released are whatever the public setters currently hold.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;
            Ldct.Dispose();
            PneumologickeVysetreni.Dispose();
            Ucast.Dispose();
        }

        /// <summary>
        /// Provádí operace nad záznamem výsledku LDCT vyšetření v souvislosti se screeningem plicních nádorů.
        /// </summary>
        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Plic_Ldct Ldct { get; set; } = new SZZ_Screening_Karcinom_Plic_Ldct();

        /// <summary>
        /// Provádí operace nad záznamem výsledku pneumologického vyšetření v souvislosti se screeningem plicních nádorů.
        /// </summary>
        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Plic_PneumologickeVysetreni PneumologickeVysetreni { get; set; } = new SZZ_Screening_Karcinom_Plic_PneumologickeVysetreni();

        /// <summary>
        /// Provádí operace v záznamu účasti ve screeningu
        /// </summary>
        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Plic_Ucast Ucast { get; set; } = new SZZ_Screening_Karcinom_Plic_Ucast();
    }

    /// <summary>
    /// Služby pro práci se screeningem plicních nádorů. 
    ///Jedná se o „Výzva k testu“, informační a rozhodovací dokument screeningu 
    ///plicních nádorů, výsledek LDCT vyšetření, výsledek pneumologického vyšetření, účast ve screeningu. 
    ///Všechny dokumenty jsou zasílány prostřednictvím těchto služeb.
    ///První fáze implementace zahrnuje poskytovatele OD. 
    ///V druhé fázi se implementace rozšíří i na poskytovatele PP.
    ///V rámci webových služeb je celý proces dělen na tři části. 
    ///První je připravována pacientova zpráva a odeslání podnětu k testu. 
    ///Na tuto zprávu první navazuje webová služba odesílající informované rozhodnutí. 
    ///Pokud se pacient do screeningu zapojí, přichází na řadu výsledky LDCT vyšetření. 
    ///Jestliže LDCT indikuje podezření na plicní nádor, pak se v dalším kroku odesílá zpráva o výsledku 
    ///pneumologického vyšetření. V posledním kroku dochází ke změnám v reálné účasti člověka ve screeningu. 
    ///K této změně se vztahuje služby poslední.
    /// </summary>
    [Guid("1201EA78-9460-47C3-AC00-2BB1CE38C9E0")]
    [ComVisible(true)]
    public class SZZ_Screening_Karcinom_PlicAsync : IDisposable
    {
        /// <summary>
        /// Hidden from COM. It is only ever set to true, so later Dispose calls return without
        /// doing anything.
        /// </summary>
        [ComVisible(false)]
        public bool Disposing { get; protected set; }

        /// <summary>
        /// The asynchronous screening object owns only the LDCT child, so that is the only object
        /// this method releases.
        /// </summary>
        public void Dispose()
        {
            if (Disposing)
                return;
            Disposing = true;
            Ldct.Dispose();
        }

        /// <summary>
        /// Provádí operace nad záznamem výsledku LDCT vyšetření v souvislosti se screeningem plicních nádorů.
        /// </summary>
        [ComVisible(true)]
        public SZZ_Screening_Karcinom_Plic_LdctAsync Ldct { get; set; } = new SZZ_Screening_Karcinom_Plic_LdctAsync();
    }
}
