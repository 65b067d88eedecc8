// Replacement of the Ixlelin framework's Ixlelin.Framework.Business, which is not available: only the members that the screen calls.
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
	public class BLogic
	{
		public StreamContext Trans;
		public string ZZLiveBlock = "";
		public string ZZLOGON_ID = "";
	}

	public class BaseAction
	{
		public StreamContext Trans;
		public string DbName = "";
		public string ZZEventArgs = "";
		public string ZZVIEW_STATUS_CODE = "";

		public virtual void OnInit(HttpContext objHttpContext) { }
		public virtual void Render(HtmlTextWriter objTextWriter) { }
		public virtual void OnRetrieve(string cDefined_Code) { }
		public virtual void OnDefault() { }
		public virtual void OnAddNew() { }
		public virtual void OnUpdate() { }
		public virtual void OnDelete() { }
		public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

		// hands the posted event to its method
		public virtual void Process()
		{
			switch (ZZEventArgs)
			{
				case "": break;
				case "FIRST": case "LAST": case "NEXT": case "PREV": case "CANCEL": case "LOOKUP": case "PICKUP": case "ACTIVETAB":
					OnRetrieve(ZZEventArgs); break;
				case "DEFAULT": OnDefault(); break;
				case "ADDNEW": OnAddNew(); break;
				case "UPDATE": OnUpdate(); break;
				case "DELETE": OnDelete(); break;
				default:
					int i = ZZEventArgs.IndexOf(':');
					if (i > 0) OnUserDef(ZZEventArgs.Substring(0, i), ZZEventArgs.Substring(i + 1));
					break;
			}
		}
	}
}
