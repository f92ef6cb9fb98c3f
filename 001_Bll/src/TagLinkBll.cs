/*
 * Routes TagLink records between callers and Dal.TagLinkDal through stateless static methods. Add,
 * Update, Delete, GetModel and GetModelByTagName catch every exception and report it as 0 or null.
 * GetPageData has no guard, so its exceptions propagate. Lookups can go by id or by tag name.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace Bll
{
    public class TagLinkBll
    {
        /// <summary>
        /// The result comes straight from the Dal. A 0 also stands for any caught exception.
        /// </summary>
        public static int Add(Model.TagLink model, string dbName = "")
        {
            try
            {
                return Dal.TagLinkDal.Add(model, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int Update(Model.TagLink model, string dbName = "")
        {
            try
            {
                return Dal.TagLinkDal.Update(model, dbName);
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
                return Dal.TagLinkDal.Delete(id, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// The result is null after any exception, so callers must check for null.
        /// </summary>
        public static Model.TagLink GetModel(string id, string dbName = "")
        {
            try
            {
                return Dal.TagLinkDal.GetModel(id, dbName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The Dal sets the total row count through the ref recordCount. The filter arguments and p
        /// are passed on unchanged.
        /// </summary>
        public static DataTable GetPageData(ref int recordCount, int pageIndex, int pageSize, string colNames = "", string where = "", string order = "", string dbName = "", params object[] p)
        {
            return Dal.TagLinkDal.GetPageData(ref recordCount, pageIndex, pageSize, colNames, where, order, dbName, p);
        }
        /// <summary>
        /// name is forwarded to the Dal as given. A null result covers any exception as well as
        /// whatever the Dal returns when nothing matches.
        /// </summary>
        public static Model.TagLink GetModelByTagName(string name, string dbName = "")
        {
            try
            {
                return Dal.TagLinkDal.GetModelByTagName(name, dbName);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
