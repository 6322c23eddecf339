/*
 * Tests MsDB against the SqlServer class over TDS. The fixture starts one server for the class, on
 * a port the system picks and with a new temporary folder. Each test sets MsDB's static address
 * and a new database name, so it begins with an empty database file. Goods creates three rows that
 * the lookup tests rely on. The tests also check that the connection is Closed after each helper
 * returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using MSDB;
using Stubs;
using Xunit;
public class SqlServerFixture {
    /// <summary>
    /// With port 0 the listener gets a free port, which Port reads back after Start.
    /// </summary>
    public SqlServer Server = new SqlServer(0, Path.Combine(Path.GetTempPath(), "msdb-tests-" + Guid.NewGuid().ToString("N")));
    public SqlServerFixture() {
        Server.Start();
    }
}
// MsDB keeps its settings and connection in static fields, so its tests run one at a time, each on a database of its own.
public class MsDBTests : IClassFixture<SqlServerFixture> {
    public MsDBTests(SqlServerFixture fixture) {
        // SqlClient reads "host,port" as an address and a TCP port.
        MsDB.strIP = "127.0.0.1," + fixture.Server.Port;
        // On login the server opens the file named after this database plus ".db", so a new name
        // gives an empty database.
        MsDB.DBName = "test" + Guid.NewGuid().ToString("N");
    }
    static void Goods() {
        // CREATE is not INSERT, UPDATE or DELETE, so the server sends DONE without a count, and
        // SqlClient reports -1 rows.
        Assert.Equal(-1, MsDB.Exsqlcmd("create table Goods (Code nvarchar(10), Name nvarchar(50), Qty int)"));
        Assert.Equal(1, MsDB.Exsqlcmd("insert into Goods values ('A01', 'red pen', 5)"));
        Assert.Equal(1, MsDB.Exsqlcmd("insert into Goods values ('B07', 'red ink', 30)"));
        Assert.Equal(1, MsDB.Exsqlcmd("insert into Goods values ('A02', 'paper', 2)"));
    }
    [Fact]
    public void ConnectsAndCloses() {
        SqlConnection con = MsDB.getcon();
        Assert.Equal(ConnectionState.Open, con.State);
        MsDB.con_close();
        Assert.Equal(ConnectionState.Closed, con.State);
        new MsDB().con_open();
        Assert.Equal(ConnectionState.Open, MsDB.Myconn.State);
        MsDB.con_close();
    }
    [Fact]
    public void GetconGivesNullWhereNothingListens() {
        // The freshly freed port has no listener, so the connection fails and getcon gives null.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        MsDB.strIP = "127.0.0.1," + ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Assert.Null(MsDB.getcon());
    }
    [Fact]
    public void ExsqlcmdGivesTheRowsAffectedAndZeroOnError() {
        Goods();
        // Only A01 and A02 match 'A%', so two rows change.
        Assert.Equal(2, MsDB.Exsqlcmd("update Goods set Qty = Qty + 1 where Code like 'A%'"));
        // SQLite's error comes back as an ERROR token and SqlClient raises SqlException. The test
        // expects Exsqlcmd to give 0 for it.
        Assert.Equal(0, MsDB.Exsqlcmd("update NoSuchTable set Qty = 1"));
    }
    [Fact]
    public void ReadsAQuery() {
        Goods();
        SqlDataReader reader = MsDB.getReader("select Code, Qty from Goods where Qty > 2 order by Qty");
        Assert.True(reader.Read());
        Assert.Equal("A01", reader.GetString(0));
        // Every Qty fits in int, so the column is sent 4 bytes wide and GetInt32 reads it.
        Assert.Equal(5, reader.GetInt32(1));
        Assert.True(reader.Read());
        Assert.Equal(30, reader.GetInt32(1));
        Assert.False(reader.Read());
        reader.Close();
        Assert.Equal(new[] { "A01", "A02", "B07" }, MsDB.GetArrayStr("select Code from Goods order by Code"));
        Assert.Equal(ConnectionState.Closed, MsDB.Myconn.State);
        // Rows are in Code order (A01, A02, B07), and the numbers come back as text.
        Assert.Equal(new[] { "5", "2", "30" }, MsDB.GetArrayStr("select Qty from Goods order by Code"));
    }
    [Fact]
    public void LooksUpATable() {
        Goods();
        Assert.Equal(3, MsDB.GetCount("Goods"));
        Assert.Equal(ConnectionState.Closed, MsDB.Myconn.State);
        Assert.Equal("B07", MsDB.Field_Max("Code", "Goods"));
        Assert.Equal(ConnectionState.Closed, MsDB.Myconn.State);
        // The result is "30", the largest Qty, as text.
        Assert.Equal("30", MsDB.Field_Max("Qty", "Goods"));
        Assert.True(MsDB.RecordISTrue("A02", "Code", "Goods"));
        Assert.Equal(ConnectionState.Closed, MsDB.Myconn.State);
        Assert.False(MsDB.RecordISTrue("A03", "Code", "Goods"));
        Assert.Equal("red ink", MsDB.GetAField("Goods", "Code", "B07", "Name"));
        Assert.Equal(ConnectionState.Closed, MsDB.Myconn.State);
        Assert.Equal("5", MsDB.GetAField("Goods", "Code", "A01", "Qty"));
    }
    [Fact]
    public void LooksUpAnEmptyTable() {
        MsDB.Exsqlcmd("create table Goods (Code nvarchar(10), Name nvarchar(50))");
        Assert.Equal(0, MsDB.GetCount("Goods"));
        // MAX over no rows gives a NULL, and Field_Max is expected to give "" for it.
        Assert.Equal("", MsDB.Field_Max("Code", "Goods"));
        Assert.False(MsDB.RecordISTrue("A01", "Code", "Goods"));
        Assert.Equal("", MsDB.GetAField("Goods", "Code", "A01", "Name"));
    }
    [Fact]
    public void ReplacesTextInAColumn() {
        Goods();
        // All three rows count as affected, not only the two names that contain 'red'.
        Assert.Equal(3, MsDB.replaceData("Goods", "Name", "red", "blue"));
        Assert.Equal(new[] { "blue pen", "paper", "blue ink" }, MsDB.GetArrayStr("select Name from Goods order by Code"));
    }
}
