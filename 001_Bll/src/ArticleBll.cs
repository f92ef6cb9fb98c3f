/*
 * Routes Article records between callers and Dal.ArticleDal through stateless static methods. Add,
 * Update, Delete and GetModel swallow any exception, returning 0 or null. GetPageData, GetComment
 * and GetTotalPage call the Dal without a guard, so their exceptions reach the caller. dbName is
 * never interpreted here; it is only forwarded.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace Bll
{
    public class ArticleBll
    {
        /// <summary>
        /// A 0 result means either that the Dal returned 0 or that an exception was caught.
        /// </summary>
        public static int Add(Model.Article model, string dbName = "")
        {
            try
            {
                return Dal.ArticleDal.Add(model, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int Update(Model.Article model, string dbName = "")
        {
            try
            {
                return Dal.ArticleDal.Update(model, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int Delete(string id, string dbName = "")
        {
            try
            {
                return Dal.ArticleDal.Delete(id, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// The result is null after any exception, so callers must check for null before use.
        /// </summary>
        public static Model.Article GetModel(string id, string dbName = "")
        {
            try
            {
                return Dal.ArticleDal.GetModel(id, dbName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The Dal fills recordCount through the ref parameter.
        /// </summary>
        public static DataTable GetPageData(ref int recordCount, int pageIndex, int pageSize, string colNames = "", string where = "", string order = "", string dbName = "", params object[] p)
        {
            return Dal.ArticleDal.GetPageData(ref recordCount, pageIndex, pageSize, colNames, where, order, dbName, p);
        }

        /// <summary>
        /// ID is forwarded as given, and any exception from the Dal propagates.
        /// </summary>
        public static DataTable GetComment(string ID, string dbName = "")
        {
            return Dal.ArticleDal.GetComment(ID, dbName);
        }

        /// <summary>
        /// The Dal computes the value, and any exception from it propagates.
        /// </summary>
        public static int GetTotalPage(string dbName = "")
        {
            return Dal.ArticleDal.GetTotalPage(dbName);
        }
    }
}
