/*
 * Raw-pointer helpers that read and write structures laid out at fixed byte offsets, treating
 * every type here as plain memory rather than as managed objects. The handle helpers copy a 32-bit
 * value from one handle into another and then pass the target to the native bgwo entry point,
 * while the one-argument forms pass a handle to bgwp. The box, vector, matrix, curve and attribute
 * helpers copy, zero or default fields at set offsets, and box comparisons look only at the int at
 * +8. The point arrays keep a count at +8, a second int at +12 and the element base address at
 * +20, and they index elements 1-based from that address. Addresses are stored and read as 32-bit
 * ints, so these layouts assume 32-bit pointers.
 */
using System.Data.OracleClient;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using CyveRio;

internal partial class Module1
{
	/// <summary>
	/// auna and bgwm carry no DllImport and are marked for unmanaged implementation. auna is called
	/// below with a 2D vector and an array element cast to KV3*, and bgwm with two XY arrays.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe KV2* auna(KV2* p0, KV3* p1);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe KXYAry* bgwm(KXYAry* p0, KXYAry* p1);
	/// <summary>
	/// bgwo and bgwp come from NativeKernel with the thiscall convention, so the handle pointer is
	/// passed as the instance argument. Each handle helper casts its own handle type to
	/// Handle_Standard_Transient before calling.
	/// </summary>
	[DllImport("NativeKernel", EntryPoint = "bgwo", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bgwo(Handle_Standard_Transient* p0);
	[DllImport("NativeKernel", EntryPoint = "bgwp", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bgwp(Handle_Standard_Transient* p0);

	/// <summary>
	/// Assigns aHandle to target by copying the first 32-bit value and then calling bgwo on target,
	/// and returns target so calls can be chained. Each typed handle helper below repeats these two
	/// steps; only the pointer type changes.
	/// </summary>
	[SpecialName]
	internal static unsafe Handle_TColGeom_HArray1OfBSplineCurve* auvp(Handle_TColGeom_HArray1OfBSplineCurve* target , Handle_TColGeom_HArray1OfBSplineCurve* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		// bgwo runs after the copy, so it sees the new value and not whatever target held before.
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	[SpecialName]
	internal static unsafe Handle_Adaptor2d_HCurve2d* auvq(Handle_Adaptor2d_HCurve2d* target , Handle_Adaptor2d_HCurve2d* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	[SpecialName]
	internal static unsafe Handle_Geom2d_BoundedCurve* auvr(Handle_Geom2d_BoundedCurve* target , Handle_Geom2d_BoundedCurve* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	/// <summary>
	/// Passes the handle to bgwp without touching its contents; the other one-argument handle
	/// helpers have the same shape.
	/// </summary>
	internal static unsafe void auvs(Handle_Geom2d_Curve* handle)
	{
		bgwp((Handle_Standard_Transient*)handle);
	}

	[SpecialName]
	internal static unsafe Handle_Geom2d_BezierCurve* auvt(Handle_Geom2d_BezierCurve* target , Handle_Geom2d_BezierCurve* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	internal static unsafe void auvu(Handle_Geom2d_BoundedCurve* handle)
	{
		bgwp((Handle_Standard_Transient*)handle);
	}

	[SpecialName]
	internal static unsafe Handle_Geom2d_BSplineCurve* auvv(Handle_Geom2d_BSplineCurve* target , Handle_Geom2d_BSplineCurve* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	[SpecialName]
	internal static unsafe Handle_Geom2d_TrimmedCurve* auvw(Handle_Geom2d_TrimmedCurve* target , Handle_Geom2d_TrimmedCurve* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	[SpecialName]
	internal static unsafe Handle_TColStd_SequenceNodeOfSequenceOfReal* auvx(Handle_TColStd_SequenceNodeOfSequenceOfReal* target , Handle_TColStd_SequenceNodeOfSequenceOfReal* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	[SpecialName]
	internal static unsafe Handle_Extrema_SequenceNodeOfSequenceOfPOnSurf* auvy(Handle_Extrema_SequenceNodeOfSequenceOfPOnSurf* target , Handle_Extrema_SequenceNodeOfSequenceOfPOnSurf* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	[SpecialName]
	internal static unsafe Handle_Poly_Triangulation* auvz(Handle_Poly_Triangulation* target , Handle_Poly_Triangulation* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	[SpecialName]
	internal static unsafe Handle_Poly_Polygon3D* auwa(Handle_Poly_Polygon3D* target , Handle_Poly_Polygon3D* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	[SpecialName]
	internal static unsafe Handle_Poly_Polygon2D* auwb(Handle_Poly_Polygon2D* target , Handle_Poly_Polygon2D* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	[SpecialName]
	internal static unsafe Handle_Poly_PolygonOnTriangulation* auwc(Handle_Poly_PolygonOnTriangulation* target , Handle_Poly_PolygonOnTriangulation* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	/// <summary>
	/// Copies the int at +8 and the six doubles at +16 through +56. Bytes 0 to 7 and 12 to 15 of
	/// target keep their old values. auwn repeats this exactly.
	/// </summary>
	internal static unsafe void auwf(K3DBox* target , K3DBox* source)
	{
		byte* dst = (byte*)target;
		byte* src = (byte*)source;
		*(int*)(dst + 8) = *(int*)(src + 8);
		// The loop bound is inclusive, so offsets 16, 24, 32, 40, 48 and 56 give six doubles.
		for (int offset = 16; offset <= 56; offset += 8)
		{
			*(double*)(dst + offset) = *(double*)(src + offset);
		}
	}

	/// <summary>
	/// The six comparisons order boxes only by the int at +8. The doubles play no part, so two
	/// boxes with different extents but the same int compare equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auwg(K3DBox* left , K3DBox* right)
	{
		return *(int*)((byte*)left + 8) == *(int*)((byte*)right + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auwh(K3DBox* left , K3DBox* right)
	{
		return *(int*)((byte*)left + 8) != *(int*)((byte*)right + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auwi(K3DBox* left , K3DBox* right)
	{
		return *(int*)((byte*)left + 8) < *(int*)((byte*)right + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auwj(K3DBox* left , K3DBox* right)
	{
		return *(int*)((byte*)left + 8) <= *(int*)((byte*)right + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auwk(K3DBox* left , K3DBox* right)
	{
		return *(int*)((byte*)left + 8) >= *(int*)((byte*)right + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auwl(K3DBox* left , K3DBox* right)
	{
		return *(int*)((byte*)left + 8) > *(int*)((byte*)right + 8);
	}

	/// <summary>
	/// Resets a box by zeroing the int at +8 and all six doubles, so it compares equal to any other
	/// box whose int at +8 is zero.
	/// </summary>
	internal static unsafe void auwm(K3DBox* box)
	{
		byte* dst = (byte*)box;
		*(int*)(dst + 8) = 0;
		for (int offset = 16; offset <= 56; offset += 8)
		{
			*(double*)(dst + offset) = 0d;
		}
	}

	internal static unsafe void auwn(K3DBox* target , K3DBox* source)
	{
		byte* dst = (byte*)target;
		byte* src = (byte*)source;
		*(int*)(dst + 8) = *(int*)(src + 8);
		for (int offset = 16; offset <= 56; offset += 8)
		{
			*(double*)(dst + offset) = *(double*)(src + offset);
		}
	}

	/// <summary>
	/// K2DBox has the same int at +8 but only four doubles, at +16, +24, +32 and +40, so the loop
	/// stops at 40. auxa is identical.
	/// </summary>
	internal static unsafe void auws(K2DBox* target , K2DBox* source)
	{
		byte* dst = (byte*)target;
		byte* src = (byte*)source;
		*(int*)(dst + 8) = *(int*)(src + 8);
		for (int offset = 16; offset <= 40; offset += 8)
		{
			*(double*)(dst + offset) = *(double*)(src + offset);
		}
	}

	/// <summary>
	/// As with K3DBox, equality and ordering use only the int at +8.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auwt(K2DBox* left , K2DBox* right)
	{
		return *(int*)((byte*)left + 8) == *(int*)((byte*)right + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auwu(K2DBox* left , K2DBox* right)
	{
		return *(int*)((byte*)left + 8) != *(int*)((byte*)right + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auwv(K2DBox* left , K2DBox* right)
	{
		return *(int*)((byte*)left + 8) < *(int*)((byte*)right + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auww(K2DBox* left , K2DBox* right)
	{
		return *(int*)((byte*)left + 8) <= *(int*)((byte*)right + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auwx(K2DBox* left , K2DBox* right)
	{
		return *(int*)((byte*)left + 8) >= *(int*)((byte*)right + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auwy(K2DBox* left , K2DBox* right)
	{
		return *(int*)((byte*)left + 8) > *(int*)((byte*)right + 8);
	}

	/// <summary>
	/// Zeroes the int at +8 and the four doubles.
	/// </summary>
	internal static unsafe void auwz(K2DBox* box)
	{
		byte* dst = (byte*)box;
		*(int*)(dst + 8) = 0;
		for (int offset = 16; offset <= 40; offset += 8)
		{
			*(double*)(dst + offset) = 0d;
		}
	}

	internal static unsafe void auxa(K2DBox* target , K2DBox* source)
	{
		byte* dst = (byte*)target;
		byte* src = (byte*)source;
		*(int*)(dst + 8) = *(int*)(src + 8);
		for (int offset = 16; offset <= 40; offset += 8)
		{
			*(double*)(dst + offset) = *(double*)(src + offset);
		}
	}

	/// <summary>
	/// Same assign-then-bgwo pattern, applied to the surface handle types.
	/// </summary>
	[SpecialName]
	internal static unsafe Handle_ShapeAnalysis_Surface* auxe(Handle_ShapeAnalysis_Surface* target , Handle_ShapeAnalysis_Surface* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	[SpecialName]
	internal static unsafe Handle_GeomAdaptor_GHSurface* auxf(Handle_GeomAdaptor_GHSurface* target , Handle_GeomAdaptor_GHSurface* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	internal static unsafe void auxg(Handle_Adaptor3d_HSurface* handle)
	{
		bgwp((Handle_Standard_Transient*)handle);
	}

	[SpecialName]
	internal static unsafe Handle_GeomAdaptor_HSurface* auxh(Handle_GeomAdaptor_HSurface* target , Handle_GeomAdaptor_HSurface* aHandle)
	{
		*(int*)target = *(int*)aHandle;
		bgwo((Handle_Standard_Transient*)target);
		return target;
	}

	internal static unsafe void auxi(Handle_GeomAdaptor_GHSurface* handle)
	{
		bgwp((Handle_Standard_Transient*)handle);
	}

	/// <summary>
	/// Compares addresses, not contents, so two distinct arrays that hold equal points give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auxu(KXYAry* left , KXYAry* right)
	{
		return left == right;
	}

	/// <summary>
	/// When both pointers name the same array, bgwm is skipped and self-assignment does no work;
	/// target is returned either way.
	/// </summary>
	internal static unsafe KXYAry* auxv(KXYAry* target , KXYAry* source)
	{
		if (target != source)
		{
			bgwm(target, source);
		}
		return target;
	}

	/// <summary>
	/// Sets the count at +8 to zero and leaves the int at +12 and the storage address at +20 in
	/// place.
	/// </summary>
	internal static unsafe void auya(KXYZAry* array)
	{
		*(int*)((byte*)array + 8) = 0;
	}

	/// <summary>
	/// Sets the element count to dim. The storage block starts at +4, so its +4 is the array's +8
	/// and its +8 is the array's +12. When dim exceeds the int at +12, avhp is called first. The
	/// count is then set to dim, and the int at +12 is returned as read after any avhp call.
	/// Example: with 10 at +12, dim 4 leaves +12 alone, sets the count to 4 and returns 10.
	/// </summary>
	internal static unsafe uint auyb(KXYZAry* array , uint dim)
	{
		ka* storage = (ka*)((byte*)array + 4);
		if (dim > (uint)*(int*)((byte*)storage + 8))
		{
			avhp(storage, dim);
		}
		*(int*)((byte*)storage + 4) = (int)dim;
		return (uint)*(int*)((byte*)storage + 8);
	}

	/// <summary>
	/// auyc and auyd both return the count at +8 as unsigned.
	/// </summary>
	internal static unsafe uint auyc(KXYZAry* array)
	{
		return (uint)*(int*)((byte*)array + 8);
	}

	internal static unsafe uint auyd(KXYZAry* array)
	{
		return (uint)*(int*)((byte*)array + 8);
	}

	/// <summary>
	/// Returns the address of element i, which is 1-based and not range-checked: the base at +20
	/// plus (i - 1) * 32. Example: base 4096 and i 3 give 4096 + 96 - 32 = 4160. i 0 gives the
	/// address 32 bytes before the base.
	/// </summary>
	internal static unsafe KV3* auyh(KXYZAry* array , uint i)
	{
		return (KV3*)(*(int*)((byte*)array + 20) + (int)(i * 32u) - 32);
	}

	/// <summary>
	/// Stores the x, y and z doubles of p, which sit at +8, +16 and +24 in both the KV3 and the
	/// 32-byte element.
	/// </summary>
	internal static unsafe void auyi(KXYZAry* array , uint i , KV3* p)
	{
		byte* element = (byte*)(*(int*)((byte*)array + 20) + (int)(i * 32u) - 32);
		*(double*)(element + 8) = *(double*)((byte*)p + 8);
		*(double*)(element + 16) = *(double*)((byte*)p + 16);
		*(double*)(element + 24) = *(double*)((byte*)p + 24);
	}

	/// <summary>
	/// Reads element i back into p, the reverse of auyi.
	/// </summary>
	internal static unsafe void auyj(KXYZAry* array , uint i , KV3* p)
	{
		byte* element = (byte*)(*(int*)((byte*)array + 20) + (int)(i * 32u) - 32);
		*(double*)((byte*)p + 8) = *(double*)(element + 8);
		*(double*)((byte*)p + 16) = *(double*)(element + 16);
		*(double*)((byte*)p + 24) = *(double*)(element + 24);
	}

	/// <summary>
	/// Stores a 2D point into element i and writes z as 0, so no earlier z value remains.
	/// </summary>
	internal static unsafe void auyi(KXYZAry* array , uint i , KV2* p)
	{
		byte* element = (byte*)(*(int*)((byte*)array + 20) + (int)(i * 32u) - 32);
		*(double*)(element + 8) = *(double*)((byte*)p + 8);
		*(double*)(element + 16) = *(double*)((byte*)p + 16);
		*(double*)(element + 24) = 0d;
	}

	/// <summary>
	/// Reaches the same element through the storage block at +4, whose +16 is the array's +20, and
	/// passes p and that element to auna.
	/// </summary>
	internal static unsafe void auyj(KXYZAry* array , uint i , KV2* p)
	{
		ka* storage = (ka*)((byte*)array + 4);
		auna(p, (KV3*)(*(int*)((byte*)storage + 16) + (int)(i * 32u) - 32));
	}

	/// <summary>
	/// KV4 holds four doubles at +8 through +32. auyn and auyp copy them, with only auyn returning
	/// target, and auyo zeroes them.
	/// </summary>
	internal static unsafe KV4* auyn(KV4* target , KV4* source)
	{
		byte* dst = (byte*)target;
		byte* src = (byte*)source;
		for (int offset = 8; offset <= 32; offset += 8)
		{
			*(double*)(dst + offset) = *(double*)(src + offset);
		}
		return target;
	}

	internal static unsafe KV4* auyo(KV4* vector)
	{
		byte* dst = (byte*)vector;
		for (int offset = 8; offset <= 32; offset += 8)
		{
			*(double*)(dst + offset) = 0d;
		}
		return vector;
	}

	internal static unsafe void auyp(KV4* target , KV4* source)
	{
		byte* dst = (byte*)target;
		byte* src = (byte*)source;
		for (int offset = 8; offset <= 32; offset += 8)
		{
			*(double*)(dst + offset) = *(double*)(src + offset);
		}
	}

	/// <summary>
	/// Same count reset as auya, for the four-component array.
	/// </summary>
	internal static unsafe void auyt(KXYZWAry* array)
	{
		*(int*)((byte*)array + 8) = 0;
	}

	/// <summary>
	/// Same sizing rule as auyb, but with the yv storage block and with avhr called when dim
	/// exceeds the int at +12.
	/// </summary>
	internal static unsafe uint auyu(KXYZWAry* array , uint dim)
	{
		yv* storage = (yv*)((byte*)array + 4);
		if (dim > (uint)*(int*)((byte*)storage + 8))
		{
			avhr(storage, dim);
		}
		*(int*)((byte*)storage + 4) = (int)dim;
		return (uint)*(int*)((byte*)storage + 8);
	}

	internal static unsafe uint auyv(KXYZWAry* array)
	{
		return (uint)*(int*)((byte*)array + 8);
	}

	internal static unsafe uint auyw(KXYZWAry* array)
	{
		return (uint)*(int*)((byte*)array + 8);
	}

	/// <summary>
	/// Elements here are 40 bytes, so element i is at base + (i - 1) * 40. For example, i 2 gives
	/// base + 40.
	/// </summary>
	internal static unsafe KV4* auza(KXYZWAry* array , uint i)
	{
		return (KV4*)(*(int*)((byte*)array + 20) + (int)(i * 40u) - 40);
	}

	/// <summary>
	/// Writes x, y and z from p and sets the fourth double at +32 to 0.
	/// </summary>
	internal static unsafe void auzb(KXYZWAry* array , uint i , KV3* p)
	{
		byte* element = (byte*)(*(int*)((byte*)array + 20) + (int)(i * 40u) - 40);
		*(double*)(element + 8) = *(double*)((byte*)p + 8);
		*(double*)(element + 16) = *(double*)((byte*)p + 16);
		*(double*)(element + 24) = *(double*)((byte*)p + 24);
		*(double*)(element + 32) = 0d;
	}

	internal static unsafe void auzc(KXYZWAry* array , uint i , KV3* p)
	{
		byte* element = (byte*)(*(int*)((byte*)array + 20) + (int)(i * 40u) - 40);
		*(double*)((byte*)p + 8) = *(double*)(element + 8);
		*(double*)((byte*)p + 16) = *(double*)(element + 16);
		*(double*)((byte*)p + 24) = *(double*)(element + 24);
	}

	/// <summary>
	/// For a 2D input, both z and the fourth double are set to 0.
	/// </summary>
	internal static unsafe void auzb(KXYZWAry* array , uint i , KV2* p)
	{
		byte* element = (byte*)(*(int*)((byte*)array + 20) + (int)(i * 40u) - 40);
		*(double*)(element + 8) = *(double*)((byte*)p + 8);
		*(double*)(element + 16) = *(double*)((byte*)p + 16);
		*(double*)(element + 24) = 0d;
		*(double*)(element + 32) = 0d;
	}

	/// <summary>
	/// The 40-byte element is passed to auna cast to KV3*, along with p.
	/// </summary>
	internal static unsafe void auzc(KXYZWAry* array , uint i , KV2* p)
	{
		yv* storage = (yv*)((byte*)array + 4);
		auna(p, (KV3*)(*(int*)((byte*)storage + 16) + (int)(i * 40u) - 40));
	}

	/// <summary>
	/// Always returns false without reading curve.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool auzi(KSysBaseCurve* curve)
	{
		return false;
	}

	/// <summary>
	/// Copies the byte at +4 and the int at +8. auzm copies these same two fields plus the byte at
	/// +20 and the doubles at +24 and +32.
	/// </summary>
	internal static unsafe void auzj(KSysBaseCurve* target , KSysBaseCurve* source)
	{
		*((byte*)target + 4) = *((byte*)source + 4);
		*(int*)((byte*)target + 8) = *(int*)((byte*)source + 8);
	}

	internal static unsafe void auzm(KBaseCurve* target , KBaseCurve* source)
	{
		byte* dst = (byte*)target;
		byte* src = (byte*)source;
		*(dst + 4) = *(src + 4);
		*(int*)(dst + 8) = *(int*)(src + 8);
		*(dst + 20) = *(src + 20);
		*(double*)(dst + 24) = *(double*)(src + 24);
		*(double*)(dst + 32) = *(double*)(src + 32);
	}

	/// <summary>
	/// Sets the byte at +20 to 1 and both doubles to 0. The fields at +4 and +8 keep their values.
	/// </summary>
	internal static unsafe void auzn(KBaseCurve* curve)
	{
		byte* dst = (byte*)curve;
		*(sbyte*)(dst + 20) = 1;
		*(double*)(dst + 24) = 0d;
		*(double*)(dst + 32) = 0d;
	}

	/// <summary>
	/// KM22 is four doubles starting at offset 0, unlike the vectors, whose data begins at +8. auzq
	/// and auzs both copy all four values and return target.
	/// </summary>
	[SpecialName]
	internal static unsafe KM22* auzq(KM22* target , KM22* source)
	{
		double* dst = (double*)target;
		double* src = (double*)source;
		dst[0] = src[0];
		dst[1] = src[1];
		dst[2] = src[2];
		dst[3] = src[3];
		return target;
	}

	/// <summary>
	/// Writes [0]=1, [1]=0, [2]=0, [3]=1, which makes indices 0 and 3 the diagonal.
	/// </summary>
	internal static unsafe KM22* auzr(KM22* matrix)
	{
		double* dst = (double*)matrix;
		dst[0] = 1d;
		dst[1] = 0d;
		dst[2] = 0d;
		dst[3] = 1d;
		return matrix;
	}

	internal static unsafe KM22* auzs(KM22* target , KM22* source)
	{
		double* dst = (double*)target;
		double* src = (double*)source;
		dst[0] = src[0];
		dst[1] = src[1];
		dst[2] = src[2];
		dst[3] = src[3];
		return target;
	}

	internal static unsafe void auzw(KD2* direction)
	{
	}

	/// <summary>
	/// Copies the matrix into the rotation, then sets the flag byte at +40 to 1 when the diagonal
	/// sum exceeds 2 - knm; in that case all four entries are overwritten with the identity. Only
	/// the diagonal is tested, so off-diagonal entries are discarded whenever the test passes.
	/// Example: a diagonal of 1.0 and 0.9999999 sums to 1.9999999, which passes only if knm is
	/// greater than 0.0000001.
	/// </summary>
	internal static unsafe void auzy(KR22* rotation , KM22* matrix)
	{
		double* dst = (double*)rotation;
		double* src = (double*)matrix;
		dst[0] = src[0];
		dst[1] = src[1];
		dst[2] = src[2];
		dst[3] = src[3];
		bool isIdentity = dst[3] + dst[0] > 2d - knm;
		*((byte*)rotation + 40) = (byte)(isIdentity ? 1 : 0);
		if (isIdentity)
		{
			dst[0] = 1d;
			dst[1] = 0d;
			dst[2] = 0d;
			dst[3] = 1d;
		}
	}

	/// <summary>
	/// Reruns the same test on the rotation's current entries, refreshing the flag at +40 and
	/// snapping to identity when the test passes. A flag set earlier is cleared if the entries no
	/// longer pass.
	/// </summary>
	internal static unsafe void auzz(KR22* rotation)
	{
		double* dst = (double*)rotation;
		bool isIdentity = dst[0] + dst[3] > 2d - knm;
		*((byte*)rotation + 40) = (byte)(isIdentity ? 1 : 0);
		if (isIdentity)
		{
			dst[0] = 1d;
			dst[1] = 0d;
			dst[2] = 0d;
			dst[3] = 1d;
		}
	}

	internal static unsafe void avac(KR22* rotation)
	{
	}

	/// <summary>
	/// Copies x and y at +8 and +16 and returns target cast to KV2, so the point's memory is then
	/// used as a vector.
	/// </summary>
	internal static unsafe KV2* avae(K2DP* target , K2DP* source)
	{
		*(double*)((byte*)target + 8) = *(double*)((byte*)source + 8);
		*(double*)((byte*)target + 16) = *(double*)((byte*)source + 16);
		return (KV2*)target;
	}

	internal static unsafe void avai(KP2* point)
	{
	}

	/// <summary>
	/// Calls arkh on the storage at +4 with m * n, then records m at +28 and n at +32. The product
	/// is unsigned and wraps, so m 65536 and n 65536 ask for 0.
	/// </summary>
	internal static unsafe KMmn* aval(KMmn* matrix , uint m , uint n)
	{
		arkh((bk*)((byte*)matrix + 4), m * n);
		*(int*)((byte*)matrix + 28) = (int)m;
		*(int*)((byte*)matrix + 32) = (int)n;
		return matrix;
	}

	internal static unsafe K2DBezier* avat(K2DBezier* target , K2DBezier* source)
	{
		// Leaves the copy to avaw and returns target for chaining.
		avaw(target, source);
		return target;
	}

	internal static unsafe KSysBaseCurve.CurveRprs avau(K2DBezier* curve)
	{
		return KSysBaseCurve.CurveRprs.Bezier;
	}

	internal static unsafe KSysBaseCurve.CurveDim avav(K2DBezier* curve)
	{
		return KSysBaseCurve.CurveDim.Dim2;
	}

	/// <summary>
	/// Copies the five doubles at +8 through +40.
	/// </summary>
	internal static unsafe void avax(K2DBezier* target , K2DBezier* source)
	{
		byte* dst = (byte*)target;
		byte* src = (byte*)source;
		for (int offset = 8; offset <= 40; offset += 8)
		{
			*(double*)(dst + offset) = *(double*)(src + offset);
		}
	}

	/// <summary>
	/// Passes the address 60 bytes before curve to auxx as a KXYAry, so curve must lie inside an
	/// enclosing block that has the array at that offset.
	/// </summary>
	internal static unsafe void avba(K2DBezier* curve)
	{
		auxx((KXYAry*)((byte*)curve - 60));
	}

	internal static unsafe KSysBaseCurve.CurveDim avbc(K3DBezier* curve)
	{
		return KSysBaseCurve.CurveDim.Dim3;
	}

	/// <summary>
	/// Sizes the grid's point storage to m * n elements, calling avhp when that count exceeds the
	/// int at +12. It then stores the count at +8, m at +28 and n at +32. Example: m 3 and n 4 give
	/// a count of 12.
	/// </summary>
	internal static unsafe KGmn* avbh(KGmn* grid , uint m , uint n)
	{
		uint count = m * n;
		ka* storage = (ka*)((byte*)grid + 4);
		if (count > (uint)*(int*)((byte*)storage + 8))
		{
			avhp(storage, count);
		}
		*(int*)((byte*)storage + 4) = (int)count;
		*(int*)((byte*)grid + 28) = (int)m;
		*(int*)((byte*)grid + 32) = (int)n;
		return grid;
	}

	internal static unsafe void avbk(KGmn* grid)
	{
		// The grid is passed to auxz as a KXYZAry, which relies on KGmn starting with the same
		// layout.
		auxz((KXYZAry*)grid);
	}

	/// <summary>
	/// Copies the two ints at 0 and 4, then the grid at +8 through avbg with 1 as its third
	/// argument.
	/// </summary>
	[SpecialName]
	internal static unsafe K3DBezierPatch* avbp(K3DBezierPatch* target , K3DBezierPatch* bez)
	{
		*(int*)target = *(int*)bez;
		*(int*)((byte*)target + 4) = *(int*)((byte*)bez + 4);
		avbg((KGmn*)((byte*)target + 8), (KGmn*)((byte*)bez + 8), 1);
		return target;
	}

	/// <summary>
	/// Same as avbh for the four-component storage, using avhr.
	/// </summary>
	internal static unsafe KCPmn* avbr(KCPmn* grid , uint m , uint n)
	{
		uint count = m * n;
		yv* storage = (yv*)((byte*)grid + 4);
		if (count > (uint)*(int*)((byte*)storage + 8))
		{
			avhr(storage, count);
		}
		*(int*)((byte*)storage + 4) = (int)count;
		*(int*)((byte*)grid + 28) = (int)m;
		*(int*)((byte*)grid + 32) = (int)n;
		return grid;
	}

	internal static unsafe void avbu(KCPmn* grid)
	{
		auzf((KXYZWAry*)grid);
	}

	/// <summary>
	/// Fills in default attributes: the ints at 0 and 4 become 1, the three doubles become 0, the
	/// byte at +32 is cleared and the int at +36 becomes -1. avca writes the same values but does
	/// not return the pointer.
	/// </summary>
	internal static unsafe KActPntAtt* avby(KActPntAtt* attributes)
	{
		byte* dst = (byte*)attributes;
		*(int*)dst = 1;
		*(int*)(dst + 4) = 1;
		*(double*)(dst + 8) = 0d;
		*(double*)(dst + 16) = 0d;
		*(double*)(dst + 24) = 0d;
		*(sbyte*)(dst + 32) = 0;
		*(int*)(dst + 36) = -1;
		return attributes;
	}

	/// <summary>
	/// Copies every attribute field, including the single byte at +32. Bytes 33 to 35 are not
	/// copied.
	/// </summary>
	internal static unsafe void avbz(KActPntAtt* target , KActPntAtt* source)
	{
		byte* dst = (byte*)target;
		byte* src = (byte*)source;
		*(int*)dst = *(int*)src;
		*(int*)(dst + 4) = *(int*)(src + 4);
		*(double*)(dst + 8) = *(double*)(src + 8);
		*(double*)(dst + 16) = *(double*)(src + 16);
		*(double*)(dst + 24) = *(double*)(src + 24);
		*(dst + 32) = *(src + 32);
		*(int*)(dst + 36) = *(int*)(src + 36);
	}

	internal static unsafe void avca(KActPntAtt* attributes)
	{
		byte* dst = (byte*)attributes;
		*(int*)dst = 1;
		*(int*)(dst + 4) = 1;
		*(double*)(dst + 8) = 0d;
		*(double*)(dst + 16) = 0d;
		*(double*)(dst + 24) = 0d;
		*(sbyte*)(dst + 32) = 0;
		*(int*)(dst + 36) = -1;
	}

	/// <summary>
	/// Sets defaults: the double at 0 becomes 0, the byte at +8 becomes 1, the int at +12 becomes
	/// 0, and bytes +16 to +19 become 0, 0, 1 and 0.
	/// </summary>
	internal static unsafe void avcd(KActPtsAtt* attributes)
	{
		byte* dst = (byte*)attributes;
		*(double*)dst = 0d;
		*(sbyte*)(dst + 8) = 1;
		*(int*)(dst + 12) = 0;
		*(sbyte*)(dst + 16) = 0;
		*(sbyte*)(dst + 17) = 0;
		*(sbyte*)(dst + 18) = 1;
		*(sbyte*)(dst + 19) = 0;
	}

	internal static unsafe void avcn(KI3DPtDi* point)
	{
	}

	internal static unsafe K3DActPnt* avcq(K3DActPnt* target , K3DActPnt* source)
	{
		avcy(target, source);
		return target;
	}

	/// <summary>
	/// Returns the first int of the attribute block, which starts at +48.
	/// </summary>
	internal static unsafe uint avcr(K3DActPnt* point)
	{
		return (uint)*(int*)((byte*)point + 48);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool avcs(K3DActPnt* point)
	{
		return false;
	}

	/// <summary>
	/// Writes pt's x, y and z into the position block that begins at +16, whose coordinates sit at
	/// +24, +32 and +40.
	/// </summary>
	internal static unsafe void avct(K3DActPnt* point , KV3* pt)
	{
		*(double*)((byte*)point + 24) = *(double*)((byte*)pt + 8);
		*(double*)((byte*)point + 32) = *(double*)((byte*)pt + 16);
		*(double*)((byte*)point + 40) = *(double*)((byte*)pt + 24);
	}

	/// <summary>
	/// point must not be null: the null check only produces a null base, which is then
	/// dereferenced.
	/// </summary>
	internal static unsafe void ActPntGetPosition(K3DActPnt* point , KV3* pt)
	{
		byte* position = point != null ? (byte*)point + 16 : null;
		*(double*)((byte*)pt + 8) = *(double*)(position + 8);
		*(double*)((byte*)pt + 16) = *(double*)(position + 16);
		*(double*)((byte*)pt + 24) = *(double*)(position + 24);
	}

	/// <summary>
	/// Returns the double at +56, which is the attribute block's first double.
	/// </summary>
	internal static unsafe double ActPntDeviation(K3DActPnt* point)
	{
		return *(double*)((byte*)point + 56);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool avcw(K3DActPnt* point)
	{
		return false;
	}

	/// <summary>
	/// Always reports a Cartesian coordinate system, whatever the point holds.
	/// </summary>
	internal static unsafe CsyTyp avcx(K3DActPnt* point)
	{
		return CsyTyp.Cartesian;
	}

	internal static unsafe void avcy(K3DActPnt* target , K3DActPnt* source)
	{
		byte* dst = (byte*)target;
		// The attributes at +48 and the position at +16 are each copied field by field, and the
		// direction block at +80 goes through aqvd. Source must not be null.
		byte* attributes = source != null ? (byte*)source + 48 : null;
		*(int*)(dst + 48) = *(int*)attributes;
		*(int*)(dst + 52) = *(int*)(attributes + 4);
		*(double*)(dst + 56) = *(double*)(attributes + 8);
		*(double*)(dst + 64) = *(double*)(attributes + 16);
		*(double*)(dst + 72) = *(double*)(attributes + 24);
		*(dst + 80) = *(attributes + 32);
		*(int*)(dst + 84) = *(int*)(attributes + 36);
		byte* position = source != null ? (byte*)source + 16 : null;
		*(double*)(dst + 24) = *(double*)(position + 8);
		*(double*)(dst + 32) = *(double*)(position + 16);
		*(double*)(dst + 40) = *(double*)(position + 24);
		// The attribute byte and int copied to +80 and +84 fall inside the block at +80 that aqvd
		// receives as target. Keeping aqvd last means whatever it writes there is what remains.
		aqvd((KD3L*)(dst + 80), (KD3L*)((byte*)source + 80));
	}

	/// <summary>
	/// Passes di first and the point's block at +80 second, the same target-then-source order that
	/// aqvd gets in avcy.
	/// </summary>
	internal static unsafe void avcz(K3DActPnt* point , KD3* di)
	{
		AssignD3(di, (KD3*)((byte*)point + 80));
	}

	/// <summary>
	/// Reads the three doubles at +88, +96 and +104, which are the coordinates inside the block at
	/// +80.
	/// </summary>
	internal static unsafe void avda(K3DActPnt* point , KV3* di)
	{
		*(double*)((byte*)di + 8) = *(double*)((byte*)point + 88);
		*(double*)((byte*)di + 16) = *(double*)((byte*)point + 96);
		*(double*)((byte*)di + 24) = *(double*)((byte*)point + 104);
	}

	/// <summary>
	/// Writes di into the point's direction block, since aqvd takes its target first.
	/// </summary>
	internal static unsafe void avdb(K3DActPnt* point , KV3* di)
	{
		aqvd((KD3L*)((byte*)point + 80), (KD3L*)di);
	}

	/// <summary>
	/// Copies the point's direction block out into di.
	/// </summary>
	internal static unsafe void avdc(K3DActPnt* point , KD3L* di)
	{
		aqvd(di, (KD3L*)((byte*)point + 80));
	}

	/// <summary>
	/// Writes di into the point's direction block, the reverse of avdc.
	/// </summary>
	internal static unsafe void avdd(K3DActPnt* point , KD3L* di)
	{
		aqvd((KD3L*)((byte*)point + 80), di);
	}
}
