/*
 * Tests saving, deleting, browsing and the add-new checks end to end. Each test posts fields
 * through Screen.Click or Screen.Post, then reads the returned HTML and queries the database with
 * Screen.Sql. Every test starts with Screen.Reset, which rebuilds the database from the SQL files,
 * so no test depends on rows left by another.
 */
using System;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace UserPanel.Tests
{
	public class DataTests
	{
		/// <summary>
		/// SQLite's date() gives yyyy-MM-dd, the same form as this, so the stored add and change
		/// dates compare as text.
		/// </summary>
		static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

		[Fact]
		public void SaveOfANewRecordStoresItWithItsAddDateAndUser()
		{
			Screen.Reset();
			string html = Screen.Click("ADDNEW/VIEW", "AB1", "&ZZVIEW_STATUS_CODE=ADDNEW&Txt_ZNUSRDFM_USRDF_DATA=apple&Txt_ZNUSRDFM_ACTIVE_BIT=True");
			// The posted True is stored as 1, and the add user is admin, because DEMO is admin's
			// page.
			Assert.Equal("apple|1|admin|" + Today, Screen.Sql("SELECT USRDF_DATA || '|' || ACTIVE_BIT || '|' || ZADD_USER || '|' || date(ZADD_DATE) FROM ZNUSRDFM WHERE USRDF_CODE = 'AB1'"));
			Assert.False(Screen.Editable(html, "Txt_ZNUSRDFM_USRDF_DATA"));
		}

		[Fact]
		public void SaveOfAnEditStoresTheNewValuesWithTheChangeDate()
		{
			Screen.Reset("AB1:apple");
			// No ACTIVE_BIT is posted, so the saved bit is 0 even though Reset inserted 1.
			Screen.Click("UPDATE/VIEW", "AB1", "&ZZVIEW_STATUS_CODE=UPDATE&Txt_ZNUSRDFM_USRDF_DATA=pear&Txt_ZNUSRDFM_USRDF_NAME01=Pear");
			Assert.Equal("pear|Pear|0|admin|" + Today, Screen.Sql("SELECT USRDF_DATA || '|' || USRDF_NAME01 || '|' || ACTIVE_BIT || '|' || ZCHG_USER || '|' || date(ZCHG_DATE) FROM ZNUSRDFM"));
			// The trigger aborts every update, so the next save fails and the page must report it.
			Screen.Sql("CREATE TRIGGER KEEP BEFORE UPDATE ON ZNUSRDFM BEGIN SELECT RAISE(ABORT, 'kept'); END");
			Assert.Contains("UID02109A SystemError", Screen.Click("UPDATE/VIEW", "AB1", "&ZZVIEW_STATUS_CODE=UPDATE&Txt_ZNUSRDFM_USRDF_DATA=plum"));
		}

		[Fact]
		public void DeleteRemovesTheRecordAndShowsTheNext()
		{
			Screen.Reset("AB1:apple", "CD2:banana");
			Assert.Equal("CD2", Screen.Shown(Screen.Click("DELETE/VIEW", "AB1")));
			Assert.Equal("CD2", Screen.Sql("SELECT group_concat(USRDF_CODE) FROM ZNUSRDFM"));
		}

		[Fact]
		public void BrowsingFollowsTheCodeOrderAndStopsAtBothEnds()
		{
			// The rows are inserted out of code order, so the browse order below can only come
			// from the codes.
			Screen.Reset("CD2:banana", "AB1:apple", "EF3:cherry");
			Assert.Equal("AB1", Screen.Shown(Screen.Click("FIRST/VIEW", "")));
			Assert.Equal("CD2", Screen.Shown(Screen.Click("NEXT/VIEW", "AB1")));
			Assert.Equal("AB1", Screen.Shown(Screen.Click("PREV/VIEW", "CD2")));
			Assert.Equal("EF3", Screen.Shown(Screen.Click("LAST/VIEW", "")));
			// NEXT past the last code reports DataEOF and keeps EF3 on show.
			string html = Screen.Click("NEXT/VIEW", "EF3");
			Assert.Contains("USRDF_CODE DataEOF", html);
			Assert.Equal("EF3", Screen.Shown(html));
			Assert.Contains("USRDF_CODE DataBOF", Screen.Click("PREV/VIEW", "AB1"));
		}

		[Fact]
		public void AddNewRefusesMissingCodesAnUnregisteredProgramAndADuplicate()
		{
			Screen.Reset("AB1:apple");
			string html = Screen.Post("ZZLiveBlock=DEMO&ZZEventArgs=ADDNEW&ZZEventStatus=VIEW&ZZVIEW_STATUS_CODE=ADDNEW");
			Assert.Contains("UID_CODE DataMiss", html);
			Assert.Contains("USRDF_CODE DataMiss", html);
			Assert.True(Screen.Editable(html, "Txt_ZNUSRDFM_UID_CODE"));
			// This post has no ZZEventStatus but still runs the add checks, and the message names
			// the unregistered program.
			Assert.Contains("UID_CODE DataNotFd NOPE", Screen.Post("ZZLiveBlock=DEMO&ZZEventArgs=ADDNEW&Txt_ZNUSRDFM_UID_CODE=NOPE&Txt_ZNUSRDFM_USRDF_CODE=X1"));
			Assert.Contains("USRDF_CODE DataExist AB1", Screen.Click("ADDNEW/VIEW", "AB1"));
			Assert.Equal(1L, Screen.Sql("SELECT COUNT(*) FROM ZNUSRDFM"));
		}

		[Fact]
		public void AnActionThatIsNotCommittedLeavesTheDatabaseAsItWas()
		{
			Screen.Reset();
			StreamContext trans = new StreamContext(ZZGeneral.DbName());
			trans.Writeable = true;
			UID02109AE entity = new UID02109AE();
			entity.UID_CODE = "UID02109A";
			entity.USRDF_CODE = "AB1";
			Assert.Empty(Screen.Rules(trans).AddNew(entity).Exceptions);
			ZNUSRDFMEntity row = new ZNUSRDFMEntity();
			row.UID_CODE = "UID02109A";
			row.USRDF_CODE = "AB1";
			// The row is visible inside the context that added it, yet after Close another
			// connection counts none.
			Assert.True(trans.RetrieveEntity(row).Verified);
			trans.Close();
			Assert.Equal(0L, Screen.Sql("SELECT COUNT(*) FROM ZNUSRDFM"));
		}
	}
}
