/*
 * Checks what the page renders (captions, toolbar, grid and custom fields) and how picking,
 * editing, cancelling and posting its own fields back change the shown record.
 */
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace UserPanel.Tests
{
	public class PageTests
	{
		[Fact]
		public void OpeningShowsCaptionsToolbarAndGrid()
		{
			Screen.Reset("AB1:apple");
			string html = Screen.Post("ZZLiveBlock=DEMO");
			Assert.Contains("<td>Program *</td>", html);
			Assert.Contains("<td>Security code 1</td>", html);
			Assert.Contains("ZZSet('NEXT','VIEW','')", html);
			Assert.Contains("<td>AB1</td><td>apple</td>", html);
		}

		[Fact]
		public void CustomFieldsAppearAsTheirKindOfInput()
		{
			Screen.Reset();
			// Two custom fields of kinds D and N are added, and only Quantity's caption is
			// expected with an asterisk.
			Screen.Sql("INSERT INTO ZZCDF VALUES ('UID02109A', 'DUE', 'D', 10, 0, 'ADDNEW', 1, '', 'Due', 120000), ('UID02109A', 'QTY', 'N', 10, 2, 'ADDNEW', 0, '', 'Quantity', 121000)");
			string html = Screen.Post("ZZLiveBlock=DEMO");
			Assert.Contains("<td>Due</td><td><input type=\"date\" name=\"Txt_CDF_DUE\"", html);
			Assert.Contains("<td>Quantity *</td><td><input type=\"number\" step=\"any\" name=\"Txt_CDF_QTY\"", html);
		}

		[Fact]
		public void PickingAGridRowShowsItsRecord()
		{
			Screen.Reset("AB1:apple", "CD2:banana");
			// Takes the PICKUP argument of the Pick button on CD2's grid row, then URL-encodes it
			// below so it arrives unchanged.
			string key = Regex.Match(Screen.Post("ZZLiveBlock=DEMO"), "'PICKUP','VIEW','([^']*)'\\)\">Pick</button></td><td>UID02109A</td><td>CD2<").Groups[1].Value;
			string html = Screen.Post("ZZLiveBlock=DEMO&ZZEventArgs=PICKUP&ZZEventStatus=VIEW&ZZEventOpts=" + HttpUtility.UrlEncode(key));
			Assert.Equal("banana", Screen.Field(html, "Txt_ZNUSRDFM_USRDF_DATA"));
		}

		[Fact]
		public void EditMakesTheDataEditableAndTheKeysReadOnly()
		{
			Screen.Reset("AB1:apple");
			string html = Screen.Click("ACTIVETAB/UPDATE", "AB1");
			Assert.Equal("apple", Screen.Field(html, "Txt_ZNUSRDFM_USRDF_DATA"));
			Assert.True(Screen.Editable(html, "Txt_ZNUSRDFM_USRDF_DATA"));
			// The key fields stay read-only while the data becomes editable.
			Assert.False(Screen.Editable(html, "Txt_ZNUSRDFM_UID_CODE"));
		}

		[Fact]
		public void CancelLeavesTheEditReadOnly()
		{
			Screen.Reset("AB1:apple", "CD2:banana");
			string html = Screen.Click("CANCEL/VIEW", "CD2", "&ZZVIEW_STATUS_CODE=UPDATE&Txt_ZNUSRDFM_USRDF_DATA=typed");
			// The typed text is dropped: AB1's data comes back instead of the posted text, and the
			// field is read-only.
			Assert.Equal("apple", Screen.Field(html, "Txt_ZNUSRDFM_USRDF_DATA"));
			Assert.False(Screen.Editable(html, "Txt_ZNUSRDFM_USRDF_DATA"));
		}

		[Fact]
		public void ThePagesOwnFieldsPostedBackWithNextMoveToTheNextRecord()
		{
			Screen.Reset("AB1:apple", "CD2:banana");
			string html = Screen.Post("ZZLiveBlock=DEMO&ZZEventArgs=FIRST&ZZEventStatus=VIEW");
			// PostBack rebuilds the post from the page's own inputs, so the live block and keys
			// must be rendered there for NEXT to reach CD2.
			Assert.Equal("CD2", Screen.Shown(Screen.Post(Screen.PostBack(html, "ZZEventArgs=NEXT&ZZEventStatus=VIEW"))));
		}
	}
}
