/*
 * Checks that the control's events reach the handlers of an AxGridex. It advises the multicaster
 * on a GridexControl itself, as CreateSink would. It then checks that each handler's changes come
 * back to the control.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using AxGridsr;
using Gridsr;
using Stubs;
using Xunit;
public class AxGridsrTests {
    [Fact]
    public void TheControlsEventsReachTheFormsHandlersAndTheirChangesGoBack() {
        AxGridex grid = new AxGridex();
        object changed = null;
        grid.OnKeyPressEvent += (sender, e) => e.keyAscii = (short)char.ToUpper((char)e.keyAscii);
        grid.OnListKeyDown += (sender, e) => { e.keyCode = 9; e.shift = (short)(e.shift | 2); };
        grid.OnChange += (sender, e) => changed = sender;
        // The host's part: AxHost connects the multicaster to the control's __Gridex point.
        GridexControl control = new GridexControl();
        Guid iid = typeof(__Gridex).GUID;
        IConnectionPoint point;
        int cookie;
        control.FindConnectionPoint(ref iid, out point);
        // The multicaster passes the grid itself as sender, so OnChange records grid.
        point.Advise(new AxGridexEventMulticaster(grid), out cookie);
        short key = (short)'a', code = 13, shift = 1;
        control.FireKeyPress(ref key);
        control.FireListKeyDown(ref code, ref shift);
        control.FireChange();
        Assert.Equal('A', (char)key);
        Assert.Equal(9, code);
        // The handler keeps the incoming shift of 1 and adds 2, giving 3.
        Assert.Equal(3, shift);
        Assert.Same(grid, changed);
    }
}
