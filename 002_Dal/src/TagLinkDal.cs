/*
 * Reads and writes the TagLink table through static methods that pair a ? placeholder statement
 * with an object array and pass both, with dbName, to SqliteHelper. Rows are keyed by ID, which
 * the caller supplies on insert. Update, delete and lookup match on ID. A second lookup finds a
 * link by its Title. Paging goes through the helper's pager.
 */
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using Model;
using Common;

namespace Dal
{
	/// <summary>
	/// 数据访问类:TagLink
	/// </summary>
	public partial class TagLinkDal
	{
		public TagLinkDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public static int  Add(Model.TagLink model, string dbName = "")
		{
			string strSql = "insert into TagLink("
				+ "ID,Title,SortID,Url,Target,ParentID,Kind,IsLock,Style,ImageUrl)"
				+ " values("
				+ "?,?,?,?,?,?,?,?,?,?)";
			// Ten slots bound by position, ID first, in the order of the column list.
			object[] parameters = new object[10];

			parameters[0] = model.ID;
			parameters[1] = model.Title;
			parameters[2] = model.SortID;
			parameters[3] = model.Url;
			parameters[4] = model.Target;
			parameters[5] = model.ParentID;
			parameters[6] = model.Kind;
			parameters[7] = model.IsLock;
			parameters[8] = model.Style;
			parameters[9] = model.ImageUrl;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public static int  Update(Model.TagLink model, string dbName = "")
		{
			string strSql = "update TagLink set "
				+ "Title=?,"
				+ "SortID=?,"
				+ "Url=?,"
				+ "Target=?,"
				+ "ParentID=?,"
				+ "Kind=?,"
				+ "IsLock=?,"
				+ "Style=?,"
				+ "ImageUrl=?"
				+ " where ID = ?";
			// Still ten slots: ID is not in the SET list and is bound last for the WHERE clause,
			// so a link's ID cannot be changed here.
			object[] parameters = new object[10];

			parameters[0] = model.Title;
			parameters[1] = model.SortID;
			parameters[2] = model.Url;
			parameters[3] = model.Target;
			parameters[4] = model.ParentID;
			parameters[5] = model.Kind;
			parameters[6] = model.IsLock;
			parameters[7] = model.Style;
			parameters[8] = model.ImageUrl;
			parameters[9] = model.ID;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public static int  Delete(string id, string dbName = "")
		{
			string strSql = "DELETE FROM TagLink"
				+ " WHERE ID = ?";
			object[] parameters = new object[1];
			
			parameters[0] = id;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);

		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static Model.TagLink GetModel(string id, string dbName = "")
		{
			string strSql = "select ID,Title,SortID,Url,Target,ParentID,Kind,IsLock,Style,ImageUrl"
				+ " from TagLink"
				+ " where ID = ?";
			object[] parameters = new object[1];
			
			parameters[0] = id;

			SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(strSql, dbName,parameters);

			List<Model.TagLink> list = SqliteHelper.FillEntityFromReader<Model.TagLink>(dataReader);
			// Null when no link has this ID or when several do.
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
		/// 根据标签名得到一个对象实体
		/// </summary>
		public static Model.TagLink GetModelByTagName(string name, string dbName = "")
		{
			// Matches Title, not ID, so the lookup depends on titles being distinct.
			string strSql = "select ID,Title,SortID,Url,Target,ParentID,Kind,IsLock,Style,ImageUrl"
				+ " from TagLink"
				+ " where Title = ?";
			object[] parameters = new object[1];
			
			parameters[0] = name;

			SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(strSql, dbName,parameters);

			List<Model.TagLink> list = SqliteHelper.FillEntityFromReader<Model.TagLink>(dataReader);
			// If two links share the title, the count is 2 and the method returns null just as
			// when none match.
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
			// A null or empty colNames selects all ten columns; recordCount is passed by ref, so
			// the pager's value reaches the caller.
			colNames = string.IsNullOrEmpty(colNames) ? "ID,Title,SortID,Url,Target,ParentID,Kind,IsLock,Style,ImageUrl" : colNames;
			DataTable dt = SqliteHelper.ExecutePager(ref recordCount, pageIndex, pageSize, "TagLink", colNames, where, order, dbName, p);
			return dt;
		}
		#endregion  BasicMethod
	}
}
