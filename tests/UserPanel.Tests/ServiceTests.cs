/*
 * Checks rules that depend on the user and on settings: rights by live block, add-new defaults, a
 * descending order setting, the search service with its encoded keys, and a user-defined action.
 */
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace UserPanel.Tests
{
	public class ServiceTests
	{
		[Fact]
		public void RightsAreThoseOfTheSignedInUser()
		{
			Screen.Reset("AB1:apple");
			// NOBODY may not open the screen, while VIEWER may browse but not add, and the refused
			// add stores nothing.
			Assert.Contains("UID02109A NotAccessRight", Screen.Post("ZZLiveBlock=NOBODY&ZZEventArgs=FIRST&ZZEventStatus=VIEW"));
			Assert.Equal("AB1", Screen.Shown(Screen.Post("ZZLiveBlock=VIEWER&ZZEventArgs=FIRST&ZZEventStatus=VIEW")));
			Assert.Contains("UID02109A NotAddnewRight", Screen.Post("ZZLiveBlock=VIEWER&ZZEventArgs=ADDNEW&ZZEventStatus=VIEW" + Screen.Record + "CD2"));
			Assert.Equal(1L, Screen.Sql("SELECT COUNT(*) FROM ZNUSRDFM"));
		}

		[Fact]
		public void NewStartsFromAnEmptyFormWithTheScreensDefaults()
		{
			Screen.Reset("AB1:apple");
			// The posted data is dropped, and the form comes back with the active box checked and
			// the keys editable for a new entry.
			string html = Screen.Click("DEFAULT/ADDNEW", "AB1", "&Txt_ZNUSRDFM_USRDF_DATA=apple");
			Assert.Equal("", Screen.Field(html, "Txt_ZNUSRDFM_USRDF_DATA"));
			Assert.Contains("name=\"Txt_ZNUSRDFM_ACTIVE_BIT\" value=\"True\" checked>", html);
			Assert.True(Screen.Editable(html, "Txt_ZNUSRDFM_UID_CODE"));
		}

		[Fact]
		public void OrderSettingNoBrowsesFromTheHighestCode()
		{
			Screen.Reset("AB1:apple", "CD2:banana");
			// With ZZOrderByAsc set to NO, FIRST shows the highest code.
			Screen.Sql("INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'NO')");
			Assert.Equal("CD2", Screen.Shown(Screen.Click("FIRST/VIEW", "")));
		}

		[Fact]
		public void SearchReturnsTheMatchingRowsWithTheirKeys()
		{
			// This makes fifteen rows: AB1, AB2, CD2 and EF10 through EF21.
			Screen.Reset(new[] { "AB1:apple", "AB2:apricot", "CD2:banana" }.Concat(Enumerable.Range(10, 12).Select(i => "EF" + i + ":fig")).ToArray());
			StreamContext trans = new StreamContext(ZZGeneral.DbName());
			XEventArgs args = new XEventArgs();
			args.Top = 10;
			args.Data["ColumnName1"] = "ZNUSRDFM.USRDF_CODE";
			args.Data["Value1"] = "ab";
			Wxf wxf = Screen.Rules(trans).Search(args, new UID02109AE()).Wxf;
			args.Top = 20;
			args.Data["Value1"] = "ef";
			// Top 20 lets all 12 EF rows through; the args are reused here with a fresh rules
			// object.
			Assert.Equal(12, Screen.Rules(trans).Search(args, new UID02109AE()).Wxf.Rows.Count);
			trans.Close();
			Assert.Equal(new[] { "AB1", "AB2" }, wxf.Rows.Select(r => r["USRDF_CODE"]));
			// PK_DATA holds base64 KEY=VALUE pairs split by '|', decoded here to the row's two
			// keys.
			Spliter keys = new Spliter(wxf.Rows[1]["PK_DATA"]);
			keys.DecodeBase64 = true;
			keys.Split();
			Assert.Equal("UID02109A AB2", keys["UID_CODE"] + " " + keys["USRDF_CODE"]);
		}

		[Fact]
		public void AUserDefinedActionReachesItsHookAndKeepsTheRecord()
		{
			Screen.Reset("AB1:apple");
			// The event PRINT:LABEL under UPDATE keeps the record on show and still editable.
			string html = Screen.Click("PRINT:LABEL/UPDATE", "AB1", "&Txt_ZNUSRDFM_USRDF_DATA=apple");
			Assert.Equal("apple", Screen.Field(html, "Txt_ZNUSRDFM_USRDF_DATA"));
			Assert.True(Screen.Editable(html, "Txt_ZNUSRDFM_USRDF_DATA"));
		}
	}
}
