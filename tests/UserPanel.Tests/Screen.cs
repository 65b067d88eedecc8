using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Dot.StreamObject;
using Mono.Data.Sqlite;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace UserPanel.Tests
{
	// drives the screen as the host does: a request's fields go through the start handler, the HTML comes back
	public static class Screen
	{
		// App.config's DbName, read before the first request as the host reads web.config's
		static readonly string Db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ZZGeneral.DbName());

		/// <summary>
		/// Appended by Click, so that the program code is always UID02109A and the record code
		/// follows the '='.
		/// </summary>
		public const string Record = "&Txt_ZNUSRDFM_UID_CODE=UID02109A&Txt_ZNUSRDFM_USRDF_CODE=";

		// a fresh database from the project's SQL files, with ZNUSRDFM rows given as "CODE:data"
		public static void Reset(params string[] rows)
		{
			// Every test shares this one file, which is why parallel test runs are disabled.
			// Deleting a missing file does not throw.
			File.Delete(Db);
			// "AB1:apple" becomes ('UID02109A', 'AB1', 'Everyone', 'UXDefault', 'apple', 1). Every
			// ':' is replaced, so data must hold no ':' and no quote.
			Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixlelin.sql"))
				+ File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UID02109A.sql"))
				+ string.Concat(rows.Select(r => "INSERT INTO ZNUSRDFM (UID_CODE, USRDF_CODE, LOGON_ID, ROLE_CODE, USRDF_DATA, ACTIVE_BIT) VALUES ('UID02109A', '"
					+ r.Replace(":", "', 'Everyone', 'UXDefault', '") + "', 1);")));
		}

		/// <summary>
		/// Gives the first column of the first row, or null when there is none. SQLite integers
		/// come back as long, hence 1L in the tests.
		/// </summary>
		public static object Sql(string sql)
		{
			using (SqliteConnection c = new SqliteConnection("Data Source=" + Db))
			{
				c.Open();
				using (SqliteCommand cmd = new SqliteCommand(sql, c)) return cmd.ExecuteScalar();
			}
		}

		public static string Post(string fields)
		{
			StringWriter writer = new StringWriter();
			// The fields go in as the query string. XRequest falls back from Form to the query
			// string, so the screen still reads them.
			HttpContext context = new HttpContext(new HttpRequest("UID02109A.aspx", "http://127.0.0.1/UID02109A.aspx", fields), new HttpResponse(writer));
			// XRequest reads the request through HttpContext.Current.
			HttpContext.Current = context;
			new UID02109AHandler().ProcessRequest(context);
			return writer.ToString();
		}

		// a click on admin's page (DEMO) that shows the record of this code; events is "ZZEventArgs/ZZEventStatus"
		public static string Click(string events, string code, string more = "")
		{
			// "PRINT:LABEL/UPDATE" splits only on '/', so the ':' stays in ZZEventArgs.
			return Post("ZZLiveBlock=DEMO&IsPostBack=1&ZZEventArgs=" + events.Split('/')[0] + "&ZZEventStatus=" + events.Split('/')[1] + Record + code + more);
		}

		public static string Shown(string html) { return Field(html, "Txt_ZNUSRDFM_USRDF_CODE"); }

		// the screen's rules joined to a database context as the action joins them
		public static UID02109AM Rules(StreamContext trans)
		{
			UID02109AM rules = new UID02109AM();
			rules.Trans = trans;
			rules.ZZLOGON_ID = "admin";
			rules.Initialize();
			return rules;
		}

		public static string Field(string html, string name)
		{
			// The input must have its value attribute right after its name. An input that is not
			// found gives "".
			return HttpUtility.HtmlDecode(Regex.Match(html, "name=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value);
		}

		public static bool Editable(string html, string name)
		{
			// An input that is not found counts as editable.
			return !Regex.Match(html, "<input[^>]*name=\"" + name + "\"[^>]*>").Value.Contains("readonly");
		}

		// what a browser posts back from the page: every field but the unchecked boxes, with the clicked button's event
		public static string PostBack(string html, string events)
		{
			// Only inputs whose attributes run type, name, value in that order are posted back.
			return string.Concat(Regex.Matches(html, "<input type=\"([^\"]*)\" name=\"([^\"]*)\" value=\"([^\"]*)\"([^>]*)>").Cast<Match>()
				.Where(m => !m.Groups[2].Value.StartsWith("ZZEvent") && (m.Groups[1].Value != "checkbox" || m.Groups[4].Value.Contains("checked")))
				.Select(m => HttpUtility.HtmlDecode(m.Groups[2].Value) + "=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(m.Groups[3].Value)) + "&")) + events;
		}
	}
}
