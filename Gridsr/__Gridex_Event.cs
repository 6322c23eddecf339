using System.Runtime.InteropServices;

namespace Gridsr
{
	
	/// <summary>
	/// Managed face of the __Gridex events; for a COM object the runtime creates the provider named
	/// here, handing it the object, and passes each add and remove to it.
	/// </summary>
	[ComEventInterface(typeof(__Gridex), typeof(__Gridex_EventProvider))]
	[TypeLibType(((short)(16)))]
	[ComVisible(false)]
	public interface __Gridex_Event
	{
		
		event __Gridex_ListKeyDownEventHandler ListKeyDown;
		
		event __Gridex_KeyPressEventHandler KeyPress;
		
		event __Gridex_ChangeEventHandler Change;
	}
}
