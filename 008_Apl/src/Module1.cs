/*
 * Static helpers over native-layout records, reached through raw pointers and fixed byte offsets
 * rather than typed fields. In strings, length is at +4, capacity at +8, the data pointer at +16
 * and a 1-based read cursor at +24. State records keep a severity at +28, and vectors and matrices
 * keep doubles from +8 on. Name comparison, string assignment, memmove and sqrt are external
 * native routines. Errors go through LogFatalError, and qualified names expose one part, numbered
 * 1, held in a name embedded 12 bytes in.
 */
using System;using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;


unsafe partial class Module1
{	
	/// <summary>
	/// Natively implemented name equality, wrapped by NameEqual; the bool crosses the boundary as
	/// one byte.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool NativeNameEquals(KName* left,KName* right);
	
	/// <summary>
	/// Three-way native comparison; NameLess, NameGreater and the other ordering wrappers use only
	/// the sign of its result.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
	public static  extern int NativeNameCompare(KName* left,KName* right);
	
	/// <summary>
	/// Standard C memmove, so overlapping source and destination regions are allowed; the count is
	/// 32-bit, so one call moves at most uint.MaxValue bytes.
	/// </summary>
	[DllImport("libc", EntryPoint="memmove", SetLastError = true, CallingConvention=CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void* memmove(void* dst,void* src,UInt32 count);
	
	/// <summary>
	/// Copies text from a KStr into a KString; callers pass KName pointers cast to KStr, so a
	/// name's leading layout is read as a string.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
	public static extern KString* NativeStringAssign(KString* target,KStr* source);
	
	[DllImport("libm.so.6", EntryPoint="sqrt", SetLastError = true, CallingConvention=CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern double Sqrt(double value);	
	
	
	
	static internal double abs(double x)
	{
		return System.Math.Abs(x);
	}

	/// <summary>
	/// 2.0f is exact in float, so widening it gives exactly 2.0 and fbw becomes about 1.41421356.
	/// </summary>
	static internal void InitSqrt2()
	{

		fbw = System.Math.Sqrt((double)2.0f);
	}

	static internal void InitSqrt3()
	{
		eym = System.Math.Sqrt((double)3.0f);
	}

	/// <summary>
	/// Reads fbw, so InitSqrt2 must run first; with it, fbc is about 0.70710678.
	/// </summary>
	static internal void InitInvSqrt2()
	{
		fbc = (double)(1.0f) / fbw;
	}

	/// <summary>
	/// This and the next three initializers narrow a double to float, keeping only about seven
	/// significant digits.
	/// </summary>
	static internal void InitFloatConst1()
	{

		fah = (float)ftm;
	}

	static internal void InitFloatConst2()
	{

		eys = (float)fpw;
	}

	static internal void InitFloatConst3()
	{

		fuk = (float)evo;
	}

	static internal void InitFloatConst4()
	{

		ewn = (float)fdz;
	}

	/// <summary>
	/// Reports only when ok is false, with no message text; the overload below passes a byte-string
	/// message along.
	/// </summary>
	static internal void TrackError([MarshalAs(UnmanagedType.U1)]bool ok,DrareNoClassId cid,int fep)
	{
		if(!ok)
			LogFatalError(cid,fep,null);
	}

	static internal void TrackError([MarshalAs(UnmanagedType.U1)]bool ok,DrareNoClassId cid,int fep,byte* s)
	{
		if(!ok)
			LogFatalError(cid,fep,s);
	}

	static internal void Bnds([MarshalAs(UnmanagedType.U1)]bool ok)
	{
	}

	/// <summary>
	/// Returns the magnitude of a with the sign of b, and zero b counts as positive: sign(3,-2) is
	/// -3 and sign(-5,0) is 5. Math.Abs throws OverflowException for int.MinValue.
	/// </summary>
	static internal int sign(int a,int b)
	{
		int c = System.Math.Abs(a);
		if(b<0)
			c = -c;
		return c;
	}

	/// <summary>
	/// Counts bytes up to the NUL terminator, like C strlen; a null pointer yields 0 instead of
	/// being read.
	/// </summary>
	static internal uint StrLen(byte* st)
	{

		uint length = 0u;
		if(st!=null)
		{
			byte* end = st;
			while(*end!=0)
				end++;
			length = (uint)(end-st);
		}
		return length;
	}

	static internal void NotNil(void* p)
	{
		if(p==null)
			LogFatalError((DrareNoClassId)57481,1,null);
	}

	static internal void Memmove(void*  dst,void*  src,uint ll)
	{

		memmove(dst,src,ll);
	}

	/// <summary>
	/// Reads the 32-bit value at offset 16 and uses it as the data pointer; StringBuffer and
	/// IsStringData read the same slot.
	/// </summary>
	static internal byte* StringData(KString* str)
	{
		return (byte*)*(int*)((long)str+16);
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool IsStringData(KString* str,byte* data)
	{
		return data==(byte*)*(int*)((long)str+16);
	}

	static internal byte* StringBuffer(KString* str)
	{
		return (byte*)*(int*)((long)str+16);
	}

	/// <summary>
	/// Appends one byte and keeps the string NUL-terminated. needed counts the terminator, and arlg
	/// is asked to grow capacity (+8) when needed exceeds it. For "ab" (length 2), the new length
	/// is 3, needed is 4, data[2] gets chr and data[3] gets 0. Only the low byte of chr is stored.
	/// </summary>
	static internal void AppendChar(KString* str,uint chr)
	{

		uint length = (uint)(*(int*)((long)str+4)+1);
		uint needed = length+1u;
		// The second test below reports a fatal error if capacity still cannot hold the new
		// length.
		if(needed>(uint)(*(int*)((long)str+8)))
			arlg((aw*)(str),needed);
		if(length>(uint)(*(int*)((long)str+8)))
			LogFatalError((DrareNoClassId)57355,2,null);
		*(int*)((long)str+4) = (int)length;
		byte* data = (byte*)*(int*)((long)str+16);
		data[(int)length-1] = (byte)chr;
		data[(int)length] = 0;
	}

	static internal void StringArrayAppend(KStringAry* array,KString* s)
	{
		StringArrayAdd((ay*)(array),s);
	}

	/// <summary>
	/// The first int is cleared and the second holds p; CopySortItem copies the same two ints.
	/// </summary>
	static internal KSortItem* InitSortItem(KSortItem* item,uint p)
	{

		*(int*)((long)item) = 0;
		*(int*)((long)item+4) = (int)p;
		return item;
	}

	static internal KSortItem* CopySortItem(KSortItem* item,KSortItem* other)
	{

		*(int*)((long)item) = *(int*)((long)other);
		*(int*)((long)item+4) = *(int*)((long)other+4);
		return item;
	}

	/// <summary>
	/// Fills offsets +4 to +20 and leaves the first four bytes of the record untouched.
	/// </summary>
	static internal void InitError(KErro* error,int ec,uint eid,ErrSevCode sv,DrareNoClassId cl,Facility f)
	{

		*(int*)((long)error+4) = ec;
		*(int*)((long)error+8) = (int)eid;
		*(int*)((long)error+12) = (int)(sv);
		*(int*)((long)error+16) = (int)(cl);
		*(int*)((long)error+20) = (int)(f);
	}

	/// <summary>
	/// Clears the flag at +5; the list at +8 is truncated and the severity zeroed only when the
	/// severity is nonzero. ClearState performs the same steps.
	/// </summary>
	static internal void ResetState(KState* state)
	{
		*(sbyte*)((long)state+5) = 0;
		if(*(int*)((long)state+28)!=0)
		{
			ListTruncate((be*)((long)state+8),0u);
			*(int*)((long)state+28) = 0;
		}
	}

	static internal void ClearState(KState* state)
	{
		*(sbyte*)((long)state+5) = 0;
		if(*(int*)((long)state+28)!=0)
		{
			ListTruncate((be*)((long)state+8),0u);
			*(int*)((long)state+28) = 0;
		}
	}

	/// <summary>
	/// Severity zero means no error; StateHasError returns the opposite.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool StateIsOk(KState* state)
	{
		return *(int*)((long)state+28)==0;
	}

	/// <summary>
	/// Same as StateAddError with facility 0.
	/// </summary>
	static internal void SetStateError(KState* state,int ec,uint eid,ErrSevCode sv,DrareNoClassId cl)
	{
		StateAddError(state,ec,eid,sv,cl,(Facility)0);
	}

	static internal KErro* StateLastError(KState* state)
	{
		LogFatalError((DrareNoClassId)57345,0,null);
		return null;
	}

	/// <summary>
	/// Starts with severity 0, the flag at +4 set and the flag at +5 cleared; the list at +8 is not
	/// touched.
	/// </summary>
	static internal void InitState(KState* state)
	{

		*(int*)((long)state+28) = 0;
		*(sbyte*)((long)state+4) = 1;
		*(sbyte*)((long)state+5) = 0;
	}

	/// <summary>
	/// Keeps the maximum severity seen, compared as int values: with a stored 2, severity 1 leaves
	/// 2 and severity 3 raises it to 3.
	/// </summary>
	static internal void RaiseSeverity(KState* state,ErrSevCode sv)
	{
		if((int)(sv)>*(int*)((long)state+28))
			*(int*)((long)state+28) = (int)(sv);
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool StateHasError(KState* state)
	{
		return *(int*)((long)state+28)!=0;
	}

	/// <summary>
	/// Rewinds the 1-based cursor to 1 and returns the first byte, or 0 when the length is 0.
	/// </summary>
	static internal uint StrFirst(KStr* str)
	{

		*(int*)((long)str+24) = 1;
		byte* data = (byte*)*(int*)((long)str+16);
		int c;
		if(1u>(uint)(*(int*)((long)str+4)))
			c = 0;
		else
			c = *data;
		return (uint)c;
	}

	static internal uint StrFirstNonBlank(KStr* str)
	{

		*(int*)((long)str+24) = 1;
		return StrSkipBlanks(str);
	}

	/// <summary>
	/// Compared unsigned, so the end is reached once the cursor passes the length.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool StrAtEnd(KStr* str)
	{
		return (uint)(*(int*)((long)str+24))>(uint)(*(int*)((long)str+4));
	}

	/// <summary>
	/// The cursor is 1-based, hence data[position-1]; a cursor past the length yields 0.
	/// </summary>
	static internal uint StrCurrent(KStr* str)
	{

		byte* data = (byte*)*(int*)((long)str+16);
		uint position = (uint)(*(int*)((long)str+24));
		int c;
		if(position>(uint)(*(int*)((long)str+4)))
			c = 0;
		else
			c = data[(int)position-1];
		return (uint)c;
	}

	/// <summary>
	/// Advances the cursor over bytes at or below 32 (space and control characters) and leaves it
	/// on the first other byte, which is returned. For "  x" from cursor 1, it steps to 2, then 3,
	/// and returns 'x' (120) with the cursor at 3. The result is 0 at the end or on a NUL byte, and
	/// an empty or exhausted string returns 0 without moving.
	/// </summary>
	static internal uint StrSkipBlanks(KStr* str)
	{

		byte* data = (byte*)*(int*)((long)str+16);
		uint position = (uint)(*(int*)((long)str+24));
		uint length = (uint)(*(int*)((long)str+4));
		uint c;
		if(position>length)
			c = 0;
		else
			c = data[(int)position-1];
		if(c!=0)
		{
			while(c<=32u)
			{
				*(int*)((long)str+24) = *(int*)((long)str+24)+1;
				position = (uint)(*(int*)((long)str+24));
				if(position>length)
					c = 0;
				else
					c = data[(int)position-1];
				if(c==0)
					break;
			}
		}
		return c;
	}

	/// <summary>
	/// A negative step that would bring the cursor to 0 or below is reported before the cursor
	/// changes. From cursor 3, a step of -2 gives 1, and -3 is reported. The byte at the new
	/// position is returned, or 0 past the length.
	/// </summary>
	static internal uint StrMove(KStr* str,int i)
	{

		if(i<0&&*(int*)((long)str+24)+i<=0)
			LogFatalError((DrareNoClassId)57356,1,null);
		*(int*)((long)str+24) = *(int*)((long)str+24)+i;
		int position = *(int*)((long)str+24);
		byte* data = (byte*)*(int*)((long)str+16);
		int c;
		if((uint)(position)>(uint)(*(int*)((long)str+4)))
			c = 0;
		else
			c = data[position-1];
		return (uint)c;
	}

	/// <summary>
	/// Performs StrMove's range check without moving the cursor.
	/// </summary>
	static internal void StrCheckMove(KStr* str,int i)
	{
		if(i<0&&*(int*)((long)str+24)+i<=0)
			LogFatalError((DrareNoClassId)57356,1,null);
	}

	static internal void SortSwap(KSort* sort,uint i,uint j)
	{
		LogFatalError((DrareNoClassId)57509,1,null);
	}

	/// <summary>
	/// Hands the part of the record starting at offset 4 to ariq; VecSwap does the same with ariw.
	/// </summary>
	static internal void UIntVecSwap(KUIVec* vec,uint i,uint j)
	{
		ariq((bj*)((long)vec+4),i,j);
	}

	static internal void VecSwap(KVec* vec,uint i,uint j)
	{

		ariw((bm*)((long)vec+4),i,j);
	}

	/// <summary>
	/// Converts a 1-based component index to 0-based.
	/// </summary>
	static internal uint V3Index(KV3* vec,uint i)
	{
		return i-1u;
	}

	/// <summary>
	/// Components sit at +8, +16 and +24; the first eight bytes are left as they are.
	/// </summary>
	static internal KV3* V3Zero(KV3* vec)
	{

		*(double*)((long)vec+8) = 0d;
		*(double*)((long)vec+16) = 0d;
		*(double*)((long)vec+24) = 0d;
		return vec;
	}

	/// <summary>
	/// Skips the square root: (3,4,0) gives 25, where V3Length gives 5.
	/// </summary>
	static internal double V3LengthSquared(KV3* vec)
	{

		double x = *(double*)((long)vec+8);
		double y = *(double*)((long)vec+16);
		double z = *(double*)((long)vec+24);
		return x*x+y*y+z*z;
	}

	static internal double V3Length(KV3* vec)
	{

		double x = *(double*)((long)vec+8);
		double y = *(double*)((long)vec+16);
		double z = *(double*)((long)vec+24);
		return System.Math.Sqrt(x*x+y*y+z*z);
	}

	/// <summary>
	/// Always writes the length to v, but returns true only when ewk &lt;= length &lt;= 1E+300. A
	/// NaN length fails both comparisons and returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool V3TryLength(KV3* vec,double* v)
	{
		double x = *(double*)((long)vec+8);
		double y = *(double*)((long)vec+16);
		double z = *(double*)((long)vec+24);
		double length = System.Math.Sqrt(x*x+y*y+z*z);
		*v = length;
		return length>=ewk&&length<=1E+300;
	}

	/// <summary>
	/// Returns vec so calls can be chained; V3Copy performs the same copy without a result.
	/// </summary>
	static internal KV3* V3Assign(KV3* vec,KV3* other)
	{

		*(double*)((long)vec+8) = *(double*)((long)other+8);
		*(double*)((long)vec+16) = *(double*)((long)other+16);
		*(double*)((long)vec+24) = *(double*)((long)other+24);
		return vec;
	}

	static internal void V3Copy(KV3* vec,KV3* other)
	{

		*(double*)((long)vec+8) = *(double*)((long)other+8);
		*(double*)((long)vec+16) = *(double*)((long)other+16);
		*(double*)((long)vec+24) = *(double*)((long)other+24);
	}

	/// <summary>
	/// Divides in place with IEEE semantics: dividing by 0 gives infinities, or NaN for a zero
	/// component.
	/// </summary>
	static internal KV3* V3Divide(KV3* vec,double x)
	{

		*(double*)((long)vec+8) = *(double*)((long)vec+8)/x;
		*(double*)((long)vec+16) = *(double*)((long)vec+16)/x;
		*(double*)((long)vec+24) = *(double*)((long)vec+24)/x;
		return vec;
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool V3Equal(KV3* left,KV3* right)
	{

		return *(double*)((long)left+8)==*(double*)((long)right+8);
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool V3NotEqual(KV3* left,KV3* right)
	{
		return *(double*)((long)left+8)!=*(double*)((long)right+8);
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool V3Less(KV3* left,KV3* right)
	{
		return *(double*)((long)left+8)<*(double*)((long)right+8);
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool V3LessOrEqual(KV3* left,KV3* right)
	{
		return *(double*)((long)left+8)<=*(double*)((long)right+8);
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool V3GreaterOrEqual(KV3* left,KV3* right)
	{

		return *(double*)((long)left+8)>=*(double*)((long)right+8);
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool V3Greater(KV3* left,KV3* right)
	{

		return *(double*)((long)left+8)>*(double*)((long)right+8);
	}

	/// <summary>
	/// Nine consecutive doubles from +8 to +72, eight bytes apart.
	/// </summary>
	static internal KM33* M33Zero(KM33* m)
	{

		*(double*)((long)m+8) = 0d;
		*(double*)((long)m+16) = 0d;
		*(double*)((long)m+24) = 0d;
		*(double*)((long)m+32) = 0d;
		*(double*)((long)m+40) = 0d;
		*(double*)((long)m+48) = 0d;
		*(double*)((long)m+56) = 0d;
		*(double*)((long)m+64) = 0d;
		*(double*)((long)m+72) = 0d;
		return m;
	}

	/// <summary>
	/// After zeroing, elements 0, 4 and 8 (offsets +8, +40 and +72) become 1, which is the diagonal
	/// of the nine-element block.
	/// </summary>
	static internal KM33* M33Identity(KM33* m)
	{

		*(double*)((long)m+8) = 0d;
		*(double*)((long)m+16) = 0d;
		*(double*)((long)m+24) = 0d;
		*(double*)((long)m+32) = 0d;
		*(double*)((long)m+40) = 0d;
		*(double*)((long)m+48) = 0d;
		*(double*)((long)m+56) = 0d;
		*(double*)((long)m+64) = 0d;
		*(double*)((long)m+72) = 0d;
		*(double*)((long)m+8) = 1d;
		*(double*)((long)m+40) = 1d;
		*(double*)((long)m+72) = 1d;
		return m;
	}

	static internal KM33* M33Assign(KM33* m,KM33* other)
	{

		*(double*)((long)m+8) = *(double*)((long)other+8);
		*(double*)((long)m+16) = *(double*)((long)other+16);
		*(double*)((long)m+24) = *(double*)((long)other+24);
		*(double*)((long)m+32) = *(double*)((long)other+32);
		*(double*)((long)m+40) = *(double*)((long)other+40);
		*(double*)((long)m+48) = *(double*)((long)other+48);
		*(double*)((long)m+56) = *(double*)((long)other+56);
		*(double*)((long)m+64) = *(double*)((long)other+64);
		*(double*)((long)m+72) = *(double*)((long)other+72);
		return m;
	}

	/// <summary>
	/// The flag must be recomputed after the copy, or it would describe the previous contents.
	/// </summary>
	static internal void R33Assign(KR33* rot,KM33* m)
	{

		M33Assign((KM33*)(rot),m);
		R33UpdateIdentityFlag(rot);
	}

	/// <summary>
	/// The byte at +88 becomes 1 only if the absolute values at +32, +56 and +64 sum below 1E-12
	/// and the elements at +8, +40 and +72 sum above 2.9. The identity passes with 0 and 3. A
	/// diagonal of (-1,-1,1), also with zero off-diagonals, sums to -1 and gets 0.
	/// </summary>
	static internal void R33UpdateIdentityFlag(KR33* rot)
	{

		byte isDiagonal;
		if(System.Math.Abs(*(double*)((long)rot+56))+System.Math.Abs(*(double*)((long)rot+32))+System.Math.Abs(*(double*)((long)rot+64))<1E-12)
			isDiagonal = 1;
		else
			isDiagonal = 0;
		*(byte*)((long)rot+88) = isDiagonal;
		if(isDiagonal!=0)
		{
			byte isIdentity;
			if(*(double*)((long)rot+40)+*(double*)((long)rot+8)+*(double*)((long)rot+72)>2.9)
				isIdentity = 1;
			else
				isIdentity = 0;
			*(byte*)((long)rot+88) = isIdentity;
		}
	}

	/// <summary>
	/// Copies the three doubles and returns the point viewed as a vector, since both keep
	/// components at the same offsets.
	/// </summary>
	static internal KV3* PointAssign(K3DP* point,K3DP* other)
	{

		*(double*)((long)point+8) = *(double*)((long)other+8);
		*(double*)((long)point+16) = *(double*)((long)other+16);
		*(double*)((long)point+24) = *(double*)((long)other+24);
		return (KV3*)(point);
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool BaseDscIsValid(KABaseDscData* data)
	{
		return false;
	}

	static internal int BaseDscCount(KABaseDscData* data)
	{
		return 0;
	}

	/// <summary>
	/// The flag byte sits at +4; BaseDscSetFlag sets it to 1.
	/// </summary>
	static internal void BaseDscClearFlag(KABaseDscData* data)
	{

		*(sbyte*)((long)data+4) = 0;
	}

	static internal void BaseDscSetFlag(KABaseDscData* data)
	{

		*(sbyte*)((long)data+4) = 1;
	}

	static internal int BaseDscKind(KABaseDscData* data)
	{
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool BaseDscGetText(KABaseDscData* data,KString* s)
	{
		return false;
	}

	static internal AllUnits DscUnit(KADscData* data,int dsc)
	{
		return (AllUnits)0;
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool DscIsAvailable(KADscData* data,int dsc)
	{
		return true;
	}

	static internal void DscRefresh(KADscData* data)
	{
	}

	/// <summary>
	/// Compares only the int at +4; the ordering variants below compare it unsigned.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool AdrSizeEqual(DBs.KQAdrSizeItem* left,DBs.KQAdrSizeItem* right)
	{
		return *(int*)((long)left+4)==*(int*)((long)right+4);
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool AdrSizeNotEqual(DBs.KQAdrSizeItem* left,DBs.KQAdrSizeItem* right)
	{

		return *(int*)((long)left+4)!=*(int*)((long)right+4);
	}

	/// <summary>
	/// Because the comparison is unsigned, a stored -1 reads as 4294967295 and sorts after 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool AdrSizeLess(DBs.KQAdrSizeItem* left,DBs.KQAdrSizeItem* right)
	{
		return (uint)(*(int*)((long)left+4))<(uint)(*(int*)((long)right+4));
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool AdrSizeLessOrEqual(DBs.KQAdrSizeItem* left,DBs.KQAdrSizeItem* right)
	{

		return (uint)(*(int*)((long)left+4))<=(uint)(*(int*)((long)right+4));
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool AdrSizeGreaterOrEqual(DBs.KQAdrSizeItem* left,DBs.KQAdrSizeItem* right)
	{

		return (uint)(*(int*)((long)left+4))>=(uint)(*(int*)((long)right+4));
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool AdrSizeGreater(DBs.KQAdrSizeItem* left,DBs.KQAdrSizeItem* right)
	{
		return (uint)(*(int*)((long)left+4))>(uint)(*(int*)((long)right+4));
	}

	/// <summary>
	/// The unsigned cast also rejects negatives: -1 becomes 4294967295, which exceeds 80, so only 0
	/// to 80 pass.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool IsValidTypeId(int t)
	{
		return (uint)t<=80u;
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool IsQdaTypeLevel1(DBs.TypeId.QDaTy t)
	{

		switch(t)
		{
		case (DBs.TypeId.QDaTy)61:
		case (DBs.TypeId.QDaTy)71:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Includes both codes of level 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool IsQdaTypeLevel2(DBs.TypeId.QDaTy t)
	{

		switch(t)
		{
		case (DBs.TypeId.QDaTy)73:
		case (DBs.TypeId.QDaTy)74:
		case (DBs.TypeId.QDaTy)75:
		case (DBs.TypeId.QDaTy)61:
		case (DBs.TypeId.QDaTy)71:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Any code not listed falls through to level 2, so every level-2 code also passes here.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool IsQdaTypeLevel3(DBs.TypeId.QDaTy t)
	{

		switch(t)
		{
		case (DBs.TypeId.QDaTy)60:
		case (DBs.TypeId.QDaTy)65:
		case (DBs.TypeId.QDaTy)58:
		case (DBs.TypeId.QDaTy)57:
		case (DBs.TypeId.QDaTy)56:
		case (DBs.TypeId.QDaTy)67:
		case (DBs.TypeId.QDaTy)53:
		case (DBs.TypeId.QDaTy)72:
		case (DBs.TypeId.QDaTy)45:
			return true;
		default:
			return IsQdaTypeLevel2(t);
		}
	}

	/// <summary>
	/// Falls through to level 3, so each level includes all lower ones; 67 is listed here and at
	/// level 3.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool IsQdaTypeLevel4(DBs.TypeId.QDaTy t)
	{

		switch(t)
		{
		case (DBs.TypeId.QDaTy)62:
		case (DBs.TypeId.QDaTy)63:
		case (DBs.TypeId.QDaTy)64:
		case (DBs.TypeId.QDaTy)66:
		case (DBs.TypeId.QDaTy)67:
		case (DBs.TypeId.QDaTy)69:
			return true;
		default:
			return IsQdaTypeLevel3(t);
		}
	}

	/// <summary>
	/// The flag is the byte at +8; CopyNamBlkFlag copies that byte alone.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool NamBlkFlag(DBs.KIQNamBlk *block)
	{
		return *(byte*)((long)block+8)!=0;
	}

	static internal void CopyNamBlkFlag(DBs.KIQNamBlk *block,DBs.KIQNamBlk *inb)
	{
		*(byte*)((long)block+8) = *(byte*)((long)inb+8);
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool NameEqual(KName *name,KName *n)
	{
		return NativeNameEquals(name,n);
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool NameLessOrEqual(KName *name,KName *n)
	{
		return NativeNameCompare(name,n)<=0;
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool NameGreaterOrEqual(KName *name,KName *n)
	{
		return NativeNameCompare(name,n)>=0;
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool NameLess(KName *name,KName *n)
	{
		return NativeNameCompare(name,n)<0;
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool NameGreater(KName *name,KName *n)
	{
		return NativeNameCompare(name,n)>0;
	}

	/// <summary>
	/// Copies the name's text into s and outputs the int at +24; the result is always true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool NameGet(KName *name,KString *s,int *i)
	{

		NativeStringAssign(s,(KStr*)(name));
		*i = *(int*)((long)name+24);
		return true;
	}

	/// <summary>
	/// Copies the two ints at +24 and +28 and leaves the name's text unchanged.
	/// </summary>
	static internal KName* NameAssignIds(KName* name,KName* n)
	{

		*(int*)((long)name+24) = *(int*)((long)n+24);
		*(int*)((long)name+28) = *(int*)((long)n+28);
		return name;
	}

	/// <summary>
	/// A null source passes a null name to NameAssign and a null block to QNameAssignBlock;
	/// otherwise the KQName itself serves as the block pointer.
	/// </summary>
	static internal DBs.KQName* QNameAssign(DBs.KQName* qname,DBs.KQName* n)
	{

		KName* sourceName;
		if(n!=null)
			sourceName = (KName*)((long)n+12);
		else
			sourceName = null;
		NameAssign((KName*)((long)qname+12),sourceName);
		QNameAssignBlock(qname,(DBs.KIQNamBlk*)(n));
		return qname;
	}

	/// <summary>
	/// qname is taken to sit 92 bytes into the record whose name and block are copied into n.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool QNameCopyTo(DBs.KQName* qname,DBs.KQName* n)
	{

		DBs.KQName* owner = (DBs.KQName*)((long)qname-92);
		KName* sourceName;
		if(owner!=null)
			sourceName = (KName*)((long)owner+12);
		else
			sourceName = null;
		NameAssign((KName*)((long)n+12),sourceName);
		QNameAssignBlock(n,(DBs.KIQNamBlk*)(owner));
		return true;
	}

	/// <summary>
	/// Only part 1 exists; any other n returns false and leaves na untouched.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool QNameGetName(DBs.KQName* qname,uint n,KName* na)
	{

		bool found = n==1u;
		if(found)
		{
			KName* sourceName;
			if(qname!=null)
				sourceName = (KName*)((long)qname+12);
			else
				sourceName = null;
			NameAssign(na,sourceName);
		}
		return found;
	}

	/// <summary>
	/// Here the name lies 80 bytes before qname.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool QNameGetText(DBs.KQName* qname,KString* s,int* i)
	{

		KName* name = (KName*)((long)qname-80);
		NativeStringAssign(s,(KStr*)(name));
		*i = *(int*)((long)name+24);
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool QNameGetPart(DBs.KQName* qname,uint n,KString* s,int* i)
	{

		if(n==1u)
		{
			KName* name = (KName*)((long)qname+12);
			NativeStringAssign(s,(KStr*)(name));
			*i = *(int*)((long)name+24);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The result reflects whether s has nonzero length, so for n other than 1 it reports s's
	/// earlier contents.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool QNameGetString(DBs.KQName* qname,uint n,KString* s)
	{

		if(n==1u)
		{
			KName* name;
			if(qname!=null)
				name = (KName*)((long)qname+12);
			else
				name = null;
			NativeStringAssign(s,(KStr*)(name));
		}
		return *(int*)((long)s+4)!=0;
	}

	/// <summary>
	/// Offset 36 is 12+24, the index field of the embedded name; QNameSetIndex writes the same
	/// slot.
	/// </summary>
	static internal int QNameGetIndex(DBs.KQName* qname,uint n)
	{

		int index = 0;
		if(n==1u)
			index = *(int*)((long)qname+36);
		return index;
	}

	/// <summary>
	/// Forwards the text and index to aqxb for the embedded name.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]static internal bool QNameSetPart(DBs.KQName* qname,uint n,KString* s,int i)
	{

		if(n==1u)
		{
			aqxb((KName*)((long)qname+12),s,i);
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool QNameSetString(DBs.KQName* qname,uint n,KString* s)
	{

		if(n==1u)
		{
			NameAssign((KName*)((long)qname+12),s);
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]static internal bool QNameSetIndex(DBs.KQName* qname,uint n,int i)
	{

		if(n==1u)
		{
			*(int*)((long)qname+36) = i;
			return true;
		}
		return false;
	}

	/// <summary>
	/// n-1u wraps for n = 0, so only 1 to 6 avoid the fatal report. Of those, only 1 reads the int
	/// at +16, four bytes into the embedded name, and 2 to 6 give 0.
	/// </summary>
	static internal uint QNameGetValue(DBs.KQName* qname,uint n)
	{

		if(n-1u>5u)
			LogFatalError((DrareNoClassId)45078,1,null);
		int value;
		if(n==1u)
			value = *(int*)((long)qname+16);
		else
			value = 0;
		return (uint)value;
	}
}
