/*
 * Maps column UID_CODE of table ZUPRGHDM onto one string property that starts empty.
 */
namespace Ixlelin.Entity
{
	using Dot.StreamObject;

	// table ZUPRGHDM, the program register
	public class ZUPRGHDMEntity : EntityObject
	{
		private string _UID_CODE = "";

		[AttributeMapping(TableName="ZUPRGHDM", ColumnName="UID_CODE")]
		public string UID_CODE {get{ return _UID_CODE;} set{_UID_CODE = value;}}
	}
}
