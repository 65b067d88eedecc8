// Replacement of the Ixlelin framework's UI (Ixlelin.Framework.UI), which is not available: only the members that the
// screen calls. Window.Render writes the screen as one plain HTML form that posts back to its own address.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	public class AComponent
	{
		public string Name = "";
		public string Caption = "";
		public string Text = "";
		public string STATUS_CODE = "";
		public string OnBlurEvents = "";
		public int Length = 0;
		public int Height = 0;
		public int Decimal_Point = 0;
		public int COLSPAN = 1;
		public int ROWSPAN = 1;
		public int Index = 0;
		public bool Compulsory = false;
		public bool NEW_LINE = false;
		public bool NEW_CELL = false;
		public bool LINE_REVEAL = false;

		internal virtual string Kind { get { return "text"; } }

		internal virtual string Input(bool bEdit)
		{
			return "<input type=\"" + Kind + "\" name=\"" + Name + "\" value=\"" + Window.Encode(Text) + "\"" + (bEdit ? "" : " readonly") + ">";
		}
	}

	public class WebTextBox : AComponent
	{
		public WebBrowser Browser;
		public string UGET_CODE = "";
	}

	public class WebCheckBox : AComponent
	{
		internal override string Input(bool bEdit)
		{
			return "<input type=\"checkbox\" name=\"" + Name + "\" value=\"True\"" + (new XConvert().ToBoolean(Text) ? " checked" : "")
				+ (bEdit ? "" : " onclick=\"return false\"") + ">";
		}
	}

	public class WebDateBox : AComponent { internal override string Kind { get { return "date"; } } }
	public class WebFloatBox : AComponent { internal override string Kind { get { return "number\" step=\"any"; } } }
	public class WebHideBox : AComponent { internal override string Kind { get { return "hidden"; } } }
	public class WebCaption : AComponent { internal override string Input(bool bEdit) { return Window.Encode(Text); } }

	public class WebBrowser
	{
		public string UGET_CODE = "";
		public string Data_Viewer = "";
		public string ACTIVE_FIELD = "";
	}

	// the values of the screen's panels, by "panel.key"; they travel as ZZPanel.<panel>.<key>
	public class WebPanels : VContexts
	{
		public string this[string sPanel, string sKey] { get { return this[sPanel + "." + sKey]; } set { this[sPanel + "." + sKey] = value; } }

		public void setValue(string sPanel, string sKey, VContexts o)
		{
			foreach (KeyValuePair<string, string> v in o) this[sPanel, sKey + "." + v.Key] = v.Value;
		}

		public VContexts getVContexts(string sPanel, string sKey)
		{
			VContexts o = new VContexts();
			string sPrefix = sPanel + "." + sKey + ".";
			foreach (KeyValuePair<string, string> v in this.Where(v => v.Key.StartsWith(sPrefix))) o[v.Key.Substring(sPrefix.Length)] = v.Value;
			return o;
		}
	}

	// the screen's state, carried from post to post in hidden fields
	public class XStatus : VContexts
	{
		public void OnInit(HttpContext objHttpContext)
		{
			foreach (KeyValuePair<string, string> v in Window.Posted(objHttpContext.Request))
				if (v.Key.StartsWith("ZZ") && !v.Key.StartsWith("ZZPanel.") || v.Key == "LOGON_LANG" || v.Key == "IsPostBack") this[v.Key] = v.Value;
		}
	}

	public class dbTab
	{
		public string UID_CODE = "";
		public StreamContext Trans;
		public WebPanels Panels = new WebPanels();

		public void Create()
		{
			foreach (KeyValuePair<string, string> v in Window.Posted(HttpContext.Current.Request))
				if (v.Key.StartsWith("ZZPanel.")) Panels[v.Key.Substring(8)] = v.Value;
		}
	}

	public class WebOption
	{
		private string _Text;
		internal List<string[]> Options = new List<string[]>();
		public string Name = "Txt_Quick_Field";
		public string STATUS_CODE = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";

		// the posted lookup column, unless set
		public string Text { get { return _Text ?? ZZGeneral.XRequest(Name); } set { _Text = value; } }

		public void Add(string sKey, string sCaption) { Options.Add(new string[] { sKey, sCaption }); }
	}

	public class WebLookup
	{
		internal const string FIELD = "Txt_Quick_Value";
		private string _Text;
		public string UGET_CODE = "";
		public string DbName = "";
		public StreamContext Trans;
		public WebOption XWebOption;

		// the posted lookup text, unless set
		public string Text { get { return _Text ?? ZZGeneral.XRequest(FIELD); } set { _Text = value; } }
	}

	// the toolbar's buttons: caption, event, status after it
	public class WebBTNS : List<string[]> { }

	public class dbToolbar
	{
		public string BTNS_CODE = "";
		public string UID_CODE = "";
		public string DATA_STATUS = "";
		public StreamContext Trans;
		public WebBTNS XWebBTNS = new WebBTNS();

		// the buttons of a maintenance screen; SAVE posts the view's own status (ADDNEW or UPDATE)
		public void Process()
		{
			foreach (string s in "First:FIRST:VIEW;Prev:PREV:VIEW;Next:NEXT:VIEW;Last:LAST:VIEW;New:DEFAULT:ADDNEW;Edit:ACTIVETAB:UPDATE;Save:SAVE:VIEW;Delete:DELETE:VIEW;Cancel:CANCEL:VIEW".Split(';'))
				XWebBTNS.Add(s.Split(':'));
		}
	}

	// the grid of the stored query USQL_CODE, with a Pick button on each row
	public class WebCellsPanel
	{
		public string Name = "";
		public string UID_CODE = "";
		public string USQL_CODE = "";
		public string STATUS_CODE = "";
		public string ZZMUKI_EDITION = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public bool IsRender = false;
		public bool WxfLook_Up = false;
		public int PageSize = 15;
		public StreamContext Trans;
		public VContexts VIEW_STATUS = new VContexts();

		public void OnInit(HttpContext objHttpContext) { }

		internal void Render(HtmlTextWriter w)
		{
			ZZSQLStatement oQStatement = new ZZSQLStatement();
			oQStatement.Trans = Trans;
			oQStatement.UID_CODE = UID_CODE;
			oQStatement.Restrict = PageSize;
			oQStatement.Process(USQL_CODE);
			ZZQLite oQLite = oQStatement.oZZQLite;
			oQLite.Make();
			QueryRows oRows = new QueryRows(Trans);
			oRows.CommandText = oQLite.SQLStatement;
			oRows.Open();
			ZZCaptions oCaptions = new ZZCaptions();
			oCaptions.DbName = Trans.DbName;
			oCaptions.LoadCaption();
			ZZCOLUMN oCOLUMN = new ZZCOLUMN();
			oCOLUMN.Trans = Trans;
			List<bool> oKeyColumns = oQLite.AttributeMappings.Select(a => { oCOLUMN.getDefault(a.TableName, a.ColumnName); return oCOLUMN.PK_COLUMN_BIT; }).ToList();

			w.Write("<table border=\"1\" id=\"" + Name + "\"><tr><th></th>");
			foreach (AttributeMapping a in oQLite.AttributeMappings) w.Write("<th>" + Window.Encode(oCaptions.Caption(UID_CODE, "lbl_" + a.ColumnName)) + "</th>");
			w.Write("</tr>");
			for (; !oRows.EOF; oRows.MoveNext())
			{
				string sCells = "", sPrimaryKey = "";
				for (int i = 0; i < oQLite.AttributeMappings.Count; i++)
				{
					AttributeMapping a = oQLite.AttributeMappings[i];
					sCells += "<td>" + Window.Encode(Convert.ToString(oRows[i])) + "</td>";
					if (oKeyColumns[i]) sPrimaryKey += (sPrimaryKey == "" ? "" : "|") + ZZGeneral.Base64Encoder(a.ColumnName + "=" + oRows[i]);
				}
				w.Write("<tr><td>" + Window.Button("Pick", "PICKUP", "VIEW", sPrimaryKey, false) + "</td>" + sCells + "</tr>");
			}
			w.Write("</table>");
		}
	}

	public class XForm
	{
		internal List<AComponent> Objects = new List<AComponent>();
		internal List<AComponent> AuthObjects = new List<AComponent>();
		internal List<VContexts> Depends = new List<VContexts>();
		public string UID_CODE = "";
		public string DbName = "";

		public void AddObject(AComponent o) { Objects.Add(o); }
		public void AuthObject(AComponent o) { AuthObjects.Add(o); }
		public void AddXDepend(List<VContexts> depends) { Depends = depends; }
	}

	public class Window
	{
		private WebPanels _Panels = new WebPanels();
		private WebLookup _LookUp;
		private XForm _Form = new XForm();
		private WebCellsPanel _WxfPanel;
		private WebBTNS _ToolBar = new WebBTNS();
		public StreamContext Trans;
		public string DbName = "";
		public string ZZLiveBlock = "";
		public string LOGON_LANG = "";
		public string UID_CODE = "";
		public string Template = "";
		public string VIEW_STATUS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public XStatus WindowsStatus = new XStatus();
		public List<LogisticException> Exceptions = new List<LogisticException>();

		public void AddPanels(WebPanels o) { _Panels = o; }
		public void AddLookUp(WebLookup o) { _LookUp = o; }
		public void AddWebForm(XForm o) { _Form = o; }
		public void AddWxfPanel(WebCellsPanel o) { _WxfPanel = o; }
		public void AddToolBar(WebBTNS o) { _ToolBar = o; }

		// each component gets the text posted under its name; New (DEFAULT) starts from an empty form
		public void OnInit(HttpContext objHttpContext)
		{
			if (ZZGeneral.XRequest("ZZEventArgs") == "DEFAULT") return;
			foreach (AComponent o in _Form.Objects) o.Text = ZZGeneral.XRequest(o.Name);
		}

		public void Render(HtmlTextWriter w)
		{
			string sStatus = VIEW_STATUS_CODE == "" ? "VIEW" : VIEW_STATUS_CODE;
			w.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + UID_CODE + "</title></head><body><form method=\"post\">");
			w.Write("<script>function ZZSet(e,s,o){var f=document.forms[0];f.ZZEventArgs.value=e;f.ZZEventStatus.value=s;f.ZZEventOpts.value=o;}</script>");
			WindowsStatus["IsPostBack"] = "1";
			foreach (KeyValuePair<string, string> v in WindowsStatus)
				if (v.Key != "ZZEventArgs" && v.Key != "ZZEventStatus" && v.Key != "ZZEventOpts") w.Write(Hidden(v.Key, v.Value));
			w.Write(Hidden("ZZEventArgs", "") + Hidden("ZZEventStatus", "") + Hidden("ZZEventOpts", ""));
			foreach (KeyValuePair<string, string> v in _Panels) w.Write(Hidden("ZZPanel." + v.Key, v.Value));

			w.Write("<p>");
			foreach (string[] b in _ToolBar) w.Write(Button(b[0], b[1] == "SAVE" ? sStatus : b[1], b[2], "", b[1] == "SAVE" && sStatus == "VIEW"));
			w.Write("</p>");
			if (_LookUp != null)
			{
				WebOption o = _LookUp.XWebOption;
				if (o.STATUS_CODE == "HIDDEN") w.Write(Hidden(o.Name, o.Options[0][0]));
				else w.Write("<select name=\"" + o.Name + "\">" + string.Concat(o.Options.Select(p => "<option value=\"" + p[0] + "\"" + (p[0] == o.Text ? " selected" : "") + ">" + Encode(p[1]) + "</option>")) + "</select>");
				w.Write("<input type=\"text\" name=\"" + WebLookup.FIELD + "\" value=\"" + Encode(_LookUp.Text) + "\">" + Button("Find", "LOOKUP", "VIEW", "", false));
			}
			foreach (LogisticException e in Exceptions) w.Write("<p class=\"error\">" + Encode(e.Message) + "</p>");

			w.Write("<table>");
			foreach (AComponent o in _Form.Objects.OrderBy(o => o.Index))
			{
				bool bEdit = ("," + o.STATUS_CODE + ",").Contains("," + sStatus + ",");
				w.Write(o is WebHideBox ? o.Input(false) : "<tr><td>" + Encode(o.Caption) + (o.Compulsory ? " *" : "") + "</td><td>" + o.Input(bEdit) + "</td></tr>");
			}
			foreach (AComponent o in _Form.AuthObjects) w.Write("<tr><td>" + Encode(o.Caption) + "</td><td>" + Encode(o.Text) + "</td></tr>");
			w.Write("</table>");
			if (_WxfPanel != null && _WxfPanel.IsRender) _WxfPanel.Render(w);
			w.Write("</form></body></html>");
		}

		internal static string Encode(string s) { return HttpUtility.HtmlEncode(s); }

		internal static string Hidden(string sName, string sValue) { return "<input type=\"hidden\" name=\"" + Encode(sName) + "\" value=\"" + Encode(sValue) + "\">"; }

		internal static string Button(string sCaption, string sEvent, string sStatus, string sOpts, bool bDisabled)
		{
			return "<button type=\"submit\" onclick=\"ZZSet('" + sEvent + "','" + sStatus + "','" + sOpts + "')\"" + (bDisabled ? " disabled" : "") + ">" + sCaption + "</button>";
		}

		// the request's fields: those in the address, then the posted ones
		internal static IEnumerable<KeyValuePair<string, string>> Posted(HttpRequest o)
		{
			foreach (NameValueCollection c in new NameValueCollection[] { o.QueryString, o.Form })
				foreach (string k in c.AllKeys.Where(k => k != null)) yield return new KeyValuePair<string, string>(k, c[k]);
		}
	}
}
