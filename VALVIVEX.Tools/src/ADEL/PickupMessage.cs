using System;
using System.Runtime.InteropServices;

namespace VALVIVEX.Tools.ADEL
{
    /// <summary>
    /// Obálka pro informace o požadavku na token.
    /// </summary>
    [ComVisible(true)]
    public class PickupMessage
    {
        /// <summary>
        /// Nezachycená výjimka
        /// </summary>
        [ComVisible(false)]
        [ThreadStatic]
        internal Exception RawException;

        /// <summary>
        /// Čas vytvoření zprávy
        /// </summary>
        public DateTime Timestemp { get; private set; }

        /// <summary>
        /// UUID žádosti, přiřazuje se na začátku volání každé operace
        /// </summary>
        public string UUID { get; set; }

        /// <summary>
        /// Typ žádosti
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Data žádosti
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// Obálka pro data žádosti
        /// </summary>
        public PickupMessage()
        {
            // Local time of creation, set once at construction.
            Timestemp = DateTime.Now;
        }

        /// <summary>
        /// Obálka pro data žádosti
        /// </summary>
        /// <param name="uUID">UUID žádosti, přiřazuje se na začátku volání každé operace</param>
        /// <param name="type">Typ žádosti</param>
        /// <param name="data">Data žádosti</param>
        public PickupMessage(string uUID, string type, string data) : this()
        {
            UUID = uUID;
            Type = type;
            Data = data;
        }
    }
}
