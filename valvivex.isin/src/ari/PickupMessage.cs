/*
 * Records one message: a creation time plus identifier, type, data and optional detail strings,
 * which can be set only through the constructors.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.isin.ari
{
    [ComVisible(false)]
    [Guid("DFAE3059-6F7F-4C36-999B-E465455AABC4")]
    public class PickupMessage
    {
        public DateTime Timestemp { get; private set; }
        public string UUID { get; private set; }
        public string Type { get; private set; }
        public string Data { get; private set; }
        public string Detail { get; private set; }

        /// <summary>
        /// Stamps local time at creation; the four-argument constructor chains here, so every
        /// instance gets a timestamp.
        /// </summary>
        public PickupMessage()
        {
            Timestemp = DateTime.Now;
        }

        public PickupMessage(
            string uUID,
            string type,
            string data,
            string detail = null
        ) : this()
        {
            this.UUID = uUID;
            this.Type = type;
            this.Data = data;
            this.Detail = detail;
        }
    }
}
