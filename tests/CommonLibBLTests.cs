/*
 * Each test builds a fresh in-memory database from Schema.sql with seed rows: 5 accounts, one
 * user, ARN A1, page M1 named Home, and three sessions, two of them on DB1. xUnit creates a new
 * instance for every test, so writes made in one test are not seen by another.
 */
using System;
using System.IO;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BusinessLogic.VMGold.FO;
using Xunit;

public class CommonLibBLTests
{
    DataLib db = new DataLib("Data Source=:memory:");
    CommonLibBL bl;
    DateTime jan1 = new DateTime(2026, 1, 1), feb1 = new DateTime(2026, 2, 1);

    public CommonLibBLTests()
    {
        db.ExecuteNonQuery(File.ReadAllText(AppContext.BaseDirectory + "Schema.sql") +
            "INSERT INTO LoginAccountMast VALUES (5);INSERT INTO LoginUserMast VALUES (1,'a');" +
            "INSERT INTO ARNMast VALUES ('A1','');INSERT INTO SMPageMast VALUES ('M1','Home');" +
            "INSERT INTO LoginUserSession VALUES (1,'DB1','2026-01-01 00:00:00',NULL)," +
            "(2,'DB2','2026-01-01 00:00:00',NULL),(3,'DB1','2026-02-01 00:00:00',NULL)");
        bl = new CommonLibBL(db);
    }

    [Fact]
    public void Balance()
    {
        // 5 accounts minus 1 user.
        Assert.Equal(4, bl.GetLoginAccountBalance());
        db.ExecuteNonQuery("DELETE FROM LoginAccountMast");
        Assert.Equal(0, bl.GetLoginAccountBalance());
    }

    [Fact]
    public void ARNNo()
    {
        Assert.Single(bl.ARNNoExist("A1").Rows);
        Assert.Empty(bl.ARNNoExist("A2").Rows);
    }

    [Fact]
    public void PagesMaster() => Assert.Single(bl.GetSMPageMast().Rows);

    [Fact]
    public void VisitAndLogOut()
    {
        bl.PagesVisitedSave(1, "M1");
        bl.UpdateLogOutTime(1, feb1);
        // A start and end both set to jan1 still match session 1, because BETWEEN includes both
        // ends.
        var row = bl.GetUsageHistory("DB1", jan1, jan1).Rows[0];
        Assert.Equal("Home", row["PageName"]);
        Assert.Equal(feb1, Convert.ToDateTime(row["LogOutDateTime"]));
    }

    [Fact]
    public void UsageHistory()
    {
        bl = new CommonLibBL("App", db);
        var rows = bl.GetUsageHistory("DB1", jan1, feb1).Rows;
        Assert.Equal(2, rows.Count);
        // Rows are ordered by LoginDateTime, so session 3 on Feb 1 comes second. SQLite returns
        // its ID as a long.
        Assert.Equal(3L, rows[1][0]);
        // A reversed range returns no rows.
        Assert.Empty(bl.GetUsageHistory("DB1", feb1, jan1).Rows);
    }
}
