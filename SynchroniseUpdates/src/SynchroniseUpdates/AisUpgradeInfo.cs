using System.Linq;
using System.Resources;


namespace SynchroniseUpdates
{
	/// <summary>
	/// Holds the identity and licensing data of one AIS database. All fields are set once in the
	/// constructor and never changed.
	/// </summary>
	public class AisUpgradeInfo
	{
		/// <summary>
		/// readonly Key readonly Serial patri pouzit pro generovani XML reportu s aktualni konfigurací na straně serveru
		/// </summary>
		public readonly string Dbid;
		public readonly string Key;   
		public readonly string[] ProductCodes;
		public readonly string Serial;

		public AisUpgradeInfo(string dbid, string serial, string key, string[] productcodes)
		{
			this.Dbid=dbid;
			this.Serial= serial;
            this.Key = key; 
			this.ProductCodes = productcodes;
		}

		public override string ToString()
		{
			// ProductCodes must not be null, because string.Join throws on a null array.
			var s = string.Format("dbid|serial|key|productcodes|{0}|{1}|{2}|{3}",  this.Dbid, this.Serial,this.Key,string.Join(", ", ProductCodes));
			return s;
		}
	}
}
