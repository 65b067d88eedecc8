/*
 * Business logic for records in table ZNUSRDFM, keyed by UID_CODE and USRDF_CODE, covering
 * defaults, validation, a grid search, single-record navigation, insert, update and delete.
 * Initialize copies the base-class transaction, live block and logon id into the helper objects,
 * so it must run before any other method that touches the database. Search, Retrieves, AddNew,
 * Update and Delete first check a document right for "UID02109A" and report problems by adding
 * LogisticException items to the entity's Exceptions list rather than throwing. AddNew and Update
 * run Verify first and stop if it added any exception. Retrieves, Update and Delete only see rows
 * whose LOGON_ID is "Everyone" and ROLE_CODE is "UXDefault".
 */
using System;
using System.Web;
using System.Collections.Generic;
using Ixlelin.Entity;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
public class UID02109AM : BLogic
{
    /// <summary>
    /// Used as the source tag for the trace line written in Retrieves.
    /// </summary>
    const string ZFILE_NAME = "UID02109AM";
    const string IXLELIN_EDITION = "MIN";

    /// <summary>
    /// These three fields are shared working state: Verify, Update and Delete each overwrite them
    /// on every call, and Retrieves reassigns objCondition, so nothing carries over between calls.
    /// </summary>
    private CriteriaRetrieve        objRetrieveEntity;
    private List<EntityObject>      objEntityContainer;
    private Condition               objCondition;
    private ZZDefault               objDefault          = new ZZDefault();
    /// <summary>
    /// TABLE_NAME is shared state: Initialize sets it to ZNUSRDFM, Verify switches it to ZUPRGHDM
    /// for one lookup and puts it back, and AddNew sets it again before reading ACCESS_AUTH.
    /// </summary>
    private ZZDataPermission        _DataPermission     = new ZZDataPermission();
    private ZZDocsPermission        _DocsPermission     = new ZZDocsPermission();
    private ZZSetting               _Setting            = new ZZSetting();
    private XConvert                _Convert            = new XConvert();

    public UID02109AM()	
    {
        // The UID code is set here, so objDefault already has it before Initialize supplies the
        // transaction.
        objDefault.UID_CODE   = "UID02109A";
    }

    /// <summary>
    /// Must be called after the base-class ZZLiveBlock, Trans and ZZLOGON_ID are set; each helper
    /// keeps the values it is given here. DataAccessRight runs once here for ZNUSRDFM, and AddNew
    /// runs it again before reading ACCESS_AUTH.
    /// </summary>
    public void Initialize()
    {
        objDefault.ZZLiveBlock = ZZLiveBlock;
        objDefault.Trans       = Trans;
        objDefault.ZZLOGON_ID  = ZZLOGON_ID;

        _Convert.ZZLiveBlock = ZZLiveBlock;
        _Convert.Trans       = Trans;

        _DataPermission.ZZLiveBlock     = ZZLiveBlock;
        _DataPermission.Trans           = Trans;
        _DataPermission.TABLE_NAME      = "ZNUSRDFM";
        _DataPermission.ZZLOGON_ID      = ZZLOGON_ID;
        _DataPermission.DataAccessRight();

        _DocsPermission.ZZLiveBlock = ZZLiveBlock;
        _DocsPermission.Trans       = Trans;

        _Setting.ZZLOGON_ID         = ZZLOGON_ID;
        _Setting.Trans              = Trans;
    }

