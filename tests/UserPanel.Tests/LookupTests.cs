/*
 * Checks the quick lookup, which shows the record found by typed text on one column or on any
 * column.
 */
using Xunit;

namespace UserPanel.Tests
{
	public class LookupTests
	{
		static string Lookup(string column, string text)
		{
			return Screen.Shown(Screen.Click("LOOKUP/VIEW", "AB1", "&Txt_Quick_Field=" + column + "&Txt_Quick_Value=" + text));
		}

		[Fact]
		public void LookupShowsTheRecordTypedOnTheChosenOrAnyColumn()
		{
			Screen.Reset("AB1:apple", "CD2:banana", "EF3:cherry");
			Assert.Equal("CD2", Lookup("ZNUSRDFM.USRDF_CODE", "CD"));
			Assert.Equal("EF3", Lookup("ZZLOOKUP_ANY_COLUMN", "cher"));
			// With no match, the posted AB1 stays shown.
			Assert.Equal("AB1", Lookup("ZZLOOKUP_ANY_COLUMN", "zzz"));
		}
	}
}
