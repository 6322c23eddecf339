using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Threading;
namespace Gridsr
{
    ///<summary>
    ///<p>Event provider for server events, connecting listener delegates to the server's connection point</p>
    /// </summary>
    internal sealed partial class __Gridex_EventProvider : __Gridex_Event, IDisposable
    {
        /// <summary>
        ///<p>Link point container for FindConnectionPoint</p>
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        ///<p>Connection point help array m_aEventSinkHelpers</p>
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        ///<p> Original connection point </p>
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        /// <summary>
        ///<p> Connection point initializer </p>
        /// </summary>
        private void Init()
        {
            /// Connection point initializer
            IConnectionPoint cp = null;
            System.Guid g;
            // Guid(byte[]) needs exactly 16 bytes and reads the first 4, next 2 and next 2 as
            // little-endian fields, so the array follows that layout, not the text order of the
            // GUID.
            byte[] IID = new byte[16];
            IID[0] = 0x56;
            IID[1] = 0x8d;
            IID[2] = 0x3e;
            IID[3] = 0xc2;
            IID[4] = 0x14;
            IID[5] = 0xbb;
            IID[6] = 0x60;
            IID[7] = 0x45;
            IID[8] = 0x88;
            IID[9] = 0xe0;
            IID[10] = 0x37;
            IID[11] = 0x2e;
            IID[12] = 0x88;
            IID[13] = 0x87;
            IID[14] = 0x6d;
            IID[15] = 0xc1;
            g = new Guid(IID);
            // A failing HRESULT surfaces as a COMException, which leaves m_ConnectionPoint null
            // and stops the add before any helper is created.
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out cp);
            m_ConnectionPoint = cp;
            // The list is created only here, so it and m_ConnectionPoint are set together and, on
            // removal of the last listener, cleared together.
            m_aEventSinkHelpers = new ArrayList();
        }
        /// <summary>
        ///<p> Add listener to listen the event ListKeyDown </p>
        /// </summary>
        /// <param name="pDelegate">[in] The C# delegation object to be added as a listener to this event</param>
        public void add_ListKeyDown(__Gridex_ListKeyDownEventHandler pDelegate)
        {
            /// Add listener to listen the event ListKeyDown
            Monitor.Enter(this);
            // Adds and removes are serialized on this instance, so two first-time adds cannot both
            // run Init and create two connection points.
            try
            {
                // Connects lazily on the first add, and again after the last listener was removed
                // and the point released.
                if (m_ConnectionPoint == null) Init();
                __Gridex_SinkHelper helper = new __Gridex_SinkHelper();
                // Every listener gets its own sink and Advise cookie, so the same delegate added
                // twice is called twice and needs two removes.
                int cookie = 0;
                /// Setup link point with the sink helper
                m_ConnectionPoint.Advise(helper, out cookie);
                // Advise runs before the helper is listed, so a failed Advise leaves no helper
                // whose cookie Unadvise would reject.
                helper.m_dwCookie = cookie;
                /// Store the delegate
                helper.m_ListKeyDownDelegate = pDelegate;
                /// Add the delegate
                m_aEventSinkHelpers.Add(helper);
            }
            /// End of Monitor.Enter(this);
            finally { Monitor.Exit(this); }
        }
        /// <summary>
        ///<p> Remove listener for event ListKeyDown </p>
        /// </summary>
        /// <param name="pDelegate">[in] The C# delegation object to be removed as a listener from this event</param>
        public void remove_ListKeyDown(__Gridex_ListKeyDownEventHandler pDelegate)
        {
            /// Remove listener for event ListKeyDown
            Monitor.Enter(this);
            try
            {
                /// Null m_aEventSinkHelpers means no more lisener
                /// Remove and unlink this lisener if it is in the list
                if (m_aEventSinkHelpers != null)
                {
                    // The count is taken before RemoveAt; the loop breaks right after a removal,
                    // so the stale count is never used to index.
                    int nCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        __Gridex_SinkHelper helper = (__Gridex_SinkHelper)m_aEventSinkHelpers[i];
                        // A helper carries only one delegate, so helpers for the other events have
                        // this field null and are skipped. Delegate Equals matches the same target
                        // and method, and only the first match is removed.
                        if (helper.m_ListKeyDownDelegate != null && helper.m_ListKeyDownDelegate.Equals(pDelegate))
                        {
                            /// Remove this lisener from the list
                            m_aEventSinkHelpers.RemoveAt(i);
                            /// Unlink this lisener if found
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            /// If the connection point is the last listener, then release the connction point
                            if (nCount <= 1)
                            {
                                // A count of 1 before removal means the list is now empty;
                                // clearing both fields makes the next add call Init for a fresh
                                // point and list.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            /// Stop the 'for loop' once finished
                            break;
                        }
                    }
                }
            }
            /// End of Monitor.Enter(this);
            finally { Monitor.Exit(this); }
        }
        /// <summary>
        ///<p> Add listener to listen the event KeyPress </p>
        /// </summary>
        /// <param name="pDelegate">[in] The C# delegation object to be added as a listener to this event</param>
        public void add_KeyPress(__Gridex_KeyPressEventHandler pDelegate)
        {
            /// Add listener to listen the event KeyPress
            Monitor.Enter(this);
            try
            {
                // Same lazy connect as ListKeyDown; the point is shared by all three events.
                if (m_ConnectionPoint == null) Init();
                __Gridex_SinkHelper helper = new __Gridex_SinkHelper();
                // One sink and cookie per listener, as for ListKeyDown.
                int cookie = 0;
                /// Setup link point with the sink helper
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                /// Store the delegate
                helper.m_KeyPressDelegate = pDelegate;
                /// Add the delegate
                m_aEventSinkHelpers.Add(helper);
            }
            /// End of Monitor.Enter(this);
            finally { Monitor.Exit(this); }
        }
        /// <summary>
        ///<p> Remove listener for event KeyPress </p>
        /// </summary>
        /// <param name="pDelegate">[in] The C# delegation object to be removed as a listener from this event</param>
        public void remove_KeyPress(__Gridex_KeyPressEventHandler pDelegate)
        {
            /// Remove listener for event KeyPress
            Monitor.Enter(this);
            try
            {
                /// Null m_aEventSinkHelpers means no more lisener
                /// Remove and unlink this lisener if it is in the list
                if (m_aEventSinkHelpers != null)
                {
                    // Count taken before removal, as for ListKeyDown.
                    int nCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        __Gridex_SinkHelper helper = (__Gridex_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_KeyPressDelegate != null && helper.m_KeyPressDelegate.Equals(pDelegate))
                        {
                            /// Remove this lisener from the list
                            m_aEventSinkHelpers.RemoveAt(i);
                            /// Unlink this lisener if found
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            /// If the connection point is the last listener, then release the connction point
                            if (nCount <= 1)
                            {
                                // Released only when the removed helper was the last one of any
                                // event kind.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            /// Stop the 'for loop' once finished
                            break;
                        }
                    }
                }
            }
            /// End of Monitor.Enter(this);
            finally { Monitor.Exit(this); }
        }
        /// <summary>
        ///<p> Add listener to listen the event Change </p>
        /// </summary>
        /// <param name="pDelegate">[in] The C# delegation object to be added as a listener to this event</param>
        public void add_Change(__Gridex_ChangeEventHandler pDelegate)
        {
            /// Add listener to listen the event Change
            Monitor.Enter(this);
            try
            {
                // Same lazy connect as the other events.
                if (m_ConnectionPoint == null) Init();
                __Gridex_SinkHelper helper = new __Gridex_SinkHelper();
                // One sink and cookie per listener, as for the other events.
                int cookie = 0;
                /// Setup link point with the sink helper
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                /// Store the delegate
                helper.m_ChangeDelegate = pDelegate;
                /// Add the delegate
                m_aEventSinkHelpers.Add(helper);
            }
            /// End of Monitor.Enter(this);
            finally { Monitor.Exit(this); }
        }
        /// <summary>
        ///<p> Remove listener for event Change </p>
        /// </summary>
        /// <param name="pDelegate">[in] The C# delegation object to be removed as a listener from this event</param>
        public void remove_Change(__Gridex_ChangeEventHandler pDelegate)
        {
            /// Remove listener for event Change
            Monitor.Enter(this);
            try
            {
                /// Null m_aEventSinkHelpers means no more lisener
                /// Remove and unlink this lisener if it is in the list
                if (m_aEventSinkHelpers != null)
                {
                    // Count taken before removal, as for the other events.
                    int nCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < nCount; i++)
                    {
                        __Gridex_SinkHelper helper = (__Gridex_SinkHelper)m_aEventSinkHelpers[i];
                        if (helper.m_ChangeDelegate != null && helper.m_ChangeDelegate.Equals(pDelegate))
                        {
                            /// Remove this lisener from the list
                            m_aEventSinkHelpers.RemoveAt(i);
                            /// Unlink this lisener if found
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            /// If the connection point is the last listener, then release the connction point
                            if (nCount <= 1)
                            {
                                // Released only when the removed helper was the last one of any
                                // event kind.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            /// Stop the 'for loop' once finished
                            break;
                        }
                    }
                }
            }
            /// End of Monitor.Enter(this);
            finally { Monitor.Exit(this); }
        }
        /// <summary>
        /// <p> constructor</p>
        /// </summary>
        /// <param name="container">[in] connection point container of the server object</param>
        public __Gridex_EventProvider(System.Object container) { m_ConnectionPointContainer = (IConnectionPointContainer)container; }
        /// <summary>
        ///<p> dispose self </p>
        /// </summary>
        public void Dispose()
        {
            Finalize();
            // Finalization is suppressed only after the cleanup call returns; if that call throws,
            // the object stays registered for finalization.
            GC.SuppressFinalize(this);
        }
    }
}