    public UID02109AE Verify(UID02109AE _Entity)
    {
        // Trim runs before the emptiness checks, so a code that is only spaces is reported as
        // DataMiss, while a null code throws NullReferenceException here.
        _Entity.UID_CODE = _Entity.UID_CODE.Trim();
        _Entity.USRDF_CODE = _Entity.USRDF_CODE.Trim();
        if (Util.IsNullOrEmpty(_Entity.UID_CODE))
        {
            _Entity.Exceptions.Add(new LogisticException("UID_CODE","DataMiss",""));
        }
        if (Util.IsNullOrEmpty(_Entity.USRDF_CODE))
        {
            _Entity.Exceptions.Add(new LogisticException("USRDF_CODE","DataMiss",""));
        }
        // The UID_CODE lookup runs only when a code is present, so a missing code yields one
        // DataMiss and no extra DataNotFd.
        if (!Util.IsNullOrEmpty(_Entity.UID_CODE)) 
        {
            objRetrieveEntity       = new CriteriaRetrieve(typeof(ZUPRGHDMEntity));
            objRetrieveEntity.Top   = 1;
            objCondition            = objRetrieveEntity.NewCondition();
            objCondition.Equals("UID_CODE", _Entity.UID_CODE);
            // The permission condition is built for ZUPRGHDM, then TABLE_NAME goes back to
            // ZNUSRDFM so later calls on this object filter the right table; the condition is
            // already attached before the restore.
            _DataPermission.TABLE_NAME = "ZUPRGHDM";
            _DataPermission.AccessCondition(objCondition);
            _DataPermission.TABLE_NAME = "ZNUSRDFM";
            objEntityContainer      = Trans.RetrieveEntitys(objRetrieveEntity);
           
            // Both a missing row and a row that is not Verified give DataNotFd carrying the
            // entered code; on success the code is replaced by the stored value.
            if(objEntityContainer.Count == 0)
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE","DataNotFd", _Entity.UID_CODE));
            } else
            {
                ZUPRGHDMEntity objEntity = (ZUPRGHDMEntity)objEntityContainer[0];
                if(objEntity.Verified)
                {
                    _Entity.UID_CODE                       = objEntity.UID_CODE;
                } else
                {
                    _Entity.Exceptions.Add(new LogisticException("UID_CODE","DataNotFd", _Entity.UID_CODE));
                }
            }
        }
        return _Entity;
    }

    /// <summary>
    /// Each item is handled by the single-entity Verify, which changes and returns the same
    /// instance, so the returned list holds the input entities in their original order.
    /// </summary>
    public List<UID02109AE> Verify(List<UID02109AE> _Entitys)
    {
        List<UID02109AE> oEntitys = new List<UID02109AE>();
        foreach(UID02109AE _Entity in _Entitys)
        {
            oEntitys.Add(Verify(_Entity));
        }
        return oEntitys;
    }

    /// <summary>
    /// Each of the five editable fields is replaced by whatever objDefault.getDefault returns for
    /// that column name, given the field's current value.
    /// </summary>
    public UID02109AE Default(UID02109AE _Entity)
    {
        _Entity.USRDF_CODE = objDefault.getDefault("USRDF_CODE", _Entity.USRDF_CODE);
        _Entity.USRDF_DATA = objDefault.getDefault("USRDF_DATA", _Entity.USRDF_DATA);
        _Entity.STAGEU_STATUS = objDefault.getDefault("STAGEU_STATUS", _Entity.STAGEU_STATUS);
        _Entity.USRDF_NAME01 = objDefault.getDefault("USRDF_NAME01", _Entity.USRDF_NAME01);
        _Entity.ACTIVE_BIT = objDefault.getDefault("ACTIVE_BIT", _Entity.ACTIVE_BIT);
        return _Entity;
    }

    public List<UID02109AE> Default(List<UID02109AE> _Entitys)
    {
        List<UID02109AE> oEntitys = new List<UID02109AE>();
        foreach(UID02109AE _Entity in _Entitys)
        {
            oEntitys.Add(Default(_Entity));
        }
        return oEntitys;
    }

    /// <summary>
    /// Builds a grid of rows for the query "QID02109A" into a Wxf and returns it on the entity.
    /// </summary>
    public UID02109AE Search(XEventArgs objEventArgs, UID02109AE _Entity)
    {
        if (!_DocsPermission.AccessRight("UID02109A",ZZLOGON_ID, "ACCESS")) {
            _Entity.Exceptions.Add(new LogisticException("UID02109A", "NotAccessRight", ""));
            return _Entity;
        }

        ZZSQLStatement oQStatement              = new ZZSQLStatement();
        oQStatement.Trans                       = Trans;
        oQStatement.UID_CODE                    = "UID02109A";
        oQStatement.ZZLiveBlock                 = ZZLiveBlock;
        // Restrict is one more than the requested Top, so with Top 20 the statement and the
        // QueryRows may return up to 21 rows.
        oQStatement.Restrict                    = objEventArgs.Top + 1;
        oQStatement.Process("QID02109A");

        ZZQLite oQLite                          = oQStatement.oZZQLite;
        // Three column/value pairs taken from the event data become extra where clauses before
        // Make builds the final SQL text.
        oQLite.AddXWhereClause("", objEventArgs.Data["ColumnName1"], objEventArgs.Data["Value1"]);
        oQLite.AddXWhereClause("", objEventArgs.Data["ColumnName2"], objEventArgs.Data["Value2"]);
        oQLite.AddXWhereClause("", objEventArgs.Data["ColumnName3"], objEventArgs.Data["Value3"]);
        oQLite.Make();
        Int32       iColumn = 0;
        QueryRows   oDataSet = new QueryRows(Trans);
        oDataSet.CommandText = oQLite.SQLStatement;
        oDataSet.Top = oQStatement.Restrict;
        oDataSet.Open();
        Wxf oXF                                 = new Wxf();
        // Every column must be declared between XDeclareStart and XDeclareFinal, before any row is
        // added.
        oXF.XDeclareStart();
        foreach(AttributeMapping oField in oQLite.AttributeMappings) {
            oXF.XDeclare(oField);
        }
        oXF.XDeclareFinal();

        ZZCOLUMN oCOLUMN = new ZZCOLUMN();
        oCOLUMN.Trans = Trans;
 
        // Update and MoveNext run at the end of each pass, so each row is stored in the Wxf before
        // the cursor moves on.
        for(;!oDataSet.EOF; oXF.Update(), oDataSet.MoveNext())
        {
            string sPrimaryKey = "";
            oXF.AddNew();
            iColumn = 0;
            // iColumn pairs each attribute mapping with the dataset column at the same position,
            // so the mapping order must match the column order of the SQL.
            foreach(AttributeMapping oField in oQLite.AttributeMappings) {
                Object oValue   = oDataSet[iColumn];
                oXF[oField.Name]= oValue;
                // Column metadata is loaded per field to see whether it is part of the primary
                // key. With key columns A=1 and B=x, PK_DATA becomes Base64("A=1") + "|" +
                // Base64("B=x"); with no key columns it stays empty.
                oCOLUMN.getDefault(oField.TableName, oField.ColumnName);
                if(oCOLUMN.PK_COLUMN_BIT) {
                     if(sPrimaryKey != "") 	{
                        sPrimaryKey += "|";	
                     }
                     sPrimaryKey += ZZGeneral.Base64Encoder(oField.ColumnName + "=" + oValue);
                }
                iColumn += 1;
            }
            oXF.PK_DATA = sPrimaryKey;
        }
        oDataSet.Close();
        _Entity.Wxf                             = oXF;
        return _Entity;
    }

    /// <summary>
    /// Loads one record into the entity, chosen by the navigation mode in UDEF_CODE, and only the
    /// first row returned is used.
    /// </summary>
    public UID02109AE Retrieves(XEventArgs objEventArgs, UID02109AE _Entity)
    {
        if (!_DocsPermission.AccessRight("UID02109A",ZZLOGON_ID, "ACCESS")) {
            _Entity.Exceptions.Add(new LogisticException("UID02109A", "NotAccessRight", ""));
            return _Entity;
        }

        CriteriaRetrieve objRetrieveEntity      = new CriteriaRetrieve(typeof(ZNUSRDFMEntity));
        objRetrieveEntity.Top                   = objEventArgs.Top;
        objCondition                            = objRetrieveEntity.NewCondition();

        // Sort direction comes from the ZZOrderByAsc setting with "YES" as the default value.
        Boolean     bAscend                     = _Setting.getBoolean("ZZOrderByAsc","YES");
        switch (objEventArgs.UDEF_CODE)
        {
            case "FIRST":
                objRetrieveEntity.OrderBy("USRDF_CODE", bAscend);
                break;

            // LAST reverses the configured direction, so the first row returned is the last
            // record.
            case "LAST":
                objRetrieveEntity.OrderBy("USRDF_CODE", !bAscend);
                break;

            // NEXT starts after P_DATA when it is set, otherwise after the current USRDF_CODE.
            // Ascending with current "B": rows greater than "B" sorted ascending, so the first row
            // is the nearest following code.
            case "NEXT":
                if (_Entity.P_DATA == "") 
                {
            		if (bAscend) {
					    objCondition.GreaterThan("USRDF_CODE", _Entity.USRDF_CODE);
                    } else {
					    objCondition.LessThan("USRDF_CODE", _Entity.USRDF_CODE);
                    }
				} else 
                {
		    		if (bAscend) {
					    objCondition.GreaterThan("USRDF_CODE", _Entity.P_DATA);
                    } else {
					    objCondition.LessThan("USRDF_CODE", _Entity.P_DATA);
                    }
			    }
                objRetrieveEntity.OrderBy("USRDF_CODE", bAscend);
                break;

            // PREV uses the opposite comparison and the reversed order, so ascending with current
            // "B" returns codes below "B" sorted descending, nearest first.
            case "PREV":
                if (bAscend) {
                    objCondition.LessThan("USRDF_CODE", _Entity.USRDF_CODE);
                } else 
                {
                    objCondition.GreaterThan("USRDF_CODE", _Entity.USRDF_CODE);
                }
                objRetrieveEntity.OrderBy("USRDF_CODE", !bAscend);
                break;

            case "CANCEL":
                objRetrieveEntity.OrderBy("USRDF_CODE", bAscend);
                break;

            // With more than one data entry each key/value pair goes into its own nested
            // condition; with exactly one it is applied to objCondition directly.
            case "LOOKUP":
                foreach (KeyValuePair<string, string> item in objEventArgs.Data)
                {
                    if(objEventArgs.Data.Count > 1)
                    {
                        Condition _condition = objCondition.NewCondition();
                        _condition.Expression(item.Key, objEventArgs.Data[item.Key]);
                    }
                    else
                    {
                        objCondition.Expression(item.Key, objEventArgs.Data[item.Key]);
                    }
                }
                objRetrieveEntity.OrderBy("USRDF_CODE", bAscend);
                break;

            // ACTIVETAB filters on the exact USRDF_CODE only when one is given; otherwise it
            // returns the first record in sort order.
            case "ACTIVETAB":
                if (_Entity.USRDF_CODE != "") {
                    objCondition.Equals("USRDF_CODE", _Entity.USRDF_CODE);
                }
                objRetrieveEntity.OrderBy("USRDF_CODE", bAscend);
                break;

            // Any other mode filters on whichever of the two key codes is filled in.
            default:
                if (_Entity.UID_CODE != "") {
                    objCondition.Equals("UID_CODE", _Entity.UID_CODE);
                }
                if (_Entity.USRDF_CODE != "") {
                    objCondition.Equals("USRDF_CODE", _Entity.USRDF_CODE);
                }
                objRetrieveEntity.OrderBy("USRDF_CODE", bAscend);
                break;
        }

        // Every mode is narrowed to the shared "Everyone"/"UXDefault" rows, then to a UID_CODE
        // passed in the request, then to the data-permission condition, then to the entity's own
        // UID_CODE.
        objCondition.Equals("LOGON_ID", "Everyone");
        objCondition.Equals("ROLE_CODE", "UXDefault");
        if (ZZGeneral.XRequest("lnk_ZNUSRDFM_UID_CODE") != "")
        {
            objCondition.Equals("UID_CODE", ZZGeneral.XRequest("lnk_ZNUSRDFM_UID_CODE"));
        }
        _DataPermission.AccessCondition(objCondition);

        if (!Util.IsNullOrEmpty(_Entity.UID_CODE))  {
            objCondition.Equals("UID_CODE", _Entity.UID_CODE);
        }

        List<ZNUSRDFMEntity> objEntityContainer =  Trans.RetrieveEntitys<ZNUSRDFMEntity>(objRetrieveEntity);

        ZZTrace.Debug(ZFILE_NAME,"...123456..." + "[" + objEntityContainer.Count);

        // Empty results map to exceptions by mode: NEXT gives DataEOF, PREV gives DataBOF, FIRST
        // or LAST give DataBlank. LOOKUP and ACTIVETAB add nothing, CANCEL only marks the entity
        // Verified, and other modes return it unchanged.
        if((objEntityContainer.Count == 0) && objEventArgs.UDEF_CODE == "NEXT")
        {
            _Entity.Exceptions.Add(new LogisticException("USRDF_CODE", "DataEOF", "DataEOF"));
            return _Entity;
        } 
        else if ((objEntityContainer.Count == 0) && objEventArgs.UDEF_CODE == "PREV")
        {
            _Entity.Exceptions.Add(new LogisticException("USRDF_CODE", "DataBOF", "DataBOF"));
            return _Entity;
        } 
        else if ((objEntityContainer.Count == 0) && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
        {
            _Entity.Exceptions.Add(new LogisticException("USRDF_CODE", "DataBlank", "DataBlank"));
            return _Entity;
        } 
        else if ((objEntityContainer.Count == 0) && objEventArgs.UDEF_CODE == "LOOKUP")
        {
        } 
        else if ((objEntityContainer.Count == 0) && objEventArgs.UDEF_CODE == "ACTIVETAB")
        {
        } 
        else if (objEntityContainer.Count == 0)
        {
            if (objEventArgs.UDEF_CODE == "CANCEL") {
                _Entity.DATA_STATUS_CODE = "Verified";
            }
        }
        else
        {
            // The first row's fields, audit values and security codes are copied into the entity,
            // with dates turned into strings by ToDateTimeString.
            ZNUSRDFMEntity   objEntity          = objEntityContainer[0];
            ZZTrace.IXLELIN_DEBUG_LOG = true;
            _Entity.UID_CODE                       = objEntity.UID_CODE;
            _Entity.USRDF_CODE                       = objEntity.USRDF_CODE;
            _Entity.USRDF_DATA                       = objEntity.USRDF_DATA;
            _Entity.STAGEU_STATUS                       = objEntity.STAGEU_STATUS;
            _Entity.USRDF_NAME01                       = objEntity.USRDF_NAME01;
            _Entity.ACTIVE_BIT                       = objEntity.ACTIVE_BIT;
            _Entity.UZADD_DATE                      = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
            _Entity.UZADD_USER                      = objEntity.ZADD_USER;
            _Entity.UZCHG_DATE                      = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
            _Entity.UZCHG_USER                      = objEntity.ZCHG_USER;
            _Entity.USECURITY_CODE1                 = objEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2                 = objEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3                 = objEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4                 = objEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5                 = objEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6                 = objEntity.ZSECURITY_CODE6;
            _Entity.DATA_STATUS_CODE                = "Verified";
        }
        return _Entity;
    }

    /// <summary>
    /// Inserts a new ZNUSRDFM row after the right check, Verify and a duplicate-key check.
    /// </summary>
    public UID02109AE AddNew(UID02109AE _Entity)
    {
        if (!_DocsPermission.AccessRight("UID02109A", ZZLOGON_ID, "ADDNEW")) {
             _Entity.Exceptions.Add(new LogisticException("UID02109A", "NotAddnewRight", ""));
            return _Entity;
        }

        _Entity.ATVT_CODE = "ADDNEW";
        _Entity = Verify(_Entity);
        if(_Entity.Exceptions.Count > 0)
        {
            return _Entity;
        }
        ZNUSRDFMEntity  _entity     = new ZNUSRDFMEntity();
        ZZHDKeyLib      _HDKeyLib   = new ZZHDKeyLib();
        _HDKeyLib.Trans             = Trans;

        // Loading by the two key codes tells whether the record exists; a Verified result means
        // the key is taken, and DataExist is reported.
        _entity.UID_CODE = _Entity.UID_CODE;_entity.USRDF_CODE = _Entity.USRDF_CODE;
        Trans.RetrieveEntity(_entity);
        if(_entity.Verified) {
            _Entity.Exceptions.Add(new LogisticException("USRDF_CODE","DataExist", _Entity.USRDF_CODE));
            return _Entity;
        }

        _entity.ZADD_DATE = DateTime.Now; _entity.ZADD_USER = ZZLOGON_ID;
        // TABLE_NAME is set back to ZNUSRDFM and DataAccessRight is run again so ACCESS_AUTH holds
        // this table's security codes and right, which are stored on the new row.
        _DataPermission.TABLE_NAME = "ZNUSRDFM";
        _DataPermission.DataAccessRight();
        _entity.ZSECURITY_CODE1                 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
        _entity.ZSECURITY_CODE2                 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
        _entity.ZSECURITY_CODE3                 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
        _entity.ZSECURITY_CODE4                 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
        _entity.ZSECURITY_CODE5                 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
        _entity.ZSECURITY_CODE6                 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
        _entity.ZSECURITY_RIGHT                 = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

        // The audit and security values are copied to the entity before saving; no change date or
        // user is set on the new row, so UZCHG values show whatever it holds by default.
        _Entity.UZADD_DATE                      = _Convert.ToDateTimeString(_entity.ZADD_DATE);
        _Entity.UZADD_USER                      = _entity.ZADD_USER;
        _Entity.UZCHG_DATE                      = _Convert.ToDateTimeString(_entity.ZCHG_DATE);
        _Entity.UZCHG_USER                      = _entity.ZCHG_USER;
        _Entity.USECURITY_CODE1                 = _entity.ZSECURITY_CODE1;
        _Entity.USECURITY_CODE2                 = _entity.ZSECURITY_CODE2;
        _Entity.USECURITY_CODE3                 = _entity.ZSECURITY_CODE3;
        _Entity.USECURITY_CODE4                 = _entity.ZSECURITY_CODE4;
        _Entity.USECURITY_CODE5                 = _entity.ZSECURITY_CODE5;
        _Entity.USECURITY_CODE6                 = _entity.ZSECURITY_CODE6;

        _entity.UID_CODE = _Entity.UID_CODE; _entity.USRDF_CODE = _Entity.USRDF_CODE;
        _entity.USRDF_DATA = _Entity.USRDF_DATA;
        _entity.STAGEU_STATUS = _Entity.STAGEU_STATUS;
        _entity.USRDF_NAME01 = _Entity.USRDF_NAME01;
        _entity.ACTIVE_BIT = _Entity.ACTIVE_BIT;
        // The row is saved only after the keys and the four editable fields are copied over.
        Trans.SaveChanges(_entity);
        return _Entity;
    }

    public UID02109AE Update(UID02109AE _Entity)
    {
        if (!_DocsPermission.AccessRight("UID02109A",ZZLOGON_ID, "UPDATE")) {
            _Entity.Exceptions.Add(new LogisticException("UID02109A", "NotUpdateRight", ""));
            return _Entity;
        }

        _Entity.ATVT_CODE = "UPDATE";
        // These checks catch empty strings; codes made only of spaces pass here and are then
        // reported by Verify after trimming.
        if (_Entity.UID_CODE == "")
        {
            _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
        }
        if (_Entity.USRDF_CODE == "")
        {
            _Entity.Exceptions.Add(new LogisticException("USRDF_CODE", "DataMiss", ""));
        }
        _Entity = Verify(_Entity);
        if(_Entity.Exceptions.Count > 0)
        {
            return _Entity;
        }
        // The row is looked up by both key codes inside the shared "Everyone"/"UXDefault" scope,
        // narrowed by the data-permission update condition, so a row outside that scope gives
        // DataNotFd.
        objRetrieveEntity       = new CriteriaRetrieve(typeof(ZNUSRDFMEntity));
        objCondition            = objRetrieveEntity.NewCondition();
        objCondition.Equals("UID_CODE", _Entity.UID_CODE);
        objCondition.Equals("USRDF_CODE", _Entity.USRDF_CODE);
        objCondition.Equals("LOGON_ID", "Everyone");
        objCondition.Equals("ROLE_CODE", "UXDefault");
        _DataPermission.UpdateCondition(objCondition);
        EntityObject entity     = Trans.RetrieveEntity(objRetrieveEntity);
        if(entity != null) 
        {
            ZNUSRDFMEntity _Entity2         = (ZNUSRDFMEntity)entity;
            if(_Entity2.Verified)
            {
                // The change date and user are stamped, the four editable fields are overwritten
                // and the row is saved. The saved audit and security values are then copied back
                // to the entity.
                _Entity2.ZCHG_DATE              = DateTime.Now; _Entity2.ZCHG_USER = ZZLOGON_ID;
                _Entity2.UID_CODE = _Entity.UID_CODE; _Entity2.USRDF_CODE = _Entity.USRDF_CODE;
                _Entity2.USRDF_DATA = _Entity.USRDF_DATA;
                _Entity2.STAGEU_STATUS = _Entity.STAGEU_STATUS;
                _Entity2.USRDF_NAME01 = _Entity.USRDF_NAME01;
                _Entity2.ACTIVE_BIT = _Entity.ACTIVE_BIT;
                Trans.SaveChanges(_Entity2);

                _Entity.UZADD_DATE                      = _Convert.ToDateTimeString(_Entity2.ZADD_DATE);
                _Entity.UZADD_USER                      = _Entity2.ZADD_USER;
                _Entity.UZCHG_DATE                      = _Convert.ToDateTimeString(_Entity2.ZCHG_DATE);
                _Entity.UZCHG_USER                      = _Entity2.ZCHG_USER;
                _Entity.USECURITY_CODE1                 = _Entity2.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2                 = _Entity2.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3                 = _Entity2.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4                 = _Entity2.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5                 = _Entity2.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6                 = _Entity2.ZSECURITY_CODE6;
            } else {
                _Entity.Exceptions.Add(new LogisticException("USRDF_CODE", "DataNotFd", ""));
            }
        } else 
        {
            _Entity.Exceptions.Add(new LogisticException("USRDF_CODE", "DataNotFd", ""));
        }
        return _Entity;
    }

    /// <summary>
    /// Delete neither trims nor runs Verify. An empty UID_CODE returns at once, so at most one
    /// DataMiss is reported.
    /// </summary>
    public UID02109AE Delete(UID02109AE _Entity)
    {
        if (!_DocsPermission.AccessRight("UID02109A",ZZLOGON_ID, "DELETE")) {
            _Entity.Exceptions.Add(new LogisticException("UID02109A", "NotDeleteRight", ""));
            return _Entity;
        }

        _Entity.ATVT_CODE = "DELETE";
        if (_Entity.UID_CODE == "")
        {
            _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
            return _Entity;
        }
        if (_Entity.USRDF_CODE == "")
        {
            _Entity.Exceptions.Add(new LogisticException("USRDF_CODE", "DataMiss", ""));
            return _Entity;
        }

        objRetrieveEntity       = new CriteriaRetrieve(typeof(ZNUSRDFMEntity));
        objCondition            = objRetrieveEntity.NewCondition();
        objCondition.Equals("UID_CODE", _Entity.UID_CODE);
        objCondition.Equals("USRDF_CODE", _Entity.USRDF_CODE);
        objCondition.Equals("LOGON_ID", "Everyone");
        objCondition.Equals("ROLE_CODE", "UXDefault");
        // The delete uses the same key and shared-scope lookup as Update but with the
        // data-permission delete condition. Only a found, Verified row is removed; anything else
        // gives DataNotFd.
        _DataPermission.DeleteCondition(objCondition);

        EntityObject entity     = Trans.RetrieveEntity(objRetrieveEntity);
        if(entity != null) 
        {
            if(entity.Verified)
            {
                Trans.DeleteEntity(entity);
            } else 
            {
                _Entity.Exceptions.Add(new LogisticException("USRDF_CODE", "DataNotFd", ""));
                return _Entity;
            }
        } else
        {
            _Entity.Exceptions.Add(new LogisticException("USRDF_CODE", "DataNotFd", ""));
        }
        return _Entity;
    }

    /// <summary>
    /// Returns the entity unchanged.
    /// </summary>
    public UID02109AE UserDefine(XEventArgs objEventArgs, UID02109AE _Entity)
    {
        return _Entity;
    }
}
}
