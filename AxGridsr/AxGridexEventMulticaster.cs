/*
 * Receives grid events through the Gridsr.__Gridex interface and forwards each to the parent
 * AxGridex as an event-argument object; for by-reference arguments, values that handlers change on
 * that object are copied back to the caller after raising.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace AxGridsr {
    [ClassInterface(ClassInterfaceType.None)]
    public class AxGridexEventMulticaster : Gridsr.__Gridex {
        AxGridex parent;
        public AxGridexEventMulticaster(AxGridex parent) {
            this.parent = parent;
        }
        public virtual void KeyPress(ref short keyAscii) {
            __Gridex_KeyPressEvent e = new __Gridex_KeyPressEvent(keyAscii);
            parent.RaiseOnKeyPressEvent(parent, e);
            // Handlers may change e.keyAscii, and this write-back returns that change to the
            // caller.
            keyAscii = e.keyAscii;
        }
        public virtual void Change() {
            EventArgs e = new EventArgs();
            parent.RaiseOnChange(parent, e);
        }
        public virtual void ListKeyDown(ref short keyCode, ref short shift) {
            __Gridex_ListKeyDownEvent e = new __Gridex_ListKeyDownEvent(keyCode, shift);
            parent.RaiseOnListKeyDown(parent, e);
            // Both values are written back, so a handler may change either one.
            keyCode = e.keyCode;
            shift = e.shift;
        }
    }
}
