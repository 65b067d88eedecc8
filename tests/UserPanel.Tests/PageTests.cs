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
	}
}
