/*
 * Reports whether the machine has a usable network connection. The platform-wide availability
 * check runs first, then each interface is screened, and the first one that passes gives true. The
 * overload with an out parameter runs the same check and, when it fails, also returns a
 * user-facing message built by ExceptionWriter as an Xml document.
 */
using System;
using System.Net.NetworkInformation;

namespace valvivex.clickbox.Tools {
	public class InternetUtils {
		public static bool IsNetworkAvailable(long minimumSpeed = 0) {
			if (!NetworkInterface.GetIsNetworkAvailable()) return false;
			foreach(NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces()) {
				// An interface counts only if it is up, is not loopback or tunnel, reports at
				// least minimumSpeed, and has no "virtual" in its name or description; with the
				// default 0 the speed test passes for any non-negative speed.
				if (ni.OperationalStatus == OperationalStatus.Up
					&& (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
					&& (ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel)

					&& (ni.Speed >= minimumSpeed)
					&& (ni.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0)
					&& (ni.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0)
					&& (!ni.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))

					) {
					return true;
				}
			}
			return false;
		}
		public static bool IsNetworkAvailable(out Xml userMessages, long minimumSpeed = 0) {
			userMessages = null;
			bool retVal = IsNetworkAvailable(minimumSpeed);
			if (!retVal) {
				userMessages = new ExceptionWriter("Počítač není připojen k síti.",
					"Pro práci s komunikačním účtem je zapotřebí, aby počítač byl zapojen do počítačové sítě."
				).ToXml();
			}
			return retVal;
		}
	}
}
