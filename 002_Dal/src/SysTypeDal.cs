/*
 * Reads and writes the SysType table through static methods that pair a ? placeholder statement
 * with an object array and pass both, with dbName, to SqliteHelper. Rows are keyed by TypeID,
 * which the caller supplies on insert. Update, delete and single-row lookup all match on TypeID,
 * and paging goes through the helper's pager.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using Model;
using Common;

namespace Dal
{
	/// <summary>
	/// 数据访问类:SysType
	/// </summary>
	public partial class SysTypeDal
	{
		public SysTypeDal()
		{}
		#region  BasicMethod
			/// <summary>
		/// 增加一条数据
		/// </summary>
		public static int  Add(Model.SysType model, string dbName = "")
		{
			string strSql = "insert into SysType("
				+ "Depth,IsShow,Kind,ParentID,RootID,Sort,TypeID,TypeName)"
				+ " values("
				+ "?,?,?,?,?,?,?,?)";
			// Slots follow the column list, with TypeID at slot 6 and TypeName at slot 7.
			object[] parameters = new object[8];

			parameters[0] = model.Depth;
			parameters[1] = model.IsShow;
			parameters[2] = model.Kind;
			parameters[3] = model.ParentID;
			parameters[4] = model.RootID;
			parameters[5] = model.Sort;
			parameters[6] = model.TypeID;
			parameters[7] = model.TypeName;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public static int  Update(Model.SysType model, string dbName = "")
		{
			string strSql = "update SysType set "
				+ "Depth=?,"
				+ "IsShow=?,"
				+ "Kind=?,"
				+ "ParentID=?,"
				+ "RootID=?,"
				+ "Sort=?,"
				+ "TypeName=?"
				+ " where TypeID = ?";
			// TypeName and TypeID swap places compared with Add: TypeName fills the last SET slot
			// and TypeID is bound last for the WHERE clause, so TypeID itself is never updated.
			object[] parameters = new object[8];

			parameters[0] = model.Depth;
			parameters[1] = model.IsShow;
			parameters[2] = model.Kind;
			parameters[3] = model.ParentID;
			parameters[4] = model.RootID;
			parameters[5] = model.Sort;
			parameters[6] = model.TypeName;
			parameters[7] = model.TypeID;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public static int  Delete(string KeyField, string dbName = "")
		{
			string strSql = "DELETE FROM SysType"
				+ " WHERE TypeID=?";
			// KeyField is matched against TypeID.
			object[] parameters = new object[1];
			
			parameters[0] = KeyField;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static Model.SysType GetModel(string id, string dbName = "")
		{
			string strSql = "select Depth,IsShow,Kind,ParentID,RootID,Sort,TypeID,TypeName"
				+ " from SysType"
				+ " where TypeID = ?";
			object[] parameters = new object[1];
			
			parameters[0] = id;

			SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(strSql, dbName,parameters);

			List<Model.SysType> list = SqliteHelper.FillEntityFromReader<Model.SysType>(dataReader);
			// Null when no type has this TypeID or when several do.
			if (list.Count == 1)
			{
				return list[0];
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public static DataTable GetPageData(ref int recordCount, int pageIndex, int pageSize, string colNames = "", string where = "", string order = "", string dbName = "", params object[] p)
		{
			// A null or empty colNames selects all eight columns.
			colNames = string.IsNullOrEmpty(colNames) ? "Depth,IsShow,Kind,ParentID,RootID,Sort,TypeID,TypeName" : colNames;
			DataTable dt = SqliteHelper.ExecutePager(ref recordCount, pageIndex, pageSize, "SysType", colNames, where, order, dbName, p);
			return dt;
		}
		#endregion  BasicMethod
	}
}
