/*
 * Routes Account records between callers and Dal.AccountDal through stateless static methods, one
 * per data operation. Add, Update, Delete and GetModel catch every exception and report it as 0 or
 * null. GetPageData has no such guard, so its errors reach the caller.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace Bll
{
    public class AccountBll
    {
        /// <summary>
        /// The result comes straight from AccountDal.Add. A 0 also stands for any exception, so a
        /// caller cannot tell a failed insert from a Dal result of 0.
        /// </summary>
        public static int Add(Model.Account model, string dbName = "")
        {
            try
            {
                return Dal.AccountDal.Add(model, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static int Update(Model.Account model, string dbName = "")
        {
            try
            {
                return Dal.AccountDal.Update(model, dbName);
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
                return Dal.AccountDal.Delete(id, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// The result is null after any exception, so callers must check for null before reading
        /// fields.
        /// </summary>
        public static Model.Account GetModel(string id, string dbName = "")
        {
            try
            {
                return Dal.AccountDal.GetModel(id, dbName);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// recordCount is passed by ref so the Dal can write the total back to the caller. The
        /// params array p is forwarded unchanged. dbName defaults to an empty string and is passed
        /// through as given.
        /// </summary>
        public static DataTable GetPageData(ref int recordCount, int pageIndex, int pageSize, string colNames = "", string where = "", string order = "", string dbName = "", params object[] p)
        {
            return Dal.AccountDal.GetPageData(ref recordCount, pageIndex, pageSize, colNames, where, order, dbName, p);
        }

    }
}
