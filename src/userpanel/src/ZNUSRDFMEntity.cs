/*
 * Maps one row of table ZNUSRDFM onto plain properties, each backed by a private field and tagged
 * with an AttributeMapping that names the table and its column. The property setters only store
 * values and the getters only return them, so nothing is checked here. The field initialisers set
 * what a fresh instance holds before any property is set.
 */
namespace Ixlelin.Entity
{
	using System;

	using Dot.StreamObject;

	// table ZNUSRDFM; a user-defined entry is kept for everyone (LOGON_ID) under the default role (ROLE_CODE)
	public class ZNUSRDFMEntity : EntityObject
	{
		/// <summary>
		/// String fields start as empty strings rather than null, so reading any string property of
		/// a fresh instance gives "" instead of null.
		/// </summary>
		private string _UID_CODE = "";
		private string _USRDF_CODE = "";
		/// <summary>
		/// Unlike the other strings, LOGON_ID and ROLE_CODE have non-empty defaults, so an instance
		/// whose caller never sets them still carries these two values.
		/// </summary>
		private string _LOGON_ID = "Everyone";
		private string _ROLE_CODE = "UXDefault";
		private string _USRDF_DATA = "";
		private string _STAGEU_STATUS = "";
		private string _USRDF_NAME01 = "";
		/// <summary>
		/// A new instance starts with ACTIVE_BIT false until a caller sets it to true.
		/// </summary>
		private bool _ACTIVE_BIT = false;
		/// <summary>
		/// DateTime cannot be null, so both date fields start at DateTime.MinValue until a caller
		/// sets them; nothing in this class fills in the add and change dates or users.
		/// </summary>
		private DateTime _ZADD_DATE = DateTime.MinValue;
		private string _ZADD_USER = "";
		private DateTime _ZCHG_DATE = DateTime.MinValue;
		private string _ZCHG_USER = "";
		private string _ZSECURITY_CODE1 = "";
		private string _ZSECURITY_CODE2 = "";
		private string _ZSECURITY_CODE3 = "";
		private string _ZSECURITY_CODE4 = "";
		private string _ZSECURITY_CODE5 = "";
		private string _ZSECURITY_CODE6 = "";
		/// <summary>
		/// The numeric ZSECURITY_RIGHT starts at 0, the same as the default of int.
		/// </summary>
		private int _ZSECURITY_RIGHT = 0;

		/// <summary>
		/// Each attribute repeats the table name and gives the column name separately, so renaming
		/// a property leaves its mapped column unchanged. Adding a column needs a field, a property
		/// and an attribute with the matching ColumnName.
		/// </summary>
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="UID_CODE")]
		public string UID_CODE {get{ return _UID_CODE;} set{_UID_CODE = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="USRDF_CODE")]
		public string USRDF_CODE {get{ return _USRDF_CODE;} set{_USRDF_CODE = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="LOGON_ID")]
		public string LOGON_ID {get{ return _LOGON_ID;} set{_LOGON_ID = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ROLE_CODE")]
		public string ROLE_CODE {get{ return _ROLE_CODE;} set{_ROLE_CODE = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="USRDF_DATA")]
		public string USRDF_DATA {get{ return _USRDF_DATA;} set{_USRDF_DATA = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="STAGEU_STATUS")]
		public string STAGEU_STATUS {get{ return _STAGEU_STATUS;} set{_STAGEU_STATUS = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="USRDF_NAME01")]
		public string USRDF_NAME01 {get{ return _USRDF_NAME01;} set{_USRDF_NAME01 = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ACTIVE_BIT")]
		public bool ACTIVE_BIT {get{ return _ACTIVE_BIT;} set{_ACTIVE_BIT = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ZADD_DATE")]
		public DateTime ZADD_DATE {get{ return _ZADD_DATE;} set{_ZADD_DATE = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ZADD_USER")]
		public string ZADD_USER {get{ return _ZADD_USER;} set{_ZADD_USER = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ZCHG_DATE")]
		public DateTime ZCHG_DATE {get{ return _ZCHG_DATE;} set{_ZCHG_DATE = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ZCHG_USER")]
		public string ZCHG_USER {get{ return _ZCHG_USER;} set{_ZCHG_USER = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1 {get{ return _ZSECURITY_CODE1;} set{_ZSECURITY_CODE1 = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2 {get{ return _ZSECURITY_CODE2;} set{_ZSECURITY_CODE2 = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3 {get{ return _ZSECURITY_CODE3;} set{_ZSECURITY_CODE3 = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4 {get{ return _ZSECURITY_CODE4;} set{_ZSECURITY_CODE4 = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5 {get{ return _ZSECURITY_CODE5;} set{_ZSECURITY_CODE5 = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6 {get{ return _ZSECURITY_CODE6;} set{_ZSECURITY_CODE6 = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ZSECURITY_RIGHT")]
		public int ZSECURITY_RIGHT {get{ return _ZSECURITY_RIGHT;} set{_ZSECURITY_RIGHT = value;}}
	}
}
