/*
 * Holds one row of table ZNUSRDFM together with extra values the page and its manager pass along
 * with that row. The six properties marked with AttributeMapping are tied to table columns. The
 * others carry the row's status, activity code, security codes and audit stamps, which have no
 * mapping in this class. Every string field starts as an empty string, so a new instance never
 * returns null until a caller sets null. The public Exceptions list is how results report failure:
 * the page treats an empty list as success.
 */
namespace Ixlelin.UserPanel
{
	using System.Collections.Generic;

    using Ixlelin.Entity;
	
	using Dot.StreamObject;

	using Ixlelin.Framework;
	using Ixlelin.Framework.Util;
	using Ixlelin.Framework.Business;
	
	public class UID02109AE : EntityObject
	{
		private string _UID_CODE = "";
		private string _USRDF_CODE = "";
		private string _USRDF_DATA = "";
		private string _STAGEU_STATUS = "";
		private string _USRDF_NAME01 = "";
		private bool _ACTIVE_BIT = false;
		/// <summary>
		/// Filled by the manager calls; UID02109AUI copies it to the view after every operation and
		/// commits only when Count is 0.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();

		/// <summary>
		/// These values have no column mapping. DATA_STATUS_CODE is what the page compares with
		/// "Verified" after a retrieve.
		/// </summary>
		private string _DATA_ATVT_CODE = "";
		private string _DATA_STATUS_CODE = "";
		private string _ATVT_CODE = "";
		private string _P_DATA = "";
		private Wxf _Wxf = new Wxf();

		private string _USECURITY_CODE1 = "";
		private string _USECURITY_CODE2 = "";
		private string _USECURITY_CODE3 = "";
		private string _USECURITY_CODE4 = "";
		private string _USECURITY_CODE5 = "";
		private string _USECURITY_CODE6 = "";
		/// <summary>
		/// The only field that starts with a non-empty default: 50 until it is set.
		/// </summary>
		private int _USECURITY_RIGHT = 50;
		private string _UZADD_DATE = "";
		private string _UZADD_USER = "";
		private string _UZCHG_DATE = "";
		private string _UZCHG_USER = "";

        public UID02109AE() : base()
		{

		}	

		/// <summary>
		/// Only the properties from here through ACTIVE_BIT carry a column mapping to ZNUSRDFM.
		/// </summary>
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="UID_CODE")]
		public string UID_CODE {get{ return _UID_CODE;} set{_UID_CODE = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="USRDF_CODE")]
		public string USRDF_CODE {get{ return _USRDF_CODE;} set{_USRDF_CODE = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="USRDF_DATA")]
		public string USRDF_DATA {get{ return _USRDF_DATA;} set{_USRDF_DATA = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="STAGEU_STATUS")]
		public string STAGEU_STATUS {get{ return _STAGEU_STATUS;} set{_STAGEU_STATUS = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="USRDF_NAME01")]
		public string USRDF_NAME01 {get{ return _USRDF_NAME01;} set{_USRDF_NAME01 = value;}}
		[AttributeMapping(TableName="ZNUSRDFM", ColumnName="ACTIVE_BIT")]
		public bool ACTIVE_BIT {get{ return _ACTIVE_BIT;} set{_ACTIVE_BIT = value;}}

		public string DATA_STATUS_CODE {get{ return _DATA_STATUS_CODE;} set{_DATA_STATUS_CODE = value;}}
		public string DATA_ATVT_CODE {get{ return _DATA_ATVT_CODE;} set{_DATA_ATVT_CODE = value;}}
		public string ATVT_CODE {get{ return _ATVT_CODE;} set{_ATVT_CODE = value;}}
		public string P_DATA {get{ return _P_DATA;} set{_P_DATA = value;}}
		public Wxf Wxf {get{ return _Wxf;} set{_Wxf = value;}}
		/// <summary>
		/// Read-only key text built from the two key columns. Each "name=value" pair goes through
		/// ZZGeneral.Base64Encoder on its own, and the two results are joined with '|'. For
		/// UID_CODE "A" and USRDF_CODE "B" it gives Encoder("UID_CODE=A") + "|" +
		/// Encoder("USRDF_CODE=B"). The PICKUP branch in UID02109AUI splits on '|' and '=' with
		/// Base64 decoding, which reads this same format back.
		/// </summary>
		public string PK_DATA
		{
			get{ return ZZGeneral.Base64Encoder("UID_CODE=" + UID_CODE) + "|"  + ZZGeneral.Base64Encoder("USRDF_CODE=" + USRDF_CODE);}
		}
		
		public string USECURITY_CODE1 {get{ return _USECURITY_CODE1;} set{_USECURITY_CODE1 = value;}}
		public string USECURITY_CODE2 {get{ return _USECURITY_CODE2;} set{_USECURITY_CODE2 = value;}}
		public string USECURITY_CODE3 {get{ return _USECURITY_CODE3;} set{_USECURITY_CODE3 = value;}}
		public string USECURITY_CODE4 {get{ return _USECURITY_CODE4;} set{_USECURITY_CODE4 = value;}}
		public string USECURITY_CODE5 {get{ return _USECURITY_CODE5;} set{_USECURITY_CODE5 = value;}}
		public string USECURITY_CODE6 {get{ return _USECURITY_CODE6;} set{_USECURITY_CODE6 = value;}}
		public int USECURITY_RIGHT {get{ return _USECURITY_RIGHT;} set{_USECURITY_RIGHT = value;}}
		public string UZADD_DATE {get{ return _UZADD_DATE;} set{_UZADD_DATE = value;}}
		public string UZADD_USER {get{ return _UZADD_USER;} set{_UZADD_USER = value;}}
		public string UZCHG_DATE {get{ return _UZCHG_DATE;} set{_UZCHG_DATE = value;}}
		public string UZCHG_USER {get{ return _UZCHG_USER;} set{_UZCHG_USER = value;}}
}
}
