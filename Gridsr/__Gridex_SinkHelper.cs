/*
 * Receives __Gridex event calls and forwards each one to the delegate in its matching field, and
 * an event whose field is null is dropped with no effect.
 */
using System.Runtime.InteropServices;

namespace Gridsr
{
	[System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class __Gridex_SinkHelper : __Gridex
	{
		
		/// <summary>
		/// Each field holds a single delegate, so one sink serves one handler, or one multicast
		/// chain, per event.
		/// </summary>
		public __Gridex_ListKeyDownEventHandler m_ListKeyDownDelegate;
		
		public __Gridex_KeyPressEventHandler m_KeyPressDelegate;
		
		public __Gridex_ChangeEventHandler m_ChangeDelegate;
		
		public int m_dwCookie;
		
		public void ListKeyDown(ref short KeyCode, ref short Shift)
		{
			if ((this.m_ListKeyDownDelegate != null))
			{
				// KeyCode and Shift are passed by reference, so a handler's changes to them flow
				// back to the caller of ListKeyDown.
				this.m_ListKeyDownDelegate(ref KeyCode, ref Shift);
			}
			else
			{
				return;
			}
		}
		
		public void KeyPress(ref short KeyAscii)
		{
			if ((this.m_KeyPressDelegate != null))
			{
				this.m_KeyPressDelegate(ref KeyAscii);
			}
			else
			{
				return;
			}
		}
		
		public void Change()
		{
			if ((this.m_ChangeDelegate != null))
			{
				this.m_ChangeDelegate();
			}
			else
			{
				return;
			}
		}
		
		/// <summary>
		/// The constructor is internal, so only code in this assembly can create a sink, and each
		/// new sink starts with no handlers and a zero cookie.
		/// </summary>
		internal __Gridex_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_ListKeyDownDelegate = null;
			this.m_KeyPressDelegate = null;
			this.m_ChangeDelegate = null;
		}
	}
}
