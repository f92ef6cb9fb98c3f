/*
 * Reads and updates Sys_Properties rows, each identified by the pair of PName and Kind. Both
 * methods pass a ? placeholder statement and an object array to SqliteHelper along with dbName.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using Model;
using Common;

namespace Dal
{
	/// <summary>
	/// 数据访问类:Sys_Properties
	/// </summary>
	public partial class Sys_PropertiesDal
	{
		public Sys_PropertiesDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public static int  Update(Model.Sys_Properties model, string dbName = "")
		{
			string strSql = "update Sys_Properties set "
				+ "PValue=?,"
				+ "PText=?,"
				+ "Sort=?,"
				+ "IsLock=?,"
				+ "Kind=?,"
				+ "editor=?"
				+ " where PName = ? and Kind = ?";
			// Six SET values plus two WHERE values. Kind fills both slot 4 and slot 7 from the
			// same model field, so Kind is written back unchanged and only the row already holding
			// this PName and Kind is touched.
			object[] parameters = new object[8];

			parameters[0] = model.PValue;
			parameters[1] = model.PText;
			parameters[2] = model.Sort;
			parameters[3] = model.IsLock;
			parameters[4] = model.Kind;
			parameters[5] = model.editor;
			parameters[6] = model.PName;
			parameters[7] = model.Kind;

			return SqliteHelper.ExecuteNonQuery(strSql, dbName,parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public static Model.Sys_Properties GetModel(string id, string kind, string dbName = "")
		{
			string strSql = "select PValue,PText,Sort,IsLock,Kind,editor,PName"
				+ " from Sys_Properties"
				+ " where PName = ? and Kind = ?";
			object[] parameters = new object[2];
			
			// id is matched against PName, and kind narrows the match to one Kind.
			parameters[0] = id;
			parameters[1] = kind;

			SQLiteDataReader dataReader = SqliteHelper.ExecuteReader(strSql, dbName,parameters);

			List<Model.Sys_Properties> list = SqliteHelper.FillEntityFromReader<Model.Sys_Properties>(dataReader);
			// Null when no row matches the pair or when several do.
			if (list.Count == 1)
			{
				return list[0];
			}
			else
			{
				return null;
			}
		}

		#endregion  BasicMethod
	}
}
