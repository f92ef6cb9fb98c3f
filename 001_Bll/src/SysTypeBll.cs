/*
 * Routes SysType records between callers and Dal.SysTypeDal through stateless static methods. Add,
 * Update, Delete and GetModel convert any exception into 0 or null instead of throwing.
 * GetPageData forwards directly to the Dal, so its exceptions reach the caller.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace Bll
{
    public class SysTypeBll
    {
        /// <summary>
        /// A 0 result means either that the Dal returned 0 or that an exception occurred.
        /// </summary>
        public static int Add(Model.SysType model, string dbName = "")
        {
            try
            {
                return Dal.SysTypeDal.Add(model, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int Update(Model.SysType model, string dbName = "")
        {
            try
            {
                return Dal.SysTypeDal.Update(model, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// KeyField is passed to SysTypeDal.Delete unchanged. Any exception yields 0.
        /// </summary>
        public static int Delete(string KeyField, string dbName = "")
        {
            try
            {
                return Dal.SysTypeDal.Delete(KeyField, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// The result is null on any exception, so callers should check for null before use.
        /// </summary>
        public static Model.SysType GetModel(string id, string dbName = "")
        {
            try
            {
                return Dal.SysTypeDal.GetModel(id, dbName);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// recordCount is passed by ref so the Dal can return the total alongside the page table.
        /// </summary>
        public static DataTable GetPageData(ref int recordCount, int pageIndex, int pageSize, string colNames = "", string where = "", string order = "", string dbName = "", params object[] p)
        {
            return Dal.SysTypeDal.GetPageData(ref recordCount, pageIndex, pageSize, colNames, where, order, dbName, p);
        }
    }
}
