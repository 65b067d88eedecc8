// Replacement of the Ixlelin framework's Ixlelin.Framework.Util, which is not available: only the members that the screen calls.
using System;
using System.Configuration;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
	public class ZZGeneral
	{
		// the current request's value (posted, else in the address), or ""
		public static string XRequest(string sName)
		{
			HttpContext o = HttpContext.Current;
			return o == null ? "" : o.Request.Form[sName] ?? o.Request.QueryString[sName] ?? "";
		}

		private static string _DbName;

		// the database setting of web.config (App.config in a test run), read once as the host reads it
		public static string DbName() { return _DbName ?? (_DbName = ConfigurationManager.AppSettings["DbName"] ?? ""); }

		public static string Base64Encoder(string sText) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(sText)); }
	}

	public class XConvert
	{
		public string ZZLiveBlock = "";
		public StreamContext Trans;

		public string ToString(object o) { return Convert.ToString(o); }

		public bool ToBoolean(string s)
		{
			s = (s ?? "").Trim().ToUpper();
			return s == "TRUE" || s == "1" || s == "YES" || s == "ON";
		}

		public string ToDateTimeString(DateTime d) { return d == DateTime.MinValue ? "" : d.ToString("yyyy-MM-dd HH:mm:ss"); }
	}

	// splits "b64(K=V)|b64(K=V)" into its values by key
	public class Spliter
	{
		private string _Text;
		private VContexts _Values = new VContexts();
		public char Separator = '|';
		public char Separatorb = '=';
		public bool DecodeBase64 = false;

		public Spliter(string sText) { _Text = sText ?? ""; }

		public void Split()
		{
			foreach (string s in _Text.Split(new char[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
			{
				string sPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(s)) : s;
				int i = sPair.IndexOf(Separatorb);
				if (i > 0) _Values[sPair.Substring(0, i)] = sPair.Substring(i + 1);
			}
		}

		public string this[string sKey] { get { return _Values[sKey]; } }
	}
}
