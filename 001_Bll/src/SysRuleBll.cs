/*
 * Routes SysRule records between callers and Dal.SysRuleDal through stateless static methods. Add,
 * Update, Delete and GetModel catch every exception and return 0 or null, so a failure shows up
 * only as that value. GetPageData has no try block, so its exceptions propagate to the caller.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace Bll
{
    public class SysRuleBll
    {
        /// <summary>
        /// The result comes straight from the Dal. A 0 also covers any caught exception.
        /// </summary>
        public static int Add(Model.SysRule model, string dbName = "")
        {
            try
            {
                return Dal.SysRuleDal.Add(model, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int Update(Model.SysRule model, string dbName = "")
        {
            try
            {
                return Dal.SysRuleDal.Update(model, dbName);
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
                return Dal.SysRuleDal.Delete(id, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// The result is null after any exception, so callers must check for null before use.
        /// </summary>
        public static Model.SysRule GetModel(string id, string dbName = "")
        {
            try
            {
                return Dal.SysRuleDal.GetModel(id, dbName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The Dal writes the total through the ref recordCount. The optional strings and p are
        /// forwarded unchanged.
        /// </summary>
        public static DataTable GetPageData(ref int recordCount, int pageIndex, int pageSize, string colNames = "", string where = "", string order = "", string dbName = "", params object[] p)
        {
            return Dal.SysRuleDal.GetPageData(ref recordCount, pageIndex, pageSize, colNames, where, order, dbName, p);
        }
    }
}
