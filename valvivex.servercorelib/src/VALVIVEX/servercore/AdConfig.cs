/*
 * Collects Active Directory connection settings. The constructor takes the server from a non-empty
 * "AdServer" app setting; otherwise it asks the injected resolver for the current domain name, and
 * if the resolver throws, the error is traced and DomainName stays null. UserName and Password are
 * set only from non-empty "AdUserName" and "AdPassword" settings and otherwise stay null.
 * GetDomain is a separate static path that asks WMI for the machine's domain.
 */
using System;
using System.Configuration;
using System.DirectoryServices.ActiveDirectory;
using System.Management;

namespace valvivex.servercore
{
	public class AdConfig
	{
		public AdConfig(ICurrentDomainNameResolver currentDomainNameResolver)
		{
			string adServer;
            string adUserName;
            string adPassword;

            if (!string.IsNullOrEmpty(adServer = ConfigurationManager.AppSettings["AdServer"]))
			{
				DomainName = adServer;
			}
			else
			{
				try
				{
					DomainName = currentDomainNameResolver.CurrentDomainName;
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine($"FAILED GETDCASYNC.WAIT();|{(DateTime.Now).ToString("o")}");
					System.Diagnostics.Trace.WriteLine(ex.ToString());
					System.Diagnostics.Trace.WriteLine("...retry synchronous");
					DomainName = null;
				}
			}
            if (!string.IsNullOrEmpty(adUserName = ConfigurationManager.AppSettings["AdUserName"]))
            {
                UserName = adUserName;
            }
            if (!string.IsNullOrEmpty(adPassword = ConfigurationManager.AppSettings["AdPassword"]))
            {
                Password = adPassword;
            }
        }

		public string DomainName;

        public string UserName;

        public string Password;

		public static string GetDomain()
		{
		    string result = null;

		    SelectQuery query = new SelectQuery("Win32_ComputerSystem");
		    using (ManagementObjectSearcher searcher =
		        new ManagementObjectSearcher(query))
		    {
		        // Returns the domain of the first Win32_ComputerSystem instance that reports
		        // domain membership; on a machine not joined to a domain the result stays null.
		        foreach (ManagementObject envVar in searcher.Get())
		        {
		            if((bool)envVar["partofdomain"] == true)
		            {
		                result = envVar["domain"].ToString();
		                break;
		            }
		        }
		    }

            return result;
		}

		public override string ToString()
		{
            // Only the password's length is shown; a null password prints as length 0 because
            // interpolating null gives an empty string.
            return $"adDomainServer:{DomainName ?? "<null>"}, adUserName:{UserName}, adPasswordLength:{($"{Password}".Length)}";
		}

		public interface ICurrentDomainNameResolver
		{
			string CurrentDomainName { get; }
		}
	}
}
