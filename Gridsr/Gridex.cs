using System.Runtime.InteropServices;

namespace Gridsr
{
	
	/// <summary>
	/// Coclass interface of the control: _Gridex with the events of __Gridex_Event, so that
	/// new Gridex() creates a GridexClass.
	/// </summary>
	[ComImport()]
	[Guid("B5241705-2DA3-411C-AF08-5BA7B9082855")]
	[CoClass(typeof(GridexClass))]
	public interface Gridex : _Gridex, __Gridex_Event
	{
	}
}
