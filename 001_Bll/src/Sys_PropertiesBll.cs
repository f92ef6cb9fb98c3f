/*
 * Forwards updates and lookups of Sys_Properties to Dal.Sys_PropertiesDal, turning any exception
 * into 0 or null.
 */
using System;
using System.Data.SqlClient;

namespace Bll
{
    public class Sys_PropertiesBll
    {
        public static int Update(Model.Sys_Properties model, string dbName = "")
        {
            try
            {
                return Dal.Sys_PropertiesDal.Update(model, dbName);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Both id and kind are forwarded unchanged to the Dal. Null covers any exception.
        /// </summary>
        public static Model.Sys_Properties GetModel(string id, string kind, string dbName = "")
        {
            try
            {
                return Dal.Sys_PropertiesDal.GetModel(id, kind, dbName);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
