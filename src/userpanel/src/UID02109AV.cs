/*
 * Builds and renders the web form for one UID02109AE record and moves values between the entity
 * and the form's widgets. OnInit must run first. It loads the status store, creates the shared
 * StreamContext (Trans), builds the panels, lookup and grid panel, and registers every fixed
 * widget with the form. It also adds one widget per custom-field row from ZZCDF and, only when the
 * access check passes, the security and audit captions. setValue copies widget text into the
 * entity, and getValue copies the entity back into the widgets and the panel slots. Render builds
 * the toolbar, writes the view status and stage back into the status store and window, and then
 * renders the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Ixlelin.Entity;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
    /// <eViewEntity>
    ///             <File UID="L_IUID02109A" Name="UID02109A" />
    /// </eViewEntity>
  public class UID02109AV
  {
    /// <summary>
    /// Source tag passed to ZZTrace.Debug in OnInit.
    /// </summary>
    private const string ZFILE_NAME = "UID02109AV";

    //>:IXLELIN EDITION :<//
    private const string IXLELIN_EDITION = "MIN";    
    //<:IXLELIN EDITION :>//

    private WebPanels objWebPanels = new WebPanels();

    /// <summary>
    /// Keyed string store loaded from the HTTP context in OnInit. OnInit and setValue read event,
    /// view and IsPostBack entries from it, Render writes the view status and stage back, and it is
    /// then handed to the window as WindowsStatus.
    /// </summary>
    private XStatus _STATUS_DATA = new XStatus();
    /// <summary>
    /// Given Trans in OnInit. Its AccessRight result decides whether the security and audit
    /// captions are attached to the form at all.
    /// </summary>
    private Ixlelin.Framework.ZZDocsPermission _DocsPermission = new Ixlelin.Framework.ZZDocsPermission();
    private XEventArgs objXEventArgs = new XEventArgs();
    private WebLookup objWebLookup = new WebLookup();
    private WebOption objWebOption = new WebOption();
    /// <summary>
    /// Collects the panels, lookup, form, grid panel and toolbar; Render then draws all of them
    /// through this one object.
    /// </summary>
    private Window oWindow = new Window();
    /// <summary>
    /// Replaced in Render by the buttons dbToolbar produces, which become the window's toolbar.
    /// </summary>
    private WebBTNS objWebBTNS = new WebBTNS();
    /// <summary>
    /// Grid panel named "Wxf", bound in OnInit to query code QID02109A with 15 rows per page.
    /// </summary>
    private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
    /// <summary>
    /// Null until OnInit creates it. Every fixed, custom and caption widget is registered on this
    /// form before it is added to the window.
    /// </summary>
    private XForm oXForm;

    /// <summary>
    /// Six read-only security-code captions. getValue always writes their Text, but they join the
    /// form only inside the access-right branch of OnInit.
    /// </summary>
    private WebCaption objZNUSRDFM_USECURITY_CODE1 = new WebCaption();		// Caption Of $USECURITY_CODE1$
    private WebCaption objZNUSRDFM_USECURITY_CODE2 = new WebCaption();		// Caption Of $USECURITY_CODE2$
    private WebCaption objZNUSRDFM_USECURITY_CODE3 = new WebCaption();		// Caption Of $USECURITY_CODE3$
    private WebCaption objZNUSRDFM_USECURITY_CODE4 = new WebCaption();		// Caption Of $USECURITY_CODE4$
    private WebCaption objZNUSRDFM_USECURITY_CODE5 = new WebCaption();		// Caption Of $USECURITY_CODE5$
    private WebCaption objZNUSRDFM_USECURITY_CODE6 = new WebCaption();		// Caption Of $USECURITY_CODE6$
    /// <summary>
    /// The four audit captions (add date and user, change date and user) follow the same rule as
    /// the security captions.
    /// </summary>
    private WebCaption objZNUSRDFM_UZADD_DATE = new WebCaption();		// Caption Of $UZADD_DATE$
    private WebCaption objZNUSRDFM_UZADD_USER = new WebCaption();		// Caption Of $UZADD_USER$
    private WebCaption objZNUSRDFM_UZCHG_DATE = new WebCaption();		// Caption Of $UZCHG_DATE$
    private WebCaption objZNUSRDFM_UZCHG_USER = new WebCaption();		// Caption Of $UZCHG_USER$
    private WebCaption objZNUSRDFM_USECURITY_RIGHT = new WebCaption();		// Caption Of $USECURITY_RIGHT$
    /// <summary>
    /// Its Text is not set by getValue; Render sets it to the current view stage.
    /// </summary>
    private WebCaption objZNUSRDFM_USTAGE_CODE = new WebCaption();		// Caption Of $USTAGE_CODE$
    /// <summary>
    /// A WebHideBox, not a caption. OnInit adds it with STATUS_CODE "HIDDEN" regardless of access
    /// rights.
    /// </summary>
    private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();		// Caption Of XDIR_CODE
    /// <summary>
    /// Shows the fixed text "UID02109A" and is registered outside the permission check.
    /// </summary>
    private WebCaption objZNUSRDFM_XUID_CODE = new WebCaption();		// Caption Of $XUID_CODE$  

    /// <summary>
    /// Holds the widgets built from custom-field rows in OnInit, in the order the rows arrive; each
    /// one is also added to oXForm.
    /// </summary>
    private List<AComponent> _ZZCDFWidgets = new List<AComponent>();

    /// <summary>
    /// Handed by reference to the window in Render, so entries a caller adds before Render reach
    /// the window.
    /// </summary>
    public List<Dot.StreamObject.LogisticException> Exceptions = new List<Dot.StreamObject.LogisticException>();

    //>:IXLELIN EDITION :<//
    private string _ATVT_CODE = "";
    //<:IXLELIN EDITION :>//

    private string UID_CODE = "UID02109A";
    private string _DbName = "";

    /// <summary>
    /// Starts as "NONE" and is given to the toolbar in Render, so callers must set DATA_STATUS
    /// before Render for it to take effect.
    /// </summary>
    private string _DATA_STATUS = "NONE";
    private string _LOGON_LANG = "";
    private string _ZZLiveBlock = "";
    private string _ZZEventOpts = "";
    /// <summary>
    /// The view status and stage are read from the status store in OnInit and written back in
    /// Render, which carries them from one request to the next.
    /// </summary>
    private string _ZZVIEW_STATUS_CODE = "";
    private string _ZZVIEW_STAGEU_CODE = "";
    private string _ZZEventStatus = "";
    private string _ZZEventStage = "";
    private string _ZZEventArgs = "";
    private string _ZZLOGON_ID = "";


    private Ixlelin.Framework.Util.XConvert _Convert = new XConvert();
    private ZZCaptions _Captions = new ZZCaptions();

    /// <summary>
    /// Created from DbName in OnInit and shared by nearly every helper. Nothing that uses it may
    /// run before OnInit.
    /// </summary>
    private StreamContext Trans;

    /// <summary>
    /// The record that setValue fills and getValue reads; the Entity setter can swap in a different
    /// instance.
    /// </summary>
    private UID02109AE _UID02109AEntity = new UID02109AE();
    private WebTextBox objZNUSRDFM_UID_CODE = new WebTextBox();		// Caption Of $UID_CODE$	
    /// <summary>
    /// Browser attached to the UID_CODE box in OnInit, using the same UGET_CODE as that box.
    /// </summary>
    private WebBrowser objZNUSRDFM_UID_CODEBrw = new WebBrowser();		// Browser Of $UID_CODE$
    private WebTextBox objZNUSRDFM_USRDF_CODE = new WebTextBox();		// Caption Of $USRDF_CODE$	
    private WebTextBox objZNUSRDFM_USRDF_DATA = new WebTextBox();		// Caption Of $USRDF_DATA$	
    private WebTextBox objZNUSRDFM_STAGEU_STATUS = new WebTextBox();		// Caption Of $STAGEU_STATUS$	
    private WebTextBox objZNUSRDFM_USRDF_NAME01 = new WebTextBox();		// Caption Of $USRDF_NAME01$	
    /// <summary>
    /// Checkbox whose Text setValue converts to bool and getValue converts back to a string.
    /// </summary>
    private WebCheckBox objZNUSRDFM_ACTIVE_BIT = new WebCheckBox();		// Caption Of $ACTIVE_BIT$	
    
    /// <summary>
    /// Copies the widget text into the entity. For the two key fields, when the IsPostBack entry is
    /// empty, a non-empty XRequest value for "lnk_ZNUSRDFM_&lt;field&gt;" overrides the box.
    /// Example: with an empty box and lnk_ZNUSRDFM_UID_CODE=ABC, UID_CODE becomes "ABC". Once
    /// IsPostBack holds any value, the box text wins.
    /// </summary>
    public void setValue()
    {
      _UID02109AEntity.UID_CODE = _Convert.ToString(objZNUSRDFM_UID_CODE.Text);
      // The box value is assigned first, so an empty request value leaves it unchanged.
      if (_STATUS_DATA["IsPostBack"] == "")
      {
        if (Ixlelin.Framework.Util.ZZGeneral.XRequest("lnk_ZNUSRDFM_UID_CODE") != "")
        {
          _UID02109AEntity.UID_CODE = Ixlelin.Framework.Util.ZZGeneral.XRequest("lnk_ZNUSRDFM_UID_CODE");
        }
      }

      _UID02109AEntity.USRDF_CODE = _Convert.ToString(objZNUSRDFM_USRDF_CODE.Text);
      if (_STATUS_DATA["IsPostBack"] == "")
      {
        if (Ixlelin.Framework.Util.ZZGeneral.XRequest("lnk_ZNUSRDFM_USRDF_CODE") != "")
        {
          _UID02109AEntity.USRDF_CODE = Ixlelin.Framework.Util.ZZGeneral.XRequest("lnk_ZNUSRDFM_USRDF_CODE");
        }
      }

      // The remaining fields take the box text only, with no request override.
      _UID02109AEntity.USRDF_DATA = _Convert.ToString(objZNUSRDFM_USRDF_DATA.Text);
      _UID02109AEntity.STAGEU_STATUS = _Convert.ToString(objZNUSRDFM_STAGEU_STATUS.Text);
      _UID02109AEntity.USRDF_NAME01 = _Convert.ToString(objZNUSRDFM_USRDF_NAME01.Text);
      _UID02109AEntity.ACTIVE_BIT = _Convert.ToBoolean(objZNUSRDFM_ACTIVE_BIT.Text);
  }
    
    /// <summary>
    /// Reverse of setValue. It publishes both key values into panel slots XUID_CODE and XUSRDF_CODE
    /// of panel "UID02109A", then fills every editable widget and every audit or security caption
    /// from the entity.
    /// </summary>
    public void getValue()
    {
      objWebPanels["UID02109A", "XUID_CODE"] = _Convert.ToString(_UID02109AEntity.UID_CODE);
      objWebPanels["UID02109A", "XUSRDF_CODE"] = _Convert.ToString(_UID02109AEntity.USRDF_CODE);
      objZNUSRDFM_UID_CODE.Text = _Convert.ToString(_UID02109AEntity.UID_CODE);
      objZNUSRDFM_USRDF_CODE.Text = _Convert.ToString(_UID02109AEntity.USRDF_CODE);
      objZNUSRDFM_USRDF_DATA.Text = _Convert.ToString(_UID02109AEntity.USRDF_DATA);
      objZNUSRDFM_STAGEU_STATUS.Text = _Convert.ToString(_UID02109AEntity.STAGEU_STATUS);
      objZNUSRDFM_USRDF_NAME01.Text = _Convert.ToString(_UID02109AEntity.USRDF_NAME01);
      objZNUSRDFM_ACTIVE_BIT.Text = _Convert.ToString(_UID02109AEntity.ACTIVE_BIT);
      // The caption values are assigned directly, without _Convert, unlike the editable fields
      // above.
      objZNUSRDFM_USECURITY_CODE1.Text = _UID02109AEntity.USECURITY_CODE1;
      objZNUSRDFM_USECURITY_CODE2.Text = _UID02109AEntity.USECURITY_CODE2;
      objZNUSRDFM_USECURITY_CODE3.Text = _UID02109AEntity.USECURITY_CODE3;
      objZNUSRDFM_USECURITY_CODE4.Text = _UID02109AEntity.USECURITY_CODE4;
      objZNUSRDFM_USECURITY_CODE5.Text = _UID02109AEntity.USECURITY_CODE5;
      objZNUSRDFM_USECURITY_CODE6.Text = _UID02109AEntity.USECURITY_CODE6;
      objZNUSRDFM_USECURITY_RIGHT.Text = _UID02109AEntity.USECURITY_RIGHT.ToString();
      objZNUSRDFM_UZADD_DATE.Text = _UID02109AEntity.UZADD_DATE;
      objZNUSRDFM_UZADD_USER.Text = _UID02109AEntity.UZADD_USER;
      objZNUSRDFM_UZCHG_DATE.Text = _UID02109AEntity.UZCHG_DATE;
      objZNUSRDFM_UZCHG_USER.Text = _UID02109AEntity.UZCHG_USER;
  }

    /// <summary>
    /// Wires up the whole form. The order matters: the status store is loaded before any key is
    /// read, Trans is created before any helper receives it, and captions are loaded before the
    /// first Caption call. Widgets are all added before XDepend is processed, and the window's own
    /// OnInit runs last.
    /// </summary>
    public void OnInit(HttpContext objHttpContext)
    {

      this.UID_CODE = "UID02109A";
      // This overrides any DbName set by a caller; Trans and every helper below use the new value.
      this.DbName = Ixlelin.Framework.Util.ZZGeneral.DbName();
      
      _STATUS_DATA.OnInit(objHttpContext);

      // Records the form and query codes in the status store so they travel with it.
      _STATUS_DATA["ZZXUID_CODE"] = this.UID_CODE;
      _STATUS_DATA["ZZUSQL_CODE"] = "QID02109A";

      ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
      ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
      LOGON_LANG = _STATUS_DATA["LOGON_LANG"];

      ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
      ZZEventStage = _STATUS_DATA["ZZEventStage"];
      ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
      ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
      ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
            
      // Uses the DbName set a few lines earlier; every later Trans assignment refers to this
      // instance.
      Trans = new StreamContext(DbName);

      ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);

      XLiveManagement oManagement = XLiveManagement.getInstance();
      oManagement.DbName = DbName;
      // The logon id always comes from the live-management singleton for this live block. The
      // language comes from it only when the status store gave an empty LOGON_LANG.
      ZZLOGON_ID = oManagement.ZZLOGON_ID(ZZLiveBlock);
      if(this.LOGON_LANG=="") this.LOGON_LANG = oManagement.LOGON_LANG(ZZLiveBlock);
     
      // The converter receives the live block and Trans before setValue or getValue can use it.
      _Convert.ZZLiveBlock = ZZLiveBlock;
      _Convert.Trans = Trans;

      // Discards the field-initialised instance and starts a fresh one bound to DbName.
      _Captions = new ZZCaptions();
      _Captions.DbName = DbName;

      // Clears the per-database XDefault singleton on every OnInit.
      XDefault oDefault = XDefault.getInstance(DbName);
      oDefault.Clear();

      _DocsPermission.Trans = Trans;

      // dbTab builds the panels for UID_CODE; they replace objWebPanels and are the first thing
      // added to the window.
      dbTab oTab = new dbTab();      
      oTab.UID_CODE = UID_CODE;
      oTab.Trans = Trans;
      oTab.Create();
      objWebPanels = oTab.Panels;
      this.oWindow.AddPanels(objWebPanels);

      this.oWindow.Trans = Trans;
      this.oWindow.ZZLiveBlock = ZZLiveBlock;
      this.oWindow.LOGON_LANG = this.LOGON_LANG;

      // Used only for the ZZLOOKUP_ANY_COLUMN setting, which defaults to "YES".
      ZZSetting objSetting = new ZZSetting();
      objSetting.Trans = Trans;
      // Must run before any Caption call below.
      _Captions.LoadCaption();

      // Option list for the quick-field lookup. When the setting is true, an "any column" entry is
      // added first and the option's STATUS_CODE and VIEW_STAGEU_CODE become "HIDDEN". Otherwise
      // its STATUS_CODE stays "VIEW". The five column entries are keyed "ZNUSRDFM.<column>".
      objWebOption.Name = "Txt_Quick_Field";
      objWebOption.STATUS_CODE = "VIEW";
      objWebOption.VIEW_STATUS_CODE = "VIEW";
      bool XLOOKUP_ANY_COLUMN = objSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
      if (XLOOKUP_ANY_COLUMN == true)
      {
        this.objWebOption.Add("ZZLOOKUP_ANY_COLUMN", this._Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
        objWebOption.STATUS_CODE = "HIDDEN";
        objWebOption.VIEW_STAGEU_CODE = "HIDDEN";
      }                        
      this.objWebOption.Add("ZNUSRDFM.UID_CODE", this._Captions.Caption(UID_CODE, "lbl_UID_CODE"));      
      this.objWebOption.Add("ZNUSRDFM.USRDF_CODE", this._Captions.Caption(UID_CODE, "lbl_USRDF_CODE"));
      this.objWebOption.Add("ZNUSRDFM.USRDF_DATA", this._Captions.Caption(UID_CODE, "lbl_USRDF_DATA"));
      this.objWebOption.Add("ZNUSRDFM.STAGEU_STATUS", this._Captions.Caption(UID_CODE, "lbl_STAGEU_STATUS"));
      this.objWebOption.Add("ZNUSRDFM.USRDF_NAME01", this._Captions.Caption(UID_CODE, "lbl_USRDF_NAME01"));
      // The lookup uses query code QDD02109A and the option list built above.
      this.objWebLookup.UGET_CODE = "QDD02109A";
      this.objWebLookup.Trans = Trans;
      this.objWebLookup.DbName = DbName;
      this.objWebLookup.XWebOption = objWebOption;
      this.oWindow.AddLookUp(objWebLookup);
      XOption objXOption = new XOption();
      objXOption.UID_CODE = UID_CODE;
      objXOption.Trans = Trans;

      // Processed only after every widget has been added to the form, then its Depends are
      // attached.
      XDepend objXDepend = new XDepend();
      objXDepend.UID_CODE = UID_CODE;
      objXDepend.Trans = Trans;
      
      // Processed after the fixed widgets; each row it yields becomes one custom widget.
      ZZCDF objZZCDF = new ZZCDF();
      objZZCDF.UID_CODE = UID_CODE;
      objZZCDF.Trans = Trans;

      oXForm = new XForm();
      oXForm.UID_CODE = UID_CODE;
      oXForm.DbName = DbName;
      
      // Each fixed widget gets a "Txt_" name and an Index on one scale (102000 for UID_CODE up to
      // 113000 for ACTIVE_BIT). The two key fields use STATUS_CODE "ADDNEW" and are compulsory;
      // the others use "ADDNEW,UPDATE" and are optional.
      this.objZNUSRDFM_UID_CODE.Name = "Txt_ZNUSRDFM_UID_CODE";
      this.objZNUSRDFM_UID_CODE.OnBlurEvents = "";
      this.objZNUSRDFM_UID_CODE.Length = 10;
      this.objZNUSRDFM_UID_CODE.Height = 0;
      this.objZNUSRDFM_UID_CODE.Decimal_Point = 0;
      this.objZNUSRDFM_UID_CODE.STATUS_CODE = "ADDNEW";
      this.objZNUSRDFM_UID_CODE.Compulsory = true;
      this.objZNUSRDFM_UID_CODE.Caption = this._Captions.Caption(UID_CODE, "lbl_UID_CODE");
      this.objZNUSRDFM_UID_CODE.COLSPAN = 1;
      this.objZNUSRDFM_UID_CODE.ROWSPAN = 1;
      this.objZNUSRDFM_UID_CODE.Index = 102000;
      this.objZNUSRDFM_UID_CODE.NEW_LINE = true;
      this.objZNUSRDFM_UID_CODE.NEW_CELL = true;
      this.objZNUSRDFM_UID_CODE.LINE_REVEAL = false;
      //---
      this.oXForm.AddObject(this.objZNUSRDFM_UID_CODE);
      // The browser is attached after the box is added to the form; it shares UGET_CODE BXD20019A
      // with the box.
      this.objZNUSRDFM_UID_CODE.Browser = this.objZNUSRDFM_UID_CODEBrw;
      this.objZNUSRDFM_UID_CODEBrw.UGET_CODE = "BXD20019A";
      this.objZNUSRDFM_UID_CODEBrw.Data_Viewer = "";
      // ACTIVE_FIELD names a column of ZUPRGHDM, not ZNUSRDFM.
      this.objZNUSRDFM_UID_CODEBrw.ACTIVE_FIELD = "ZUPRGHDM.UID_CODE";
      // Replaces the empty OnBlurEvents set above, so the RefreshData script for BXD20019A is the
      // value that stays.
      this.objZNUSRDFM_UID_CODE.OnBlurEvents = "RefreshData('BXD20019A','XREF','Txt_ZNUSRDFM_UID_CODE');";
      this.objZNUSRDFM_UID_CODE.UGET_CODE = "BXD20019A";
      
      this.objZNUSRDFM_USRDF_CODE.Name = "Txt_ZNUSRDFM_USRDF_CODE";
      this.objZNUSRDFM_USRDF_CODE.OnBlurEvents = "";
      this.objZNUSRDFM_USRDF_CODE.Length = 20;
      this.objZNUSRDFM_USRDF_CODE.Height = 0;
      this.objZNUSRDFM_USRDF_CODE.Decimal_Point = 0;
      this.objZNUSRDFM_USRDF_CODE.STATUS_CODE = "ADDNEW";
      this.objZNUSRDFM_USRDF_CODE.Compulsory = true;
      this.objZNUSRDFM_USRDF_CODE.Caption = this._Captions.Caption(UID_CODE, "lbl_USRDF_CODE");
      this.objZNUSRDFM_USRDF_CODE.COLSPAN = 1;
      this.objZNUSRDFM_USRDF_CODE.ROWSPAN = 1;
      this.objZNUSRDFM_USRDF_CODE.Index = 105000;
      this.objZNUSRDFM_USRDF_CODE.NEW_LINE = true;
      this.objZNUSRDFM_USRDF_CODE.NEW_CELL = true;
      this.objZNUSRDFM_USRDF_CODE.LINE_REVEAL = false;
      //---
      this.oXForm.AddObject(this.objZNUSRDFM_USRDF_CODE);
            
      this.objZNUSRDFM_USRDF_DATA.Name = "Txt_ZNUSRDFM_USRDF_DATA";
      this.objZNUSRDFM_USRDF_DATA.OnBlurEvents = "";
      this.objZNUSRDFM_USRDF_DATA.Length = 20;
      this.objZNUSRDFM_USRDF_DATA.Height = 0;
      this.objZNUSRDFM_USRDF_DATA.Decimal_Point = 0;
      this.objZNUSRDFM_USRDF_DATA.STATUS_CODE = "ADDNEW,UPDATE";
      this.objZNUSRDFM_USRDF_DATA.Compulsory = false;
      this.objZNUSRDFM_USRDF_DATA.Caption = this._Captions.Caption(UID_CODE, "lbl_USRDF_DATA");
      this.objZNUSRDFM_USRDF_DATA.COLSPAN = 1;
      this.objZNUSRDFM_USRDF_DATA.ROWSPAN = 1;
      this.objZNUSRDFM_USRDF_DATA.Index = 106000;
      this.objZNUSRDFM_USRDF_DATA.NEW_LINE = true;
      this.objZNUSRDFM_USRDF_DATA.NEW_CELL = true;
      this.objZNUSRDFM_USRDF_DATA.LINE_REVEAL = false;
      //---
      this.oXForm.AddObject(this.objZNUSRDFM_USRDF_DATA);
            
      this.objZNUSRDFM_STAGEU_STATUS.Name = "Txt_ZNUSRDFM_STAGEU_STATUS";
      this.objZNUSRDFM_STAGEU_STATUS.OnBlurEvents = "";
      this.objZNUSRDFM_STAGEU_STATUS.Length = 15;
      this.objZNUSRDFM_STAGEU_STATUS.Height = 0;
      this.objZNUSRDFM_STAGEU_STATUS.Decimal_Point = 0;
      this.objZNUSRDFM_STAGEU_STATUS.STATUS_CODE = "ADDNEW,UPDATE";
      this.objZNUSRDFM_STAGEU_STATUS.Compulsory = false;
      this.objZNUSRDFM_STAGEU_STATUS.Caption = this._Captions.Caption(UID_CODE, "lbl_STAGEU_STATUS");
      this.objZNUSRDFM_STAGEU_STATUS.COLSPAN = 1;
      this.objZNUSRDFM_STAGEU_STATUS.ROWSPAN = 1;
      this.objZNUSRDFM_STAGEU_STATUS.Index = 107000;
      this.objZNUSRDFM_STAGEU_STATUS.NEW_LINE = true;
      this.objZNUSRDFM_STAGEU_STATUS.NEW_CELL = true;
      this.objZNUSRDFM_STAGEU_STATUS.LINE_REVEAL = false;
      //---
      this.oXForm.AddObject(this.objZNUSRDFM_STAGEU_STATUS);
            
      this.objZNUSRDFM_USRDF_NAME01.Name = "Txt_ZNUSRDFM_USRDF_NAME01";
      this.objZNUSRDFM_USRDF_NAME01.OnBlurEvents = "";
      this.objZNUSRDFM_USRDF_NAME01.Length = 40;
      this.objZNUSRDFM_USRDF_NAME01.Height = 0;
      this.objZNUSRDFM_USRDF_NAME01.Decimal_Point = 0;
      this.objZNUSRDFM_USRDF_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
      this.objZNUSRDFM_USRDF_NAME01.Compulsory = false;
      this.objZNUSRDFM_USRDF_NAME01.Caption = this._Captions.Caption(UID_CODE, "lbl_USRDF_NAME01");
      this.objZNUSRDFM_USRDF_NAME01.COLSPAN = 1;
      this.objZNUSRDFM_USRDF_NAME01.ROWSPAN = 1;
      this.objZNUSRDFM_USRDF_NAME01.Index = 111000;
      this.objZNUSRDFM_USRDF_NAME01.NEW_LINE = true;
      this.objZNUSRDFM_USRDF_NAME01.NEW_CELL = true;
      this.objZNUSRDFM_USRDF_NAME01.LINE_REVEAL = false;
      //---
      this.oXForm.AddObject(this.objZNUSRDFM_USRDF_NAME01);
            
      this.objZNUSRDFM_ACTIVE_BIT.Name = "Txt_ZNUSRDFM_ACTIVE_BIT";
      this.objZNUSRDFM_ACTIVE_BIT.OnBlurEvents = "";
      // Length 0 for the checkbox, where the text boxes use 10 to 40.
      this.objZNUSRDFM_ACTIVE_BIT.Length = 0;
      this.objZNUSRDFM_ACTIVE_BIT.Height = 0;
      this.objZNUSRDFM_ACTIVE_BIT.Decimal_Point = 0;
      this.objZNUSRDFM_ACTIVE_BIT.STATUS_CODE = "ADDNEW,UPDATE";
      this.objZNUSRDFM_ACTIVE_BIT.Compulsory = false;
      this.objZNUSRDFM_ACTIVE_BIT.Caption = this._Captions.Caption(UID_CODE, "lbl_ACTIVE_BIT");
      this.objZNUSRDFM_ACTIVE_BIT.COLSPAN = 1;
      this.objZNUSRDFM_ACTIVE_BIT.ROWSPAN = 1;
      this.objZNUSRDFM_ACTIVE_BIT.Index = 113000;
      this.objZNUSRDFM_ACTIVE_BIT.NEW_LINE = true;
      this.objZNUSRDFM_ACTIVE_BIT.NEW_CELL = true;
      this.objZNUSRDFM_ACTIVE_BIT.LINE_REVEAL = false;
      //---
      this.oXForm.AddObject(this.objZNUSRDFM_ACTIVE_BIT);
      
      // For each custom-field row, CDF_TP_CODE chooses the widget: "D" gives a date box, "L" a
      // checkbox and "N" a float box. Any other value, including an empty one, gives a text box.
      objZZCDF.Process();
      foreach (VContexts oCDF in objZZCDF.ZZCDFS)
      {
        AComponent objWidget;

        if (oCDF.getValue("CDF_TP_CODE") == "D")
        {
          objWidget = new WebDateBox();          
        }
        else if (oCDF.getValue("CDF_TP_CODE") == "L")
        {
          objWidget = new WebCheckBox();          
        }
        else if (oCDF.getValue("CDF_TP_CODE") == "N")
        {
          objWidget = new WebFloatBox();          
        }
        else
        {
          objWidget = new WebTextBox();          
        }


        // Name is "Txt_CDF_" plus CDF_CODE. Length, decimals and STATUS_CODE come straight from
        // the row.
        objWidget.Name = "Txt_CDF_" + oCDF.getValue("CDF_CODE");
        objWidget.Length = oCDF.getInteger("CDF_LENGTH");
        // Height 1 here, while the fixed widgets use 0.
        objWidget.Height = 1;
        objWidget.Decimal_Point = oCDF.getInteger("DECIMAL_POINT");
        objWidget.STATUS_CODE = oCDF.getValue("STATUS_CODE");
        // Inverse of COLUMN_NULLABLE: a nullable column gives an optional widget.
        objWidget.Compulsory = !oCDF.getBoolean("COLUMN_NULLABLE");

        // A non-empty LABEL_ID is resolved through the caption table. Otherwise the row's
        // CDF_NAME01 is shown as is.
        if (oCDF.getValue("LABEL_ID") != "")
        {
          objWidget.Caption = this._Captions.Caption(UID_CODE, oCDF.getValue("LABEL_ID"));
        }
        else
        {
          objWidget.Caption = oCDF.getValue("CDF_NAME01");
        }

        objWidget.COLSPAN = 1;
        objWidget.ROWSPAN = 1;
        // ORDINAL is used as the Index, on the same scale as the fixed widgets' 102000 to 113000
        // values.
        objWidget.Index = oCDF.getInteger("ORDINAL");
        objWidget.NEW_LINE = true;
        objWidget.NEW_CELL = true;
        objWidget.LINE_REVEAL = false;
        
        _ZZCDFWidgets.Add(objWidget);
        oXForm.AddObject(objWidget);
      }
      // The security and audit captions are registered through AuthObject only when AccessRight
      // grants "SECURITY_CODE" to this logon id on UID_CODE.
      if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
      {
        // NEW_LINE is set true on the first caption of each pair (codes 1–2, 3–4, 5–6, right with
        // stage, add date and user, change date and user); USTAGE_CODE's is explicitly false.
        this.objZNUSRDFM_USECURITY_CODE1.NEW_LINE = true;
        this.objZNUSRDFM_USECURITY_CODE1.Name = "Txt_ZNUSRDFM_USECURITY_CODE1";
        this.objZNUSRDFM_USECURITY_CODE1.Caption = this._Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
        this.oXForm.AuthObject(this.objZNUSRDFM_USECURITY_CODE1);
        this.objZNUSRDFM_USECURITY_CODE2.Name = "Txt_ZNUSRDFM_USECURITY_CODE2";
        this.objZNUSRDFM_USECURITY_CODE2.Caption = this._Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
        this.oXForm.AuthObject(this.objZNUSRDFM_USECURITY_CODE2);
        this.objZNUSRDFM_USECURITY_CODE3.NEW_LINE = true;
        this.objZNUSRDFM_USECURITY_CODE3.Name = "Txt_ZNUSRDFM_USECURITY_CODE3";
        this.objZNUSRDFM_USECURITY_CODE3.Caption = this._Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
        this.oXForm.AuthObject(this.objZNUSRDFM_USECURITY_CODE3);
        this.objZNUSRDFM_USECURITY_CODE4.Name = "Txt_ZNUSRDFM_USECURITY_CODE4";
        this.objZNUSRDFM_USECURITY_CODE4.Caption = this._Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
        this.oXForm.AuthObject(this.objZNUSRDFM_USECURITY_CODE4);
        this.objZNUSRDFM_USECURITY_CODE5.NEW_LINE = true;
        this.objZNUSRDFM_USECURITY_CODE5.Name = "Txt_ZNUSRDFM_USECURITY_CODE5";
        this.objZNUSRDFM_USECURITY_CODE5.Caption = this._Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
        this.oXForm.AuthObject(this.objZNUSRDFM_USECURITY_CODE5);
        this.objZNUSRDFM_USECURITY_CODE6.Name = "Txt_ZNUSRDFM_USECURITY_CODE6";
        this.objZNUSRDFM_USECURITY_CODE6.Caption = this._Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
        this.oXForm.AuthObject(this.objZNUSRDFM_USECURITY_CODE6);
        this.objZNUSRDFM_USECURITY_RIGHT.NEW_LINE = true;
        this.objZNUSRDFM_USECURITY_RIGHT.Name = "Txt_ZNUSRDFM_USECURITY_RIGHT";
        this.objZNUSRDFM_USECURITY_RIGHT.Caption = this._Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
        this.oXForm.AuthObject(this.objZNUSRDFM_USECURITY_RIGHT);
        this.objZNUSRDFM_USTAGE_CODE.NEW_LINE = false;
        this.objZNUSRDFM_USTAGE_CODE.Name = "Txt_ZNUSRDFM_USTAGE_CODE";
        this.objZNUSRDFM_USTAGE_CODE.Caption = this._Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
        this.oXForm.AuthObject(this.objZNUSRDFM_USTAGE_CODE);
        this.objZNUSRDFM_UZADD_DATE.NEW_LINE = true;
        this.objZNUSRDFM_UZADD_DATE.Name = "Txt_ZNUSRDFM_UZADD_DATE";
        this.objZNUSRDFM_UZADD_DATE.Caption = this._Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
        this.oXForm.AuthObject(this.objZNUSRDFM_UZADD_DATE);
        this.objZNUSRDFM_UZADD_USER.Name = "Txt_ZNUSRDFM_UZADD_USER";
        this.objZNUSRDFM_UZADD_USER.Caption = this._Captions.Caption(UID_CODE, "lbl_UZADD_USER");
        this.oXForm.AuthObject(this.objZNUSRDFM_UZADD_USER);
        this.objZNUSRDFM_UZCHG_DATE.NEW_LINE = true;
        this.objZNUSRDFM_UZCHG_DATE.Name = "Txt_ZNUSRDFM_UZCHG_DATE";
        this.objZNUSRDFM_UZCHG_DATE.Caption = this._Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
        this.oXForm.AuthObject(this.objZNUSRDFM_UZCHG_DATE);
        this.objZNUSRDFM_UZCHG_USER.Name = "Txt_ZNUSRDFM_UZCHG_USER";
        this.objZNUSRDFM_UZCHG_USER.Caption = this._Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
        this.oXForm.AuthObject(this.objZNUSRDFM_UZCHG_USER);
      }
      // Added with Index 102002, just after UID_CODE's 102000, and hidden by STATUS_CODE.
      this.objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
      this.objDATA_VFS_UXDIR_CODE.Caption = this._Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
      this.objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
      this.objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
      this.objDATA_VFS_UXDIR_CODE.Index = 102002;
      this.objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
      this.oXForm.AddObject(this.objDATA_VFS_UXDIR_CODE);
      this.objZNUSRDFM_XUID_CODE.NEW_LINE = true;
      this.objZNUSRDFM_XUID_CODE.Name = "Txt_ZNUSRDFM_XUID_CODE";
      this.objZNUSRDFM_XUID_CODE.Caption = this._Captions.Caption(UID_CODE, "lbl_XUID_CODE");
      this.objZNUSRDFM_XUID_CODE.Text = "UID02109A";
      this.oXForm.AuthObject(this.objZNUSRDFM_XUID_CODE);
      this._Captions.Caption(UID_CODE, "lbl_XUID_CODE");
      
      // Runs after every widget, including the custom and caption ones, has been registered.
      objXDepend.Process();

      //add depend by UID
      this.oXForm.AddXDepend(objXDepend.Depends);
      // The form is added to the window only once it is complete.
      this.oWindow.AddWebForm(oXForm);
      
      // The grid panel's OnInit runs after its codes and page size are set but before WxfLook_Up.
      _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;

      this._WebCellsPanel.Name = "Wxf";
      this._WebCellsPanel.UID_CODE = UID_CODE;
      this._WebCellsPanel.USQL_CODE = "QID02109A";
      this._WebCellsPanel.STATUS_CODE = "VIEW";
      this._WebCellsPanel.IsRender = true;
      this._WebCellsPanel.PageSize = 15;
      this._WebCellsPanel.OnInit(objHttpContext);
      this._WebCellsPanel.WxfLook_Up = true;      
      // USQL_CODE was set just above; the panel is added to the window only when it is non-empty.
      if (_WebCellsPanel.USQL_CODE != "")
      {
        this.oWindow.AddWxfPanel(_WebCellsPanel);
      }
      // DbName is set before the window's OnInit, which is the last step.
      this.oWindow.DbName = this.DbName;
      this.oWindow.OnInit(objHttpContext);
    }

    /// <summary>
    /// Requires OnInit. It publishes the grid panel's view status and the current stage into panel
    /// "UID02109A" and builds the toolbar from "UPDATE;" and DATA_STATUS. It then pushes the view
    /// status and stage into the status store, window and grid panel, and renders the window.
    /// </summary>
    public void Render(HtmlTextWriter objTextWriter)
    {      
      // VIEW_STATUS is read from the grid panel, which has already run its OnInit.
      this.objWebPanels.setValue("UID02109A", "view_status", this._WebCellsPanel.VIEW_STATUS);
      this.objWebPanels["UID02109A", "stage"] = ZZVIEW_STAGEU_CODE;

      // The toolbar's buttons depend on DATA_STATUS at the moment Render runs.
      dbToolbar oToolbar = new dbToolbar();
      oToolbar.BTNS_CODE = "UPDATE;";
      oToolbar.UID_CODE = this.UID_CODE;
      oToolbar.Trans = this.Trans;
      oToolbar.DATA_STATUS = this.DATA_STATUS;
      oToolbar.Process();
      this.objWebBTNS = oToolbar.XWebBTNS;      

      //fun button
      ZZBTNS objZZBTNS = new ZZBTNS();
      objZZBTNS.BTNS_CODE = "UID02109A_FUNS;Basic_VFS";
      objZZBTNS.UID_CODE = this.UID_CODE;
      objZZBTNS.BTN_CLASS_CODE = "FUNS";
      objZZBTNS.Trans = this.Trans;
      objZZBTNS.Process();
      if (objZZBTNS.BTNS != null)
      {                
        
      }

      //print button
      ZZBTNS oPrint = new ZZBTNS();
      oPrint.BTNS_CODE = "ADVANCE;UID02109A";
      oPrint.UID_CODE = this.UID_CODE;
      oPrint.BTN_CLASS_CODE = "PRINT";
      oPrint.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
      oPrint.Trans = Trans;
      oPrint.Process();
      if (oPrint.BTNS != null)
      {        
        
      }
      
      this.oWindow.AddToolBar(this.objWebBTNS);
      // Shown in the stage caption; getValue never sets it.
      this.objZNUSRDFM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;

      // Written back so the next request's OnInit reads these values again.
      _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
      _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;

      this.oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
      this.oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            
      // The grid panel receives Trans again, plus the view status and stage, just before
      // rendering.
      _WebCellsPanel.Trans = Trans;
      _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
      _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
      
      // The window receives the status store, form code, an empty template, Trans and Exceptions
      // immediately before it renders.
      this.oWindow.WindowsStatus = _STATUS_DATA;
      this.oWindow.UID_CODE = "UID02109A";
      this.oWindow.Template = "";
      this.oWindow.Trans = Trans;
      this.oWindow.Exceptions = Exceptions;
      
      this.oWindow.Render(objTextWriter);

    }
        
    public UID02109AE Entity
    {
      get { return _UID02109AEntity; }
      set { _UID02109AEntity = value; }
    }
    
    /// <summary>
    /// Setting this before OnInit has no lasting effect, because OnInit replaces the panels.
    /// </summary>
    public WebPanels ZZPanels
    {
      get { return objWebPanels; }
      set { objWebPanels = value; }
    }

    /// <summary>
    /// Assigned in OnInit from ZZGeneral.DbName, so any earlier value is overwritten.
    /// </summary>
    public string DbName
    {
      get { return _DbName; }
      set { _DbName = value; }
    }
    /// <summary>
    /// Loaded from the status store in OnInit; used to resolve the logon id and language and given
    /// to the converter and window.
    /// </summary>
    public string ZZLiveBlock
    {
      get { return _ZZLiveBlock; }
      set { _ZZLiveBlock = value; }
    }
        
    /// <summary>
    /// Set in OnInit from the live-management singleton and used in the permission check.
    /// </summary>
    public string ZZLOGON_ID
    {
      get { return _ZZLOGON_ID; }
      set { _ZZLOGON_ID = value; }
    }

    /// <summary>
    /// This and the event status, stage and arguments are loaded from the status store in OnInit.
    /// </summary>
    public string ZZEventOpts
    {
      get { return _ZZEventOpts; }
      set { _ZZEventOpts = value; }
    }

    public string ZZVIEW_STATUS_CODE
    {
      get { return _ZZVIEW_STATUS_CODE; }
      set { _ZZVIEW_STATUS_CODE = value; }
    }
    
    public string ZZVIEW_STAGEU_CODE
    {
      get { return _ZZVIEW_STAGEU_CODE; }
      set { _ZZVIEW_STAGEU_CODE = value; }
    }
    
    public string ZZEventStatus
    {
      get { return _ZZEventStatus; }
      set { _ZZEventStatus = value; }
    }

    public string ZZEventStage
    {
      get { return _ZZEventStage; }
      set { _ZZEventStage = value; }
    }

    public string ZZEventArgs
    {
      get { return _ZZEventArgs; }
      set { _ZZEventArgs = value; }
    }

    /// <summary>
    /// Taken from the status store, falling back to the live-management lookup when empty; passed
    /// to the window.
    /// </summary>
    public string LOGON_LANG
    {
      get { return _LOGON_LANG; }
      set { _LOGON_LANG = value; }
    }

    //>:IXLELIN EDITION IF 

    public string ATVT_CODE
    {
      get { return _ATVT_CODE; }
      set { _ATVT_CODE = value; }
    }

    //<:IXLELIN EDITION ENDIF

    public string DATA_STATUS
    {
      // Read by Render when it builds the toolbar; defaults to "NONE".
      get { return _DATA_STATUS; }
      set { _DATA_STATUS = value; }
    }

    
  }
}
