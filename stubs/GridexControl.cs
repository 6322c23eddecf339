// Stand-in for the Gridex ActiveX control, which COM on this machine can't create: a managed
// object that is the control's connection point container and its connection point for __Gridex,
// and fires the control's events on every advised sink. Like the runtime for a COM object, it
// hands listeners added through __Gridex_Event to the provider that the interface names.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Gridsr;
namespace Stubs {
    public class GridexControl : IConnectionPointContainer, IConnectionPoint, __Gridex_Event {
        const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        SortedDictionary<int, __Gridex> sinks = new SortedDictionary<int, __Gridex>();
        int lastCookie;
        __Gridex_Event provider;
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) {
            if (riid != typeof(__Gridex).GUID) {
                throw new COMException("The control has no connection point for " + riid, CONNECT_E_NOCONNECTION);
            }
            ppCP = this;
        }
        public void Advise(object pUnkSink, out int pdwCookie) {
            pdwCookie = ++lastCookie;
            sinks.Add(pdwCookie, (__Gridex)pUnkSink);
        }
        public void Unadvise(int dwCookie) {
            if (!sinks.Remove(dwCookie)) {
                throw new COMException("No sink is advised with cookie " + dwCookie, CONNECT_E_NOCONNECTION);
            }
        }
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) {
            throw new NotImplementedException();
        }
        public void GetConnectionInterface(out Guid pIID) {
            throw new NotImplementedException();
        }
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) {
            throw new NotImplementedException();
        }
        public void EnumConnections(out IEnumConnections ppEnum) {
            throw new NotImplementedException();
        }
        // Each sink gets the values that the one before it left.
        public void FireKeyPress(ref short keyAscii) {
            foreach (__Gridex sink in new List<__Gridex>(sinks.Values)) {
                sink.KeyPress(ref keyAscii);
            }
        }
        public void FireChange() {
            foreach (__Gridex sink in new List<__Gridex>(sinks.Values)) {
                sink.Change();
            }
        }
        public void FireListKeyDown(ref short keyCode, ref short shift) {
            foreach (__Gridex sink in new List<__Gridex>(sinks.Values)) {
                sink.ListKeyDown(ref keyCode, ref shift);
            }
        }
        __Gridex_Event Provider {
            get {
                if (provider == null) {
                    ComEventInterfaceAttribute events = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(__Gridex_Event), typeof(ComEventInterfaceAttribute));
                    provider = (__Gridex_Event)Activator.CreateInstance(events.EventProvider, this);
                }
                return provider;
            }
        }
        public event __Gridex_ListKeyDownEventHandler ListKeyDown {
            add { Provider.ListKeyDown += value; }
            remove { Provider.ListKeyDown -= value; }
        }
        public event __Gridex_KeyPressEventHandler KeyPress {
            add { Provider.KeyPress += value; }
            remove { Provider.KeyPress -= value; }
        }
        public event __Gridex_ChangeEventHandler Change {
            add { Provider.Change += value; }
            remove { Provider.Change -= value; }
        }
    }
}
