/*
 * Routes Comment records between callers and Dal.CommentDal through stateless static methods, with
 * no Update operation. Add, Delete and GetModel turn any exception into 0 or null. GetPageData,
 * GetComment and GetCommentCount forward straight to the Dal, so their exceptions reach the
 * caller. GetCommentCount returns a string rather than a number.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace Bll
{
    public class CommentBll
    {
        /// <summary>
        /// A 0 result comes either from the Dal or from a caught exception of any kind.
        /// </summary>
        public static int Add(Model.Comment model, string dbName = "")
        {
            try
            {
                return Dal.CommentDal.Add(model, dbName);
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
                return Dal.CommentDal.Delete(id, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// The result is null on any exception, so callers need a null check.
        /// </summary>
        public static Model.Comment GetModel(string id, string dbName = "")
        {
            try
            {
                return Dal.CommentDal.GetModel(id, dbName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// recordCount is passed by ref so the Dal can set the total row count.
        /// </summary>
        public static DataTable GetPageData(ref int recordCount, int pageIndex, int pageSize, string colNames = "", string where = "", string order = "", string dbName = "", params object[] p)
        {
            return Dal.CommentDal.GetPageData(ref recordCount, pageIndex, pageSize, colNames, where, order, dbName, p);
        }
        public static DataTable GetComment(string id, string dbName = "")
        {
            return Dal.CommentDal.GetComment(id, dbName);
        }
        /// <summary>
        /// The string comes straight from the Dal with no parsing, so callers must convert it
        /// themselves if they need a number.
        /// </summary>
        public static string GetCommentCount(string ID, string dbName = "")
        {
            return Dal.CommentDal.GetCommentCount(ID, dbName);
        }
    }
}
