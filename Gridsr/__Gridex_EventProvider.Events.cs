using System.Runtime.InteropServices;
using System.Threading;
namespace Gridsr
{
    internal sealed partial class __Gridex_EventProvider
    {
        /// <summary>
        ///<p> The event ListKeyDown of __Gridex_Event, kept by add_ListKeyDown and remove_ListKeyDown </p>
        /// </summary>
        event __Gridex_ListKeyDownEventHandler __Gridex_Event.ListKeyDown
        {
            add { add_ListKeyDown(value); }
            remove { remove_ListKeyDown(value); }
        }
        /// <summary>
        ///<p> The event KeyPress of __Gridex_Event, kept by add_KeyPress and remove_KeyPress </p>
        /// </summary>
        event __Gridex_KeyPressEventHandler __Gridex_Event.KeyPress
        {
            add { add_KeyPress(value); }
            remove { remove_KeyPress(value); }
        }
        /// <summary>
        ///<p> The event Change of __Gridex_Event, kept by add_Change and remove_Change </p>
        /// </summary>
        event __Gridex_ChangeEventHandler __Gridex_Event.Change
        {
            add { add_Change(value); }
            remove { remove_Change(value); }
        }
        /// <summary>
        ///<p> Unlink every listener still listed and release the connection point </p>
        /// </summary>
        public void Finalize()
        {
            Monitor.Enter(this);
            try
            {
                /// Null m_ConnectionPoint means no more lisener
                if (m_ConnectionPoint != null)
                {
                    foreach (__Gridex_SinkHelper helper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // Cleared as on removal of the last listener, so a later add calls Init again.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            /// End of Monitor.Enter(this);
            finally { Monitor.Exit(this); }
        }
    }
}
