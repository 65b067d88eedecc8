// Replacement of the Ixlelin framework's services, which are not available: only the members that the screen calls,
// over the framework tables of Ixlelin.sql. XLiveManagement (sign-in), ZZDocsPermission and ZZDataPermission (rights),
// XDepend (field dependencies) and ZZBTNS (extra buttons) are plain stand-ins for host services.
using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
	// a row of named values; a missing key reads as ""
	public class VContexts : Dictionary<string, string>
	{
		public new string this[string key]
		{
			get { string s; return key != null && TryGetValue(key, out s) ? s : ""; }
			set { base[key] = value; }
		}

		public string getValue(string key) { return this[key]; }
		public int getInteger(string key) { int i; int.TryParse(this[key], out i); return i; }
		public bool getBoolean(string key) { return new XConvert().ToBoolean(this[key]); }

		internal static List<VContexts> Read(StreamContext Trans, string sSql, params object[] oArgs)
		{
			List<VContexts> oRows = new List<VContexts>();
			Trans.Read(sSql, oArgs.ToList(), r =>
			{
				VContexts o = new VContexts();
				for (int i = 0; i < r.FieldCount; i++) o[r.GetName(i)] = Convert.ToString(r.GetValue(i));
				oRows.Add(o);
			});
			return oRows;
		}
	}

	public class XEventArgs
	{
		public string UDEF_CODE = "";
		public string Events = "";
		public string STATUS_CODE = "";
		public string Sender = "";
		public int Top = 0;
		public VContexts Data = new VContexts();
	}

	// a result table: its columns, then its rows, each with the PK_DATA of its record
	public class Wxf
	{
		public List<AttributeMapping> Columns = new List<AttributeMapping>();
		public List<VContexts> Rows = new List<VContexts>();
		private VContexts _Row = new VContexts();

		public void XDeclareStart() { Columns.Clear(); Rows.Clear(); }
		public void XDeclare(AttributeMapping oField) { Columns.Add(oField); }
		public void XDeclareFinal() { }
		public void AddNew() { _Row = new VContexts(); }
		public object this[string sName] { get { return _Row[sName]; } set { _Row[sName] = Convert.ToString(value); } }
		public string PK_DATA { get { return _Row["PK_DATA"]; } set { _Row["PK_DATA"] = value; } }
		public void Update() { if (!Rows.Contains(_Row)) Rows.Add(_Row); }
	}

	public class ZZTrace
	{
		public static bool IXLELIN_DEBUG_LOG = false;

		public static void Debug(string sFile, string sText) { if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(sFile + ": " + sText); }
		public static void Error(string sFile, Exception e) { Console.Error.WriteLine(sFile + ": " + e); }
	}

	// plain stand-in: a right is held when the rights table has its row
	public class ZZDocsPermission
	{
		public string ZZLiveBlock = "";
		public StreamContext Trans;

		public bool AccessRight(string sUID_CODE, string sLOGON_ID, string sRIGHT_CODE)
		{
			return sLOGON_ID != "" && VContexts.Read(Trans, "SELECT 1 FROM ZZDOCS_RIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2",
				sUID_CODE, sLOGON_ID, sRIGHT_CODE).Count > 0;
		}
	}

	// plain stand-in: the user's security codes for a table; the conditions add no restriction
	public class ZZDataPermission
	{
		public string ZZLiveBlock = "";
		public string TABLE_NAME = "";
		public string ZZLOGON_ID = "";
		public StreamContext Trans;
		public VContexts ACCESS_AUTH = new VContexts();

		public void DataAccessRight()
		{
			ACCESS_AUTH = VContexts.Read(Trans, "SELECT * FROM ZZDATA_RIGHT WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME)
				.FirstOrDefault() ?? new VContexts();
		}

		public void AccessCondition(Condition objCondition) { }
		public void UpdateCondition(Condition objCondition) { }
		public void DeleteCondition(Condition objCondition) { }
	}

	public class ZZSetting
	{
		public string ZZLOGON_ID = "";
		public StreamContext Trans;

		public bool getBoolean(string sCode, string sDefault)
		{
			VContexts o = VContexts.Read(Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", sCode).FirstOrDefault();
			return new XConvert().ToBoolean(o == null ? sDefault : o["SETTING_VALUE"]);
		}
	}

	// the defaults read for the screens, by database; cleared when a screen opens
	public class XDefault : VContexts
	{
		private static Dictionary<string, XDefault> _Instances = new Dictionary<string, XDefault>();

		public static XDefault getInstance(string DbName)
		{
			lock (_Instances)
			{
				if (!_Instances.ContainsKey(DbName)) _Instances[DbName] = new XDefault();
				return _Instances[DbName];
			}
		}
	}

	public class ZZDefault
	{
		public string UID_CODE = "";
		public string ZZLiveBlock = "";
		public string ZZLOGON_ID = "";
		public StreamContext Trans;

		// the screen's configured default for the field, else the value handed in
		public string getDefault(string sField, string sValue)
		{
			XDefault oDefault = XDefault.getInstance(Trans.DbName);
			string sKey = UID_CODE + "." + sField;
			lock (oDefault)
			{
				if (!oDefault.ContainsKey(sKey))
					foreach (VContexts o in VContexts.Read(Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND FIELD_CODE = @p1", UID_CODE, sField))
						oDefault[sKey] = o["DEFAULT_VALUE"];
				return oDefault.ContainsKey(sKey) ? oDefault[sKey] : sValue;
			}
		}

		public bool getDefault(string sField, bool bValue) { return new XConvert().ToBoolean(getDefault(sField, bValue.ToString())); }
	}

	public class ZZCaptions
	{
		public string DbName = "";
		private VContexts _Captions = new VContexts();

		public void LoadCaption()
		{
			if (_Captions.Count > 0) return;
			StreamContext oTrans = new StreamContext(DbName);
			foreach (VContexts o in VContexts.Read(oTrans, "SELECT * FROM ZZCAPTION")) _Captions[o["UID_CODE"] + "." + o["LABEL_ID"]] = o["CAPTION"];
			oTrans.Close();
		}

		public string Caption(string sUID_CODE, string sLabelId)
		{
			string s = _Captions[sUID_CODE + "." + sLabelId];
			return s == "" ? sLabelId : s;
		}
	}

	// the screen's custom fields, in ORDINAL order
	public class ZZCDF
	{
		public string UID_CODE = "";
		public StreamContext Trans;
		public List<VContexts> ZZCDFS = new List<VContexts>();

		public void Process() { ZZCDFS = VContexts.Read(Trans, "SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE); }
	}

	// plain stand-in: field dependencies are not modelled, Depends stays empty
	public class XDepend
	{
		public string UID_CODE = "";
		public StreamContext Trans;
		public List<VContexts> Depends = new List<VContexts>();

		public void Process() { }
	}

	public class XOption
	{
		public string UID_CODE = "";
		public StreamContext Trans;
	}

	public class ZZHDKeyLib
	{
		public StreamContext Trans;
	}

	// plain sign-in stand-in: a live block maps to its logon through the live-session table
	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();
		public string DbName = "";

		public static XLiveManagement getInstance() { return _Instance; }

		public string ZZLOGON_ID(string sLiveBlock) { return Session(sLiveBlock)["LOGON_ID"]; }
		public string LOGON_LANG(string sLiveBlock) { return Session(sLiveBlock)["LOGON_LANG"]; }

		private VContexts Session(string sLiveBlock)
		{
			StreamContext oTrans = new StreamContext(DbName);
			VContexts o = VContexts.Read(oTrans, "SELECT * FROM ZZLIVE_SESSION WHERE LIVE_BLOCK = @p0", sLiveBlock).FirstOrDefault();
			oTrans.Close();
			return o ?? new VContexts();
		}
	}

	// plain stand-in: no extra buttons, BTNS stays null
	public class ZZBTNS
	{
		public string BTNS_CODE = "";
		public string UID_CODE = "";
		public string BTN_CLASS_CODE = "";
		public string VIEW_STAGEU_CODE = "";
		public StreamContext Trans;
		public List<VContexts> BTNS = null;

		public void Process() { }
	}

	public class ZZCOLUMN
	{
		public StreamContext Trans;
		public bool PK_COLUMN_BIT = false;

		public void getDefault(string sTable, string sColumn) { PK_COLUMN_BIT = Trans.Keys(sTable).Contains(sColumn); }
	}

	// a stored query of the ZZSQL table, loaded into its ZZQLite
	public class ZZSQLStatement
	{
		public string UID_CODE = "";
		public string ZZLiveBlock = "";
		public int Restrict = 0;
		public StreamContext Trans;
		public ZZQLite oZZQLite = new ZZQLite();

		public void Process(string sQueryCode)
		{
			oZZQLite = new ZZQLite();
			oZZQLite.Restrict = Restrict;
			foreach (VContexts o in VContexts.Read(Trans, "SELECT * FROM ZZSQL WHERE USQL_CODE = @p0", sQueryCode))
			{
				oZZQLite.From = o["FROM_CLAUSE"];
				oZZQLite.Where = o["WHERE_CLAUSE"];
				oZZQLite.OrderBy = o["ORDER_CLAUSE"];
				foreach (string s in o["SELECT_LIST"].Split(';'))
				{
					AttributeMapping a = new AttributeMapping();
					a.TableName = s.Split('.')[0];
					a.ColumnName = a.Name = s.Split('.')[1];
					oZZQLite.AttributeMappings.Add(a);
				}
			}
		}
	}

	public class ZZQLite
	{
		internal string From = "";
		internal string Where = "";
		internal string OrderBy = "";
		internal int Restrict = 0;
		public string SQLStatement = "";
		public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();

		// a lookup match of the value on the column; nothing when either is empty
		public void AddXWhereClause(string sPrefix, string sColumn, string sValue)
		{
			if (sColumn == "" || sValue == "") return;
			Where = (Where == "" ? "" : "(" + Where + ") AND ") + StreamContext.Quote(sPrefix + sColumn)
				+ " LIKE '" + Condition.Like(sValue).Replace("'", "''") + "' ESCAPE '\\'";
		}

		public void Make()
		{
			SQLStatement = "SELECT " + string.Join(", ", AttributeMappings.Select(a => StreamContext.Quote(a.TableName + "." + a.ColumnName)))
				+ " FROM " + From + (Where == "" ? "" : " WHERE " + Where) + (OrderBy == "" ? "" : " ORDER BY " + OrderBy)
				+ (Restrict > 0 ? " LIMIT " + Restrict : "");
		}
	}
}
