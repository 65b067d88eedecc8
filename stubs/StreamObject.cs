// Replacement of the Ixlelin framework's data layer Dot.StreamObject, which is not available: only the members that the
// screen calls, handing on to SQLite through Mono.Data.Sqlite in place of SQL Server.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	public class LogisticException : Exception
	{
		public readonly string Name;
		public readonly string Logistic;
		public readonly string Refx;

		public LogisticException(string Name, string Logistic, string Refx) : base(Name + " " + Logistic + " " + Refx)
		{
			this.Name = Name; this.Logistic = Logistic; this.Refx = Refx;
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		public string TableName = "";
		public string ColumnName = "";
		public string Name = "";
	}

	public class EntityObject
	{
		public bool Verified = false;
	}

	public class Util
	{
		public static bool IsNullOrEmpty(string s) { return string.IsNullOrEmpty(s); }
	}

	public class StreamContext
	{
		internal readonly string DbName;
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction;

		public StreamContext(string DbName)
		{
			this.DbName = DbName;
			_Connection = new SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DbName));
			_Connection.Open();
		}

		// true: the writes that follow are one transaction, kept by Commit() and dropped by RollBack() or Close()
		public bool Writeable
		{
			get { return _Transaction != null; }
			set { if (value && _Transaction == null) _Transaction = _Connection.BeginTransaction(); }
		}

		public void Commit() { if (_Transaction != null) _Transaction.Commit(); _Transaction = null; }
		public void RollBack() { if (_Transaction != null) _Transaction.Rollback(); _Transaction = null; }
		public void Close() { RollBack(); _Connection.Close(); }

		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria) { return Retrieve(objCriteria, null); }
		public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject { return Retrieve(objCriteria, null).ConvertAll(o => (T)o); }

		public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
		{
			objCriteria.Top = 1;
			return Retrieve(objCriteria, null).FirstOrDefault();
		}

		// fills the entity by its primary key; Verified when the row was found
		public EntityObject RetrieveEntity(EntityObject objEntity)
		{
			CriteriaRetrieve objCriteria = new CriteriaRetrieve(objEntity.GetType());
			string sTable;
			KeyCondition(objEntity, objCriteria.NewCondition(), out sTable);
			objCriteria.Top = 1;
			Retrieve(objCriteria, objEntity);
			return objEntity;
		}

		// inserts a new row, or updates the Verified one by its primary key
		public void SaveChanges(EntityObject objEntity)
		{
			string sTable;
			Dictionary<string, PropertyInfo> oColumns = Columns(objEntity.GetType(), out sTable);
			List<object> oArgs = oColumns.Values.Select(p => p.GetValue(objEntity, null)).ToList();
			List<string> oNames = oColumns.Keys.Select(Quote).ToList();
			if (objEntity.Verified)
			{
				string sWhere = KeyCondition(objEntity, new Condition(), out sTable).Sql(oArgs);
				Execute("UPDATE " + Quote(sTable) + " SET " + string.Join(", ", oNames.Select((n, i) => n + " = @p" + i)) + " WHERE " + sWhere, oArgs);
			}
			else
			{
				Execute("INSERT INTO " + Quote(sTable) + " (" + string.Join(", ", oNames) + ") VALUES (" + string.Join(", ", oNames.Select((n, i) => "@p" + i)) + ")", oArgs);
				objEntity.Verified = true;
			}
		}

		public void DeleteEntity(EntityObject objEntity)
		{
			string sTable;
			List<object> oArgs = new List<object>();
			string sWhere = KeyCondition(objEntity, new Condition(), out sTable).Sql(oArgs);
			Execute("DELETE FROM " + Quote(sTable) + " WHERE " + sWhere, oArgs);
		}

		private List<EntityObject> Retrieve(CriteriaRetrieve objCriteria, EntityObject objTarget)
		{
			string sTable;
			Dictionary<string, PropertyInfo> oColumns = Columns(objCriteria.EntityType, out sTable);
			List<object> oArgs = new List<object>();
			string sWhere = objCriteria.NewCondition().Sql(oArgs);
			string sSql = "SELECT " + string.Join(", ", oColumns.Keys.Select(Quote)) + " FROM " + Quote(sTable)
				+ (sWhere == "" ? "" : " WHERE " + sWhere)
				+ (objCriteria.Orders.Count == 0 ? "" : " ORDER BY " + string.Join(", ", objCriteria.Orders))
				+ (objCriteria.Top > 0 ? " LIMIT " + objCriteria.Top : "");
			List<EntityObject> oEntitys = new List<EntityObject>();
			Read(sSql, oArgs, r =>
			{
				EntityObject o = objTarget ?? (EntityObject)Activator.CreateInstance(objCriteria.EntityType);
				for (int i = 0; i < r.FieldCount; i++)
				{
					PropertyInfo p = oColumns[r.GetName(i)];
					if (!r.IsDBNull(i)) p.SetValue(o, Convert.ChangeType(r.GetValue(i), p.PropertyType), null);
				}
				o.Verified = true;
				oEntitys.Add(o);
			});
			return oEntitys;
		}

		private Condition KeyCondition(EntityObject objEntity, Condition objCondition, out string sTable)
		{
			Dictionary<string, PropertyInfo> oColumns = Columns(objEntity.GetType(), out sTable);
			foreach (string sKey in Keys(sTable))
				objCondition.Equals(sKey, oColumns[sKey].GetValue(objEntity, null));
			return objCondition;
		}

		// the mapped columns of an entity type, by the [AttributeMapping] of its properties
		private static Dictionary<string, PropertyInfo> Columns(Type oType, out string sTable)
		{
			sTable = "";
			Dictionary<string, PropertyInfo> oColumns = new Dictionary<string, PropertyInfo>();
			foreach (PropertyInfo p in oType.GetProperties())
			{
				AttributeMapping a = (AttributeMapping)Attribute.GetCustomAttribute(p, typeof(AttributeMapping));
				if (a == null) continue;
				sTable = a.TableName;
				oColumns[a.ColumnName] = p;
			}
			return oColumns;
		}

		// the table's own primary key columns
		internal List<string> Keys(string sTable)
		{
			List<string> oKeys = new List<string>();
			Read("PRAGMA table_info(" + Quote(sTable) + ")", null, r => { if (Convert.ToInt32(r["pk"]) > 0) oKeys.Add(Convert.ToString(r["name"])); });
			return oKeys;
		}

		internal static string Quote(string sName)
		{
			return "\"" + sName.Replace("\"", "\"\"").Replace(".", "\".\"") + "\"";
		}

		internal void Execute(string sSql, List<object> oArgs)
		{
			using (SqliteCommand cmd = Command(sSql, oArgs)) cmd.ExecuteNonQuery();
		}

		// runs a query and hands on each row; the reader is closed before it returns
		internal void Read(string sSql, List<object> oArgs, Action<IDataRecord> onRow)
		{
			using (SqliteCommand cmd = Command(sSql, oArgs))
			using (SqliteDataReader r = cmd.ExecuteReader())
				while (r.Read()) onRow(r);
		}

		private SqliteCommand Command(string sSql, List<object> oArgs)
		{
			SqliteCommand cmd = new SqliteCommand(sSql, _Connection, _Transaction);
			for (int i = 0; oArgs != null && i < oArgs.Count; i++) cmd.Parameters.AddWithValue("@p" + i, oArgs[i]);
			return cmd;
		}
	}

	public class CriteriaRetrieve
	{
		internal readonly Type EntityType;
		internal readonly List<string> Orders = new List<string>();
		private Condition _Condition = new Condition();
		public int Top = 0;

		public CriteriaRetrieve(Type EntityType) { this.EntityType = EntityType; }

		public Condition NewCondition() { return _Condition; }

		public void OrderBy(string sColumn, bool bAscend) { Orders.Add(StreamContext.Quote(sColumn) + (bAscend ? " ASC" : " DESC")); }
	}

	// terms are AND-ed; the child conditions made by NewCondition() are OR-ed with each other
	public class Condition
	{
		private List<object[]> _Terms = new List<object[]>();
		private List<Condition> _Children = new List<Condition>();

		public void Equals(string sColumn, object oValue) { _Terms.Add(new object[] { sColumn, " = ", oValue }); }
		public void GreaterThan(string sColumn, object oValue) { _Terms.Add(new object[] { sColumn, " > ", oValue }); }
		public void LessThan(string sColumn, object oValue) { _Terms.Add(new object[] { sColumn, " < ", oValue }); }

		// the lookup match of a typed text: the column's text starts with it, case-insensitive
		public void Expression(string sColumn, string sText) { _Terms.Add(new object[] { sColumn, " LIKE ", Like(sText) }); }

		public Condition NewCondition()
		{
			Condition o = new Condition();
			_Children.Add(o);
			return o;
		}

		internal static string Like(string sText) { return sText.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%"; }

		internal string Sql(List<object> oArgs)
		{
			List<string> oParts = new List<string>();
			foreach (object[] t in _Terms)
			{
				oArgs.Add(t[2]);
				oParts.Add(StreamContext.Quote((string)t[0]) + t[1] + "@p" + (oArgs.Count - 1) + ((string)t[1] == " LIKE " ? " ESCAPE '\\'" : ""));
			}
			List<string> oOrs = _Children.Select(c => c.Sql(oArgs)).Where(s => s != "").ToList();
			if (oOrs.Count > 0) oParts.Add("(" + string.Join(" OR ", oOrs) + ")");
			return oParts.Count == 0 ? "" : "(" + string.Join(" AND ", oParts) + ")";
		}
	}

	public class QueryRows
	{
		private StreamContext _Trans;
		private List<object[]> _Rows = new List<object[]>();
		private int _Index = 0;
		public string CommandText = "";
		public int Top = 0;

		public QueryRows(StreamContext Trans) { _Trans = Trans; }

		public void Open()
		{
			_Rows.Clear();
			_Index = 0;
			_Trans.Read(CommandText, null, r =>
			{
				if (Top > 0 && _Rows.Count >= Top) return;
				object[] oValues = new object[r.FieldCount];
				r.GetValues(oValues);
				_Rows.Add(oValues);
			});
		}

		public bool EOF { get { return _Index >= _Rows.Count; } }
		public void MoveNext() { _Index++; }
		public object this[int i] { get { return _Rows[_Index][i]; } }
		public void Close() { _Rows.Clear(); }
	}
}
