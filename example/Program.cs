// One short use of each library: MSDB against the SQL Server stand-in (its address, "127.0.0.1,PORT",
// from the command line), and the Gridex control's events through Gridsr and AxGridsr, with the
// control stand-in of stubs/ in place of the ActiveX control.
using System;
using System.Runtime.InteropServices.ComTypes;
using AxGridsr;
using Gridsr;
using MSDB;
using Stubs;
class Program {
    static void Main(string[] args) {
        MsDB.strIP = args.Length > 0 ? args[0] : "127.0.0.1,1433";
        MsDB.DBName = "Example";
        MsDB.Exsqlcmd("drop table if exists Goods");
        MsDB.Exsqlcmd("create table Goods (Code nvarchar(10), Name nvarchar(50))");
        MsDB.Exsqlcmd("insert into Goods values ('A01', 'red pen')");
        MsDB.Exsqlcmd("insert into Goods values ('A02', 'red ink')");
        MsDB.Exsqlcmd("insert into Goods values ('B01', 'paper')");
        Console.WriteLine("GetCount: " + MsDB.GetCount("Goods"));
        Console.WriteLine("Field_Max(Code): " + MsDB.Field_Max("Code", "Goods"));
        Console.WriteLine("RecordISTrue(B01): " + MsDB.RecordISTrue("B01", "Code", "Goods"));
        Console.WriteLine("GetAField(A02): " + MsDB.GetAField("Goods", "Code", "A02", "Name"));
        Console.WriteLine("replaceData(red, blue): " + MsDB.replaceData("Goods", "Name", "red", "blue"));
        Console.WriteLine("GetArrayStr: " + string.Join(", ", MsDB.GetArrayStr("select Name from Goods order by Code")));
        MsDB.con_close();

        // Gridsr: a listener added through __Gridex_Event turns every key to upper case.
        GridexControl control = new GridexControl();
        ((__Gridex_Event)control).KeyPress += delegate(ref short keyAscii) { keyAscii = (short)char.ToUpper((char)keyAscii); };
        short key = (short)'g';
        control.FireKeyPress(ref key);
        Console.WriteLine("Gridsr: the control gets back '" + (char)key + "' for 'g'");

        // AxGridsr: the form's handler of OnKeyPressEvent; the multicaster is advised on the
        // control as AxHost does in CreateSink, which Mono's AxHost can't run.
        AxGridex grid = new AxGridex();
        grid.OnKeyPressEvent += (sender, e) => e.keyAscii = (short)'*';
        GridexControl axControl = new GridexControl();
        Guid events = typeof(__Gridex).GUID;
        IConnectionPoint point;
        int cookie;
        axControl.FindConnectionPoint(ref events, out point);
        point.Advise(new AxGridexEventMulticaster(grid), out cookie);
        key = (short)'x';
        axControl.FireKeyPress(ref key);
        Console.WriteLine("AxGridsr: the control gets back '" + (char)key + "' for 'x'");
    }
}
