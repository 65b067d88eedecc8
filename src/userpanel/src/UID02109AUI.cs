/*
 * Runs the ZNUSRDFM page by linking the view UID02109AV, the manager UID02109AM and a
 * StreamContext transaction. OnInit copies the database name, event arguments, view status and
 * logon id out of the view first. Process then opens a writeable transaction, gives it to the
 * manager, initializes the manager and calls base.Process. Each handler calls one manager method
 * and gets back an entity. Only when that entity's Exceptions list is empty does the handler
 * commit (OnRetrieve and OnUserDef excepted) and copy the entity, event status and stage into the
 * view. Render pulls values from the view, then draws it.
 */
namespace Ixlelin.UserPanel
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using Dot.StreamObject;

    using Ixlelin.Framework;
    using Ixlelin.Framework.UI;
    using Ixlelin.Framework.Util;
    using Ixlelin.Framework.Business;

    public class UID02109AUI : BaseAction
    {
	    /// <summary>
	    /// Source name passed to every ZZTrace call in this class.
	    /// </summary>
	    private const string ZFILE_NAME = "UID02109AC";

        private const string IXLELIN_EDITION = "MIN";

        private XEventArgs _XEventArgs;
	    private UID02109AM _UID02109AM;
		 /// <summary>
		 /// Lookup text and the chosen column. LOOKUP reads them and ACTIVETAB writes them back
		 /// from the saved panel context.
		 /// </summary>
		 private Ixlelin.Framework.UI.WebLookup objWebLookup;
		 private Ixlelin.Framework.UI.WebOption objWebOption;
	    private Ixlelin.Framework.UI.WebCellsPanel oWebWxfPanel;

	    private ZZCaptions _Captions;
	    private UID02109AV _UID02109AV;
	    

        public UID02109AUI() : base()
        { 
		    _XEventArgs = new XEventArgs();
		    _UID02109AM = new UID02109AM();
		    objWebLookup = new Ixlelin.Framework.UI.WebLookup();
			 objWebOption = new Ixlelin.Framework.UI.WebOption();
		    oWebWxfPanel = new Ixlelin.Framework.UI.WebCellsPanel();

		    _Captions = new ZZCaptions();
		    _UID02109AV = new UID02109AV();
        }

#region EVENTS PROCESSING

        /// <summary>
        /// Builds the search arguments for cDefined_Code, adjusts the view's entity, and calls
        /// Retrieves. The view's entity is replaced only by a "Verified" result.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
	    {
		    _XEventArgs.UDEF_CODE = cDefined_Code;

		    UID02109AE oUID02109AE = _UID02109AV.Entity;
		    // The lookup text and column are saved in the "UID02109A" panel context so that
		    // ACTIVETAB can put them back into the controls.
		    if(cDefined_Code == "LOOKUP")
		    {
			    if(objWebOption.Text != "")
				    {
					    if(objWebOption.Text != "ZZLOOKUP_ANY_COLUMN")
					    {
						    _UID02109AV.ZZPanels["UID02109A","lookup"] = objWebLookup.Text;
						    _UID02109AV.ZZPanels["UID02109A","column"] = objWebOption.Text;
						    _XEventArgs.Data[objWebOption.Text] = objWebLookup.Text;
					    } else {
							    // ZZLOOKUP_ANY_COLUMN sets the same lookup text as a filter on
							    // each of five columns. With text "AB", Data["ZNUSRDFM.UID_CODE"]
							    // through Data["ZNUSRDFM.USRDF_NAME01"] all become "AB". The
							    // leading ';' gives an empty first piece, which RemoveEmptyEntries
							    // drops.
							    string xDefaultOptions = "";
							    xDefaultOptions += ";ZNUSRDFM.UID_CODE";
							    xDefaultOptions += ";ZNUSRDFM.USRDF_CODE";
							    xDefaultOptions += ";ZNUSRDFM.USRDF_DATA";
							    xDefaultOptions += ";ZNUSRDFM.STAGEU_STATUS";
							    xDefaultOptions += ";ZNUSRDFM.USRDF_NAME01";
						    _UID02109AV.ZZPanels["UID02109A","lookup"] = objWebLookup.Text;
						    _UID02109AV.ZZPanels["UID02109A","column"] = "ZZLOOKUP_ANY_COLUMN";
						    foreach(string xColumn in xDefaultOptions.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries))
							    _XEventArgs.Data[xColumn] = objWebLookup.Text;
					    }
				    }
			    else
				    {
					    // With no column chosen, the lookup text is stored as both lookup and
					    // column, and no Data filter is added.
					    _UID02109AV.ZZPanels["UID02109A","lookup"] = objWebLookup.Text;
					    _UID02109AV.ZZPanels["UID02109A","column"] = objWebLookup.Text;
				    }
       
		    }
			 else if(cDefined_Code == "PICKUP")
               {
                     // Reads key pairs from ZZEventOpts in the PK_DATA format: pairs separated by
                     // '|', each decoded from Base64 and split at '='.
                     Spliter oSpliter = new Spliter(_UID02109AV.ZZEventOpts);
                     oSpliter.Separator = '|';
                     oSpliter.Separatorb = '=';
                     oSpliter.DecodeBase64 = true;
                     oSpliter.Split();
   
                     oUID02109AE.UID_CODE = oSpliter["UID_CODE"];
                     oUID02109AE.USRDF_CODE = oSpliter["USRDF_CODE"];
               }
               else if(cDefined_Code == "ACTIVETAB")
               {  
                     // Restores the lookup controls, event stage and panel view status saved under
                     // "UID02109A".
                     objWebLookup.Text=_UID02109AV.ZZPanels["UID02109A","lookup"];
                     objWebOption.Text=_UID02109AV.ZZPanels["UID02109A","column"];
                     _UID02109AV.ZZEventStage=_UID02109AV.ZZPanels["UID02109A","stage"];
                     oWebWxfPanel.VIEW_STATUS=_UID02109AV.ZZPanels.getVContexts("UID02109A","view_status");
                     
                     oUID02109AE.UID_CODE = _UID02109AV.ZZPanels["UID02604A","XUID_CODE"];
               }
		    // Whatever the code, UID_CODE is set from the UID02604A panel's XUID_CODE value before
		    // the search runs.
		    oUID02109AE.UID_CODE = _UID02109AV.ZZPanels["UID02604A","XUID_CODE"];

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");

		    UID02109AE nUID02109AE = _UID02109AM.Retrieves(_XEventArgs, oUID02109AE);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + nUID02109AE.DATA_STATUS_CODE);

            foreach(LogisticException lx in nUID02109AE.Exceptions)
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + lx.Name + " - " + lx.Logistic + " - " + lx.Refx);

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + nUID02109AE.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, nUID02109AE.UID_CODE);
            ZZTrace.Debug(ZFILE_NAME, nUID02109AE.USRDF_CODE);
            
			    // A result that is not "Verified" leaves the view's previous entity, status and
			    // stage as they were.
			    if(cDefined_Code == "LOOKUP")
			    {
				    if(nUID02109AE.DATA_STATUS_CODE == "Verified")
				    {
					    _UID02109AV.Entity = nUID02109AE;
					    _UID02109AV.ZZVIEW_STATUS_CODE = _UID02109AV.ZZEventStatus;
						
					    _UID02109AV.ZZVIEW_STAGEU_CODE = _UID02109AV.ZZEventStage;
				    }
			    }
				 else
				 {
					 if(nUID02109AE.DATA_STATUS_CODE == "Verified")
				    {
					    _UID02109AV.Entity = nUID02109AE;
					    _UID02109AV.ZZVIEW_STATUS_CODE = _UID02109AV.ZZEventStatus;
						
					    _UID02109AV.ZZVIEW_STAGEU_CODE = _UID02109AV.ZZEventStage;
				    }
				 }	
			  // Exceptions are copied whether or not the result was verified.
			  _UID02109AV.Exceptions = nUID02109AE.Exceptions;
	    }

	    /// <summary>
	    /// Same pattern as OnUpdate and OnAddNew: commit and refresh the view only when Default
	    /// returned no exceptions.
	    /// </summary>
	    public override void OnDefault()
	    {
		    UID02109AE nUID02109AE = null;
		    nUID02109AE = _UID02109AM.Default(_UID02109AV.Entity);
		    if(nUID02109AE.Exceptions.Count == 0)
		    {
			    base.Trans.Commit();
			    _UID02109AV.Entity = nUID02109AE;
			    _UID02109AV.ZZVIEW_STATUS_CODE = _UID02109AV.ZZEventStatus;
				 _UID02109AV.ZZVIEW_STAGEU_CODE = _UID02109AV.ZZEventStage;
		    }
		    _UID02109AV.Exceptions = nUID02109AE.Exceptions;
	    }

	    /// <summary>
	    /// If Update returns exceptions, there is no commit and the view keeps the entity it had.
	    /// Process's finally still closes the transaction.
	    /// </summary>
	    public override void OnUpdate()
	    {
		    UID02109AE nUID02109AE = null;
		    nUID02109AE = _UID02109AM.Update(_UID02109AV.Entity);


            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + nUID02109AE.DATA_STATUS_CODE);

            foreach (LogisticException lx in nUID02109AE.Exceptions)
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + lx.Name + " - " + lx.Logistic + " - " + lx.Refx);

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + nUID02109AE.Exceptions.Count);

		    if(nUID02109AE.Exceptions.Count == 0)
		    {
			    base.Trans.Commit();
			    _UID02109AV.Entity = nUID02109AE;
			    _UID02109AV.ZZVIEW_STATUS_CODE = _UID02109AV.ZZEventStatus;
				 _UID02109AV.ZZVIEW_STAGEU_CODE = _UID02109AV.ZZEventStage;
		    }
		    _UID02109AV.Exceptions = nUID02109AE.Exceptions;
	    }

	    public override void OnAddNew()
	    {
		    UID02109AE nUID02109AE = null;

		    nUID02109AE = _UID02109AM.AddNew(_UID02109AV.Entity);


            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + nUID02109AE.DATA_STATUS_CODE);

            foreach (LogisticException lx in nUID02109AE.Exceptions)
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + lx.Name + " - " + lx.Logistic + " - " + lx.Refx);

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + nUID02109AE.Exceptions.Count);

		    if(nUID02109AE.Exceptions.Count == 0)
		    {
			    base.Trans.Commit();
			    _UID02109AV.Entity = nUID02109AE;
			    _UID02109AV.ZZVIEW_STATUS_CODE = _UID02109AV.ZZEventStatus;
			    _UID02109AV.ZZVIEW_STAGEU_CODE = _UID02109AV.ZZEventStage;
		    }
		    _UID02109AV.Exceptions = nUID02109AE.Exceptions;
	    }

	    /// <summary>
	    /// After a clean delete and commit, OnRetrieve("NEXT") reloads the view. "NEXT" matches
	    /// none of the named branches, so only the XUID_CODE key and the "Verified" check apply.
	    /// The Delete result's exceptions then replace any the retrieve set.
	    /// </summary>
	    public override void OnDelete()
	    {
		    UID02109AE nUID02109AE = null;
		    nUID02109AE = _UID02109AM.Delete(_UID02109AV.Entity);
		    if(nUID02109AE.Exceptions.Count == 0)
		    {
			    base.Trans.Commit();
			    OnRetrieve("NEXT");
			    _UID02109AV.ZZVIEW_STATUS_CODE = _UID02109AV.ZZEventStatus;
				 _UID02109AV.ZZVIEW_STAGEU_CODE = _UID02109AV.ZZEventStage;
		    }
		    _UID02109AV.Exceptions = nUID02109AE.Exceptions;
	    }

	    /// <summary>
	    /// Sends the action, defined code, current view status and sender "UID02109A" to
	    /// UserDefine. Unlike Default, Update, AddNew and Delete, this handler never calls Commit.
	    /// </summary>
	    public override void OnUserDef(string cAction_Code, string cDefined_Code)
	    {
		    _XEventArgs.UDEF_CODE = cDefined_Code;
		    _XEventArgs.Events = cAction_Code;
		    _XEventArgs.STATUS_CODE = _UID02109AV.ZZVIEW_STATUS_CODE;
		    _XEventArgs.Sender = "UID02109A";
		
		    UID02109AE nUID02109AE = _UID02109AM.UserDefine(_XEventArgs, _UID02109AV.Entity);
		    if(nUID02109AE.Exceptions.Count == 0)
		    {
			    _UID02109AV.Entity = nUID02109AE;
			    _UID02109AV.ZZVIEW_STATUS_CODE = _UID02109AV.ZZEventStatus;
				 _UID02109AV.ZZVIEW_STAGEU_CODE = _UID02109AV.ZZEventStage;
			    
			    ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
		    }
		    _UID02109AV.Exceptions = nUID02109AE.Exceptions;
	    }

	    /// <summary>
	    /// The transaction must exist and be given to the manager before Initialize and
	    /// base.Process run. A LogisticException is added to the view as it is; any other exception
	    /// is wrapped as "SystemError" with its message. Both paths try RollBack: a rollback
	    /// failure is traced in the first case and ignored in the second. Close runs in every case.
	    /// </summary>
	    public override void Process()
	    {
		    try
		    {
			    base.Trans = new StreamContext(base.DbName);
			    base.Trans.Writeable = true;
			    
			    _UID02109AM.Trans = base.Trans;
                _UID02109AM.ZZLiveBlock = _UID02109AV.ZZLiveBlock;
			    _UID02109AM.Initialize();
			    base.Process();
			    ZZTrace.Debug(ZFILE_NAME, "Process");
		    }
		    catch(LogisticException le)
		    {
			    _UID02109AV.Exceptions.Add(le);
			    ZZTrace.Error(ZFILE_NAME, le);
			    
			    try {
				    base.Trans.RollBack();
			    }
				    catch(Exception e) {
				    ZZTrace.Error(ZFILE_NAME, e);
			    }
		    }
		    catch(Exception e)
		    {
			    _UID02109AV.Exceptions.Add(new LogisticException("UID02109A", "SystemError", e.Message));
			    ZZTrace.Error(ZFILE_NAME, e);

			    try {
				    base.Trans.RollBack();
			    } 
				    catch(Exception) {
			    }
		    }
		    finally
		    {
			    base.Trans.Close();
			    ZZTrace.Debug(ZFILE_NAME, "Finally");
		    }
	    }
        /// <summary>
        /// The view must be initialized from the HttpContext first, because every value copied here
        /// is read from it. setValue is called last.
        /// </summary>
        public override void OnInit(HttpContext objHttpContext)
	    {
		    _UID02109AV.OnInit(objHttpContext);
		    
		    base.DbName  = _UID02109AV.DbName;
		    base.ZZEventArgs    = _UID02109AV.ZZEventArgs;
		    base.ZZVIEW_STATUS_CODE   = _UID02109AV.ZZVIEW_STATUS_CODE;
			
		    _UID02109AM.ZZLOGON_ID = _UID02109AV.ZZLOGON_ID;

			_UID02109AV.setValue();
	    }

	    /// <summary>
	    /// getValue runs before Render, so the view reads its values before it draws.
	    /// </summary>
	    public override void Render(System.Web.UI.HtmlTextWriter objTextWriter)
	    {
		    _UID02109AV.getValue();
		    _UID02109AV.Render(objTextWriter);
	    }
#endregion
    }
}
