namespace Ixlelin.UserPanel
{
	using System.Web;
	using System.Web.UI;

	// the start: web.config hands UID02109A.aspx to this handler, which sets the screen going as the Ixlelin host does
	public class UID02109AHandler : IHttpHandler
	{
		public bool IsReusable {get{ return false;}}

		public void ProcessRequest(HttpContext objHttpContext)
		{
			UID02109AUI oUID02109AUI = new UID02109AUI();
			oUID02109AUI.OnInit(objHttpContext);
			oUID02109AUI.Process();
			objHttpContext.Response.ContentType = "text/html";
			HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
			oUID02109AUI.Render(objTextWriter);
			objTextWriter.Flush();
		}
	}
}
