/*
 * Reads and writes the Article table through static methods that pair a ? placeholder statement
 * with an object array and pass both, with dbName, to SqliteHelper. Rows are keyed by ID, which
 * the caller supplies on insert. Besides the basic insert, update, delete, lookup and paging, the
 * class reads one article's comments from the Comment table by matching CID to the article ID. It
 * also counts the articles that are neither of Kind 'Sys' nor locked.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using Model;
using Common;

namespace Dal
{
	/// <summary>
	/// 数据访问类:Article
	/// </summary>
	public partial class ArticleDal
	{
		public ArticleDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public static int  Add(Model.Article model, string dbName = "")
		{
			string strSql = "insert into Article("
				+ "ID,Title,CreateDate,Contents,Author,IsLock,KeyWord,Sort,TypeID,Click,Kind,Introduction)"
				+ " values("
				+ "?,?,?,?,?,?,?,?,?,?,?,?)";
			// Twelve slots bound by position, ID first, matching the column list above.
			object[] parameters = new object[12];

			parameters[0] = model.ID;
			parameters[1] = model.Title;
			parameters[2] = model.CreateDate;
			parameters[3] = model.Contents;
			parameters[4] = model.Author;
			parameters[5] = model.IsLock;
			parameters[6] = model.KeyWord;
			parameters[7] = model.Sort;
			parameters[8] = model.TypeID;
			parameters[9] = model.Click;
			parameters[10] = model.Kind;
			parameters[11] = model.Introduction;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public static int  Update(Model.Article model, string dbName = "")
		{
			string strSql = "update Article set "
				+ "Title=?,"
				+ "CreateDate=?,"
				+ "Contents=?,"
				+ "Author=?,"
				+ "IsLock=?,"
				+ "KeyWord=?,"
				+ "Sort=?,"
				+ "TypeID=?,"
				+ "Click=?,"
				+ "Kind=?,"
				+ "Introduction=?"
				+ " where ID = ?";
			// Still twelve slots: ID is left out of the SET list and bound last for the WHERE
			// clause, so an article's ID cannot be changed here.
			object[] parameters = new object[12];

			parameters[0] = model.Title;
			parameters[1] = model.CreateDate;
			parameters[2] = model.Contents;
			parameters[3] = model.Author;
			parameters[4] = model.IsLock;
			parameters[5] = model.KeyWord;
			parameters[6] = model.Sort;
			parameters[7] = model.TypeID;
			parameters[8] = model.Click;
			parameters[9] = model.Kind;
			parameters[10] = model.Introduction;
			parameters[11] = model.ID;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public static int  Delete(string id, string dbName = "")
		{
			string strSql = "DELETE FROM Article"
				+ " WHERE ID = ?";
			object[] parameters = new object[1];
			
			parameters[0] = id;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static Model.Article GetModel(string id, string dbName = "")
		{
			string strSql = "select ID,Title,CreateDate,Contents,Author,IsLock,KeyWord,Sort,TypeID,Click,Kind,Introduction"
				+ " from Article"
				+ " where ID = ?";
			object[] parameters = new object[1];
			
			parameters[0] = id;

			SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(strSql, dbName,parameters);

			List<Model.Article> list = SqliteHelper.FillEntityFromReader<Model.Article >(dataReader);
			// Null when no article has this ID or when several do.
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
			// A null or empty colNames falls back to all twelve columns; where, order and p pass
			// to the pager unchanged.
			colNames = string.IsNullOrEmpty(colNames) ? "ID,Title,CreateDate,Contents,Author,IsLock,KeyWord,Sort,TypeID,Click,Kind,Introduction" : colNames;
			DataTable dt = SqliteHelper.ExecutePager(ref recordCount, pageIndex, pageSize, "Article", colNames, where, order, dbName, p);
			return dt;
		}
		#endregion  BasicMethod

		/// <summary>
		/// 获取指定文章的评论
		/// </summary>
		public static DataTable GetComment(string ID, string dbName = "")
		{
			// Comments for one article, newest AddTime first; unlike CommentDal.GetComment it
			// leaves out ID and UrlReferrer.
			string strSql = "SELECT Name,Contents,AddTime FROM Comment"
				+ " where CID=?"
				+ " order by AddTime desc";
			object[] parameters = new object[1];

			parameters[0] = ID;

			return SqliteHelper.ExecuteDataTable(strSql,dbName, parameters);
		}

		public static int GetTotalPage(string dbName = "")
		{
			int row = 0;
			// Counts only articles whose Kind is not 'Sys' and whose IsLock is 'n'. The result is
			// that row count, not divided by any page size.
			string sql = "SELECT Count(1) FROM Article where Kind<>'Sys' and IsLock='n'";
			object o = SqliteHelper.ExecuteScalar(sql, dbName);
			// A null scalar leaves row at 0.
			if (o != null) row =  Encode.ConvertInt32(o);
			return row;
		}
	}
}
