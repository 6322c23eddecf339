/*
 * Declares the event interface of GridexClass as dispatch-only, so the COM object raises each
 * event through IDispatch by DispId 1, 2 or 3. The file also holds the delegate types that managed
 * handlers must match.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Gridsr
{
	
	[ComImport()]
	[Guid("C23E8D56-BB14-4560-88E0-372E88876DC1")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(((short)(4240)))]
	public interface __Gridex
	{
		
		/// <summary>
		/// PreserveSig keeps each signature as declared instead of turning a failure HRESULT into
		/// an exception.
		/// </summary>
		[PreserveSig()]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1)]
		void ListKeyDown([In()] [Out()] ref short KeyCode, [In()] [Out()] ref short Shift);
		
		[PreserveSig()]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(2)]
		void KeyPress([In()] [Out()] ref short KeyAscii);
		
		[PreserveSig()]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(3)]
		void Change();
	}
	
	[ComVisible(false)]
	public delegate void __Gridex_ListKeyDownEventHandler([In()] [Out()] ref short KeyCode, [In()] [Out()] ref short Shift);
	
	[ComVisible(false)]
	public delegate void __Gridex_KeyPressEventHandler([In()] [Out()] ref short KeyAscii);
	
	[ComVisible(false)]
	public delegate void __Gridex_ChangeEventHandler();
}
