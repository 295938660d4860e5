using System;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Argumenty události oznamující ukončení odesílaní vstupních dat anebo o jejich zrušení
    /// </summary>
    public class EventRequestCompleted : EventArgs
    {
        /// <summary>
        /// Požadovaná data. Hodnota parametru je null pokud nedojde po vyvolání požadavku k ukončení naslouchání 
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// Určuje zda se má úspěšně dokončit proces naslouchání. Pokud je false je součástí značení chyby požadavku
        /// </summary>
        public bool Success { get; private set; }


        /// <summary>
        /// Určuje zda proces naslouchání neuspěl. Pokud je true je součástí značení chyby požadavku
        /// </summary>
        public bool Canceled { get; private set; }


        /// <summary>
        /// UUID žádosti, přiřazuje se na začátku volání každé operace
        /// </summary>
        public Guid? Uuid
        {
            get; private set;
        }

        /// <summary>
        /// Argumenty události, která oznamuje ukončení naslouchání
        /// </summary>
        /// <param name="data">Data k předání prohlížeči, pokud nedojde k vyvolání požadavku</param>
        /// <param name="uuid">UUID žádosti, přiřazuje se na začátku volání každé operace</param>
        public EventRequestCompleted(byte[] data, Guid? uuid)
        {
            // Data is null when the request was cancelled.
            Data = data;
            Success = true;
            Uuid = uuid;
        }

        /// <summary>
        /// Argumenty události, která oznamuje ukončení naslouchání a to z důvodů chyby nebo zrušení.
        /// </summary>
        /// <param name="uuid">UUID žádosti, přiřazuje se na začátku volání každé operace</param>
        public static EventRequestCompleted Cancel(Guid? uuid)
        {
            var result = new EventRequestCompleted(null, uuid)
            {
                Canceled = true,
                Success = false,
                Uuid = uuid
            };
            return result;
        }
    }
}
