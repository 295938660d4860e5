/*
 * Holds one waiting message with its UUID, type, payload and optional detail, all set only by the
 * constructors. Every constructor stamps it with the local creation time, which PickupController
 * uses to expire unread entries after two minutes.
 */
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix
{
    [ComVisible(true),
    Guid("86D8D305-AAB2-4694-B23F-A51DAE71E3E1")]
	public class PickupMessage
	{
		public DateTime Timestemp { get; private set; }

		public string UUID { get; private set; }

		public string Type { get; private set; }

		public string Data { get; private set; }

		public string Detail { get; private set; }

        public PickupMessage() {
            Timestemp = DateTime.Now;
        }
		public PickupMessage(string uUID, string type, string data, string detail = null) : this()
        {		
			UUID = uUID;
			Type = type;	
			Data = data;
			Detail = detail;
		}	
	}
}
