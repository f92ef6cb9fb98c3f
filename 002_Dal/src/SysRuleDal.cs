/*
 * Reads and writes the SysRule table through static methods that pair a ? placeholder statement
 * with an object array and pass both, with dbName, to SqliteHelper. Rows are keyed by ID, supplied
 * by the caller on insert. Update, delete and single-row lookup all match on that ID, and paging
 * goes through the helper's pager.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using Model;
using Common;

namespace Dal
{
	/// <summary>
	/// 数据访问类:SysRule
	/// </summary>
	public partial class SysRuleDal
	{
		public SysRuleDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public static int  Add(Model.SysRule model, string dbName = "")
		{
			string strSql = "insert into SysRule("
				+ "ID,Svalue,Rvalue,Rate,Kind,Mark)"
				+ " values("
				+ "?,?,?,?,?,?)";
			// Six slots bound by position, ID first, in the order of the column list.
			object[] parameters = new object[6];

			parameters[0] = model.ID;
			parameters[1] = model.Svalue;
			parameters[2] = model.Rvalue;
			parameters[3] = model.Rate;
			parameters[4] = model.Kind;
			parameters[5] = model.Mark;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public static int  Update(Model.SysRule model, string dbName = "")
		{
			string strSql = "update SysRule set "
				+ "Svalue=?,"
				+ "Rvalue=?,"
				+ "Rate=?,"
				+ "Kind=?,"
				+ "Mark=?"
				+ " where ID = ?";
			// Again six slots: ID is not in the SET list and is bound last for the WHERE clause,
			// so a rule's ID cannot be changed here.
			object[] parameters = new object[6];

			parameters[0] = model.Svalue;
			parameters[1] = model.Rvalue;
			parameters[2] = model.Rate;
			parameters[3] = model.Kind;
			parameters[4] = model.Mark;
			parameters[5] = model.ID;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public static int  Delete(string id, string dbName = "")
		{
			string strSql = "DELETE FROM SysRule"
				+ " WHERE ID = ?";
			object[] parameters = new object[1];
			
			parameters[0] = id;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static Model.SysRule GetModel(string id, string dbName = "")
		{
			string strSql = "select ID,Svalue,Rvalue,Rate,Kind,Mark"
				+ " from SysRule"
				+ " where ID = ?";
			object[] parameters = new object[1];
			
			parameters[0] = id;

			SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(strSql, dbName,parameters);

			List<Model.SysRule> list = SqliteHelper.FillEntityFromReader<Model.SysRule>(dataReader);
			// Null when no rule has this ID or when several do.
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
			// A null or empty colNames selects all six columns; recordCount is passed by ref, so
			// the pager's value reaches the caller.
			colNames = string.IsNullOrEmpty(colNames) ? "ID,Svalue,Rvalue,Rate,Kind,Mark" : colNames;
			DataTable dt = SqliteHelper.ExecutePager(ref recordCount, pageIndex, pageSize, "SysRule", colNames, where, order, dbName, p);
			return dt;
		}
		#endregion  BasicMethod
	}
}
