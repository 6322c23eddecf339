/*
 * Declares the COM interface that GridexClass implements with identical DispIds, so a call through
 * either one reaches the same COM member. It has no InterfaceType attribute, so it takes the
 * runtime's default dual layout and can be called through its vtable or through IDispatch by
 * DispId.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Gridsr
{
	
	[ComImport()]
	[Guid("B5241705-2DA3-411C-AF08-5BA7B9082855")]
	[TypeLibType(((short)(4304)))]
	public interface _Gridex
	{
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1610809358)]
		void Size();
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1610809360)]
		double Sum([In()] [Out()] ref short col);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1610809367)]
		void ShowList([In()] [Out()] ref short row, [In()] [Out()] ref short col);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName()]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(1745027072)]
		string get_List([In()] short i);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[SpecialName()]
		[DispId(1745027072)]
		void set_List([In()] short i, [In()] [MarshalAs(UnmanagedType.BStr)] string p1);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1610809370)]
		void AddItem([In()] [MarshalAs(UnmanagedType.BStr)] string Text);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1610809371)]
		void ClearListbox();
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(1610809372)]
		void ClearGrid();
	}
}
