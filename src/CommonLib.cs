/*
 * Runs the login-account, ARN, page-master, session and page-visit SQL, one statement per method,
 * through the DataLib passed to the constructor. Each method builds its own SqlParameter values
 * and returns a scalar, a DataTable or nothing. The only shared state is dataLibrary. Rows written
 * by PagesVisitedSave and UpdateLogOutTime are keyed by session ID, which is how GetUsageHistory
 * joins them back to their sessions.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.FO
{
    /// <summary>
    /// Data layer behind CommonLibBL: each method runs one SQL statement through the DataLib.
    /// </summary>
    public class CommonLib
    {
        DataLib dataLibrary = null;

        public CommonLib(DataLib datalib)
        {
            dataLibrary = datalib;
        }

        public int GetLoginAccountBalance()
        {
            // Subtracts the LoginUserMast row count from NoOfLoginAccounts, so 5 accounts and 1
            // user give 4. An empty LoginAccountMast yields no row, and the ?? 0 turns that null
            // into 0.
            return Convert.ToInt32(dataLibrary.ExecuteScalar(
                "SELECT NoOfLoginAccounts - (SELECT COUNT(*) FROM LoginUserMast) FROM LoginAccountMast") ?? 0);
        }
        public DataTable ARNNoExist(string arnNo)
        {
            // An empty table means the ARN number is not on file.
            return dataLibrary.ExecuteDataTable("SELECT * FROM ARNMast WHERE ARNNo = @ARNNo", new SqlParameter("@ARNNo", arnNo));
        }
        public void UpdateLogOutTime(int loginUserSessionID, DateTime logoutDateTime)
        {
            dataLibrary.ExecuteNonQuery(
                "UPDATE LoginUserSession SET LogOutDateTime = @LogOutDateTime WHERE LoginUserSessionID = @LoginUserSessionID",
                new SqlParameter("@LogOutDateTime", logoutDateTime), new SqlParameter("@LoginUserSessionID", loginUserSessionID));
        }
        public void PagesVisitedSave(int loginUserSessionID, string menuId)
        {
            // The INSERT names no columns, so the parameter order must match the PagesVisited
            // column order. The visit time comes from the local clock, not from the caller.
            dataLibrary.ExecuteNonQuery(
                "INSERT INTO PagesVisited VALUES (@LoginUserSessionID, @MenuId, @VisitedDateTime)",
                new SqlParameter("@LoginUserSessionID", loginUserSessionID),
                new SqlParameter("@MenuId", menuId), new SqlParameter("@VisitedDateTime", DateTime.Now));
        }
        public DataTable GetSMPageMast()
        {
            return dataLibrary.ExecuteDataTable("SELECT * FROM SMPageMast");
        }
        public DataTable GetUsageHistory(string dbName, DateTime startDateTime, DateTime endDateTime)
        {
            // The LEFT JOINs keep sessions with no visits and visits whose MenuId has no page,
            // with nulls in the missing columns. BETWEEN includes both ends, so a start later than
            // the end returns no rows.
            return dataLibrary.ExecuteDataTable(
                "SELECT s.LoginUserSessionID, LoginDateTime, LogOutDateTime, v.MenuId, PageName, VisitedDateTime" +
                " FROM LoginUserSession s LEFT JOIN PagesVisited v ON v.LoginUserSessionID = s.LoginUserSessionID" +
                " LEFT JOIN SMPageMast p ON p.MenuId = v.MenuId" +
                " WHERE DBName = @DBName AND LoginDateTime BETWEEN @StartDateTime AND @EndDateTime" +
                " ORDER BY LoginDateTime, VisitedDateTime",
                new SqlParameter("@DBName", dbName),
                new SqlParameter("@StartDateTime", startDateTime), new SqlParameter("@EndDateTime", endDateTime));
        }
    }
}
