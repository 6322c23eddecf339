/*
 * Exposes a COM object to managed code as a class that implements _Gridex, Gridex and
 * __Gridex_Event. The runtime forwards every call to the COM object, because each body is extern
 * and marked InternalCall with Runtime code, so no managed code runs. Each DispId matches its
 * counterpart in _Gridex. ComSourceInterfaces names __Gridex as the interface the object uses to
 * raise events.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Gridsr
{
	
	[TypeLibType(((short)(32)))]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("Gridsr.__Gridex\0\0")]
	[Guid("5BBAB2BD-4A80-40F3-A202-3CE4B3068EAB")]
	[ComImport()]
	public class GridexClass : _Gridex, Gridex, __Gridex_Event
	{
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1610809358)]
		public virtual extern void Size();
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1610809360)]
		public virtual extern double Sum([In()] [Out()] ref short col);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1610809367)]
		public virtual extern void ShowList([In()] [Out()] ref short row, [In()] [Out()] ref short col);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName()]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(1745027072)]
		public virtual extern string get_List([In()] short i);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName()]
		[DispId(1745027072)]
		public virtual extern void set_List([In()] short i, [In()] [MarshalAs(UnmanagedType.BStr)] string p1);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1610809370)]
		public virtual extern void AddItem([In()] [MarshalAs(UnmanagedType.BStr)] string Text);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1610809371)]
		public virtual extern void ClearListbox();
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1610809372)]
		public virtual extern void ClearGrid();
		
		[method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern event __Gridex_ListKeyDownEventHandler ListKeyDown;
		
		[method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern event __Gridex_KeyPressEventHandler KeyPress;
		
		[method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern event __Gridex_ChangeEventHandler Change;
	}
}
