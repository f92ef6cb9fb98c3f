/*
 * Maps rows of the Account table to Model.Account and back through static methods, so the empty
 * constructor is never needed to call them. Each method builds one SQL statement with ?
 * placeholders, fills an object array in the same order and hands both, with dbName, to
 * SqliteHelper. Update, delete and single-row lookup all match rows on LoginID.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using Model;
using Common;

namespace Dal
{
	/// <summary>
	/// 数据访问类:Account
	/// </summary>
	public partial class AccountDal
	{
		public AccountDal()
		{}
		#region  BasicMethod



		/// <summary>
		/// 增加一条数据
		/// </summary>
		public static int  Add(Model.Account model, string dbName = "")
		{
			string strSql = "insert into Account("
				+ "LoginID,LoginPwd,NickName,TypeID,isLock)"
				+ " values("
				+ "?,?,?,?,?)";
			// The five slots are bound by position, so their order must follow the column list; a
			// new column needs a ? and a slot in the same place.
			object[] parameters = new object[5];

			parameters[0] = model.LoginID;
			parameters[1] = model.LoginPwd;
			parameters[2] = model.NickName;
			parameters[3] = model.TypeID;
			parameters[4] = model.isLock;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public static int  Update(Model.Account model, string dbName = "")
		{
			string strSql = "update Account set "
				+ "LoginID=?,"
				+ "LoginPwd=?,"
				+ "NickName=?,"
				+ "TypeID=?,"
				+ "isLock=?"
				+ " where LoginID = ?";
			// Slots 0 and 5 both hold model.LoginID, so the row is found by the login it already
			// has and LoginID is written back unchanged; a login cannot be renamed through this
			// method.
			object[] parameters = new object[6];

			parameters[0] = model.LoginID;
			parameters[1] = model.LoginPwd;
			parameters[2] = model.NickName;
			parameters[3] = model.TypeID;
			parameters[4] = model.isLock;
			parameters[5] = model.LoginID;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public static int  Delete(string id, string dbName = "")
		{
			string strSql = "DELETE FROM Account"
				+ " WHERE LoginID = ?";
			object[] parameters = new object[1];
			
			parameters[0] = id;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static Model.Account GetModel(string id, string dbName = "")
		{
			string strSql = "select LoginID,LoginPwd,NickName,TypeID,isLock"
				+ " from Account"
				+ " where LoginID = ?";
			object[] parameters = new object[1];
			
			parameters[0] = id;

			SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(strSql, dbName,parameters);

			List<Model.Account> list = SqliteHelper.FillEntityFromReader<Model.Account>(dataReader);
			// Both zero matching rows and more than one row sharing the same LoginID give null.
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
			// A null or empty colNames selects all five mapped columns. recordCount is passed by
			// ref, so any value the pager stores reaches the caller.
			colNames = string.IsNullOrEmpty(colNames) ? "LoginID,LoginPwd,NickName,TypeID,isLock" : colNames;
			DataTable dt = SqliteHelper.ExecutePager(ref recordCount, pageIndex, pageSize, "Account",colNames,where,order,dbName,p);
			return dt;
		}
		#endregion  BasicMethod
	}
}
