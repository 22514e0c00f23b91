/*
 * Forwards requests for the login account balance, ARN number lookups, logout times, page visits,
 * the page master and usage history to a data-access CommonLib built on the shared DataLib. Each
 * public method creates a new CommonLib from the stored DataLib, passes its arguments straight
 * through, returns the result unchanged, rethrows any exception and clears the local reference in
 * finally.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.FO;

namespace Bralerio.AppServices.BusinessLogic.VMGold.FO
{
    public class CommonLibBL
    {
        string appDBName = "";
        /// <summary>
        /// Shared by every call, since each method hands it to a new CommonLib, so both
        /// constructors must receive the DataLib that the data layer should use.
        /// </summary>
        DataLib dataLibrary = null;

        /// <summary>
        /// Leaves the database name empty; use the other overload to set it.
        /// </summary>
        public CommonLibBL(DataLib datalib)
        {
            dataLibrary = datalib;
            appDBName = "";
        }
        public CommonLibBL(string appDBName, DataLib datalib)
        {
            this.appDBName = appDBName;
            dataLibrary = datalib;
        }

        public int GetLoginAccountBalance()
        {
            CommonLib objCommonLib = null;
            try
            {
                // No CommonLib instance is reused between calls; only the DataLib is shared.
                objCommonLib = new CommonLib(dataLibrary);
                return objCommonLib.GetLoginAccountBalance();
            }
            catch
            {
                // A bare throw keeps the original stack trace, and the catch adds no handling, so
                // callers see the data-layer exception as it was raised.
                throw;
            }
            finally
            {
                // Setting the local to null only drops the reference; it does not dispose
                // anything.
                objCommonLib = null;
            }
        }
        public DataTable ARNNoExist(string arnNo)
        {
            CommonLib objCommonLib = null;
            try
            {
                objCommonLib = new CommonLib(dataLibrary);
                return objCommonLib.ARNNoExist(arnNo);
            }
            catch
            {
                throw;
            }
            finally
            {
                objCommonLib = null;
            }
        }
        public void UpdateLogOutTime(int loginUserSessionID, DateTime logoutDateTime)
        {
            CommonLib objCommonLib = null;
            try
            {
                objCommonLib = new CommonLib(dataLibrary);
                // Nothing is returned, so a failure shows up only as an exception from the data
                // layer.
                objCommonLib.UpdateLogOutTime(loginUserSessionID, logoutDateTime);
            }
            catch
            {
                throw;
            }
            finally
            {
                objCommonLib = null;
            }
        }
        public void PagesVisitedSave(int loginUserSessionID, string menuId)
        {
            CommonLib objCommonLib = null;
            try
            {
                objCommonLib = new CommonLib(dataLibrary);
                objCommonLib.PagesVisitedSave(loginUserSessionID, menuId);
            }
            catch
            {
                throw;
            }
            finally
            {
                objCommonLib = null;
            }
        }
        public DataTable GetSMPageMast()
        {
            CommonLib objCommonLib = null;
            try
            {
                objCommonLib = new CommonLib(dataLibrary);
                return objCommonLib.GetSMPageMast();
            }
            catch
            {
                throw;
            }
            finally
            {
                objCommonLib = null;
            }
        }
        /// <summary>
        /// dbName comes from the caller's argument, not the appDBName field. The time window is
        /// passed through without checking that the start comes before the end.
        /// </summary>
        public DataTable GetUsageHistory(string dbName, DateTime startDateTime, DateTime endDateTime)
        {
            CommonLib objCommonLib = null;
            try
            {
                objCommonLib = new CommonLib(dataLibrary);
                return objCommonLib.GetUsageHistory(dbName, startDateTime, endDateTime);
            }
            catch
            {
                throw;
            }
            finally
            {
                objCommonLib = null;
            }
        }
    }
}
