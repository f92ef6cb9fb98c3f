/*
 * Reads and writes the Comment table through static methods that pair a ? placeholder statement
 * with an object array and pass both, with dbName, to SqliteHelper. Single rows are found and
 * deleted by ID. CID links a comment to an article ID, and GetComment and GetCommentCount select
 * by it. Add leaves ID out of its column list, and the class has no update method.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using Model;
using Common;

namespace Dal
{
	/// <summary>
	/// 数据访问类:Comment
	/// </summary>
	public partial class CommentDal
	{
		public CommentDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public static int  Add(Model.Comment model, string dbName = "")
		{
			string strSql = "insert into Comment("
				+ "CID,Name,Contents,AddTime,Title,UrlReferrer)"
				+ " values("
				+ "?,?,?,?,?,?)";
			// Six slots bound by position in the order of the column list; ID is not among them.
			object[] parameters = new object[6];

			parameters[0] = model.CID;
			parameters[1] = model.Name;
			parameters[2] = model.Contents;
			parameters[3] = model.AddTime;
			parameters[4] = model.Title;
			parameters[5] = model.UrlReferrer;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public static int  Delete(string id, string dbName = "")
		{
			string strSql = "DELETE FROM Comment"
				+ " WHERE ID = ?";
			object[] parameters = new object[1];
			
			parameters[0] = id;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static Model.Comment GetModel(string id, string dbName = "")
		{
			string strSql = "select ID,CID,Name,Contents,AddTime,Title,UrlReferrer"
				+ " from Comment"
				+ " where ID = ?";
			object[] parameters = new object[1];
			
			parameters[0] = id;

			SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(strSql, dbName,parameters);

			List<Model.Comment> list = SqliteHelper.FillEntityFromReader<Model.Comment>(dataReader);
			// Null when no comment has this ID or when several do.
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
			// A null or empty colNames selects all seven columns, ID included.
			colNames = string.IsNullOrEmpty(colNames) ? "ID,CID,Name,Contents,AddTime,Title,UrlReferrer" : colNames;
			DataTable dt = SqliteHelper.ExecutePager(ref recordCount, pageIndex, pageSize, "Comment", colNames, where, order, dbName, p);
			return dt;
		}
		#endregion  BasicMethod

		public static DataTable GetComment(string id, string dbName = "")
		{
			// All comments of one article with no ORDER BY, so their order is not fixed;
			// ArticleDal.GetComment returns them newest first.
			string strSql = "select ID,Name,Contents,AddTime,UrlReferrer"
				+ " from Comment"
				+ " where CID=?";
			object[] parameters = new object[1];
			
			parameters[0] = id;

			return SqliteHelper.ExecuteDataTable(strSql, dbName,parameters);
		}

		public static string GetCommentCount(string ID, string dbName = "")
		{
			// The count comes back as text, for example "3"; when the scalar is null the method
			// returns an empty string rather than "0".
			string result = string.Empty;
			string sql="SELECT count(1) FROM Comment where CID=?";
            object[] param = { ID };

			object o = SqliteHelper.ExecuteScalar(sql, dbName, param);
			if (o != null)
			{
				result = o.ToString();
			}
			return result;

		}
	}
}
