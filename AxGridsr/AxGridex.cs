/*
 * Wraps the Gridex ActiveX control in a Windows Forms AxHost and turns its COM events into .NET
 * events. AxHost calls AttachInterfaces to keep the control's _Gridex interface in ocx. CreateSink
 * advises an AxGridexEventMulticaster over this wrapper and keeps the cookie that DetachSink later
 * disconnects. The multicaster calls the internal Raise methods, and each of them invokes its
 * public event only when a handler is attached. The argument classes keep their values in public
 * writable fields, and the tests expect a handler's changes to them to reach the control.
 */
using System;
using System.Windows.Forms;
namespace AxGridsr {
    [AxHost.Clsid("{5BBAB2BD-4A80-40F3-A202-3CE4B3068EAB}")]
    public class AxGridex : AxHost {
        Gridsr._Gridex ocx;
        AxGridexEventMulticaster eventMulticaster;
        AxHost.ConnectionPointCookie cookie;
        /// <summary>
        /// The base constructor takes the same CLSID as the attribute above, without braces.
        /// </summary>
        public AxGridex() : base("5BBAB2BD-4A80-40F3-A202-3CE4B3068EAB") {
        }
        public event __Gridex_KeyPressEventHandler OnKeyPressEvent;
        public event EventHandler OnChange;
        public event __Gridex_ListKeyDownEventHandler OnListKeyDown;
        protected override void AttachInterfaces() {
            // The cast throws InvalidCastException if the object does not implement _Gridex.
            ocx = (Gridsr._Gridex)GetOcx();
        }
        protected override void CreateSink() {
            // The control calls the multicaster on its __Gridex connection point, and the
            // multicaster raises this control's events.
            eventMulticaster = new AxGridexEventMulticaster(this);
            cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(Gridsr.__Gridex));
        }
        protected override void DetachSink() {
            cookie.Disconnect();
        }
        /// <summary>
        /// With no handler attached, the event is dropped.
        /// </summary>
        internal void RaiseOnKeyPressEvent(object sender, __Gridex_KeyPressEvent e) {
            if (OnKeyPressEvent != null) {
                OnKeyPressEvent(sender, e);
            }
        }
        internal void RaiseOnChange(object sender, EventArgs e) {
            if (OnChange != null) {
                OnChange(sender, e);
            }
        }
        internal void RaiseOnListKeyDown(object sender, __Gridex_ListKeyDownEvent e) {
            if (OnListKeyDown != null) {
                OnListKeyDown(sender, e);
            }
        }
    }
    public delegate void __Gridex_KeyPressEventHandler(object sender, __Gridex_KeyPressEvent e);
    public class __Gridex_KeyPressEvent {
        /// <summary>
        /// A handler may overwrite this field.
        /// </summary>
        public short keyAscii;
        public __Gridex_KeyPressEvent(short keyAscii) {
            this.keyAscii = keyAscii;
        }
    }
    public delegate void __Gridex_ListKeyDownEventHandler(object sender, __Gridex_ListKeyDownEvent e);
    public class __Gridex_ListKeyDownEvent {
        public short keyCode;
        /// <summary>
        /// This is the modifier state that arrives with keyCode.
        /// </summary>
        public short shift;
        public __Gridex_ListKeyDownEvent(short keyCode, short shift) {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }
}
