/*
 * Tests the listeners that are added through GridexControl's __Gridex_Event interface, which hands
 * them to the provider named by ComEventInterface. Each test fires events and checks the values
 * the listeners wrote back through ref. It also checks that removing a listener detaches that
 * listener only. A reflection test compares every _Gridex method's DispId with the one on
 * GridexClass.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using Gridsr;
using Stubs;
using Xunit;
public class GridsrTests {
    [Fact]
    public void ListenersGetTheirEventsAndGiveTheValuesBackUntilRemoved() {
        GridexControl control = new GridexControl();
        __Gridex_Event events = control;
        int changes = 0;
        __Gridex_ChangeEventHandler onChange = () => changes++;
        events.Change += onChange;
        events.KeyPress += delegate(ref short keyAscii) { keyAscii = (short)(keyAscii + 1); };
        events.ListKeyDown += delegate(ref short keyCode, ref short modifiers) { keyCode = 40; modifiers = 1; };
        short key = 65, code = 13, shift = 0;
        control.FireChange();
        control.FireKeyPress(ref key);
        control.FireListKeyDown(ref code, ref shift);
        Assert.Equal(1, changes);
        // The KeyPress listener adds one, so 65 becomes 66.
        Assert.Equal(66, key);
        Assert.Equal(40, code);
        Assert.Equal(1, shift);
        events.Change -= onChange;
        control.FireChange();
        control.FireKeyPress(ref key);
        // The Change listener has been removed, so the count stays at 1. The KeyPress listener is
        // still attached and raises key from 66 to 67.
        Assert.Equal(1, changes);
        Assert.Equal(67, key);
    }
    [Fact]
    public void AListenerAddedTwiceIsCalledTwiceAndRemovedOnceAtATime() {
        GridexControl control = new GridexControl();
        __Gridex_Event events = control;
        __Gridex_KeyPressEventHandler next = delegate(ref short keyAscii) { keyAscii++; };
        events.Change += () => { };
        events.KeyPress += next;
        events.KeyPress += next;
        short key = 0;
        control.FireKeyPress(ref key);
        // The same delegate is added twice, so each fire runs it twice: 0 becomes 2.
        Assert.Equal(2, key);
        events.KeyPress -= next;
        control.FireKeyPress(ref key);
        // One removal takes away one of the two copies, so the next fire adds only one, giving 3.
        Assert.Equal(3, key);
    }
    [Fact]
    public void TheClassAndItsInterfaceGiveEachMemberTheSameDispId() {
        foreach (MethodInfo method in typeof(_Gridex).GetMethods()) {
            ParameterInfo[] parameters = method.GetParameters();
            System.Type[] types = System.Array.ConvertAll(parameters, p => p.ParameterType);
            // The method is looked up by name and parameter types, so an overload does not match
            // the wrong member.
            MethodInfo implemented = typeof(GridexClass).GetMethod(method.Name, types);
            Assert.Equal(method.GetCustomAttribute<DispIdAttribute>().Value, implemented.GetCustomAttribute<DispIdAttribute>().Value);
        }
    }
}
