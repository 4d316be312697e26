internal partial class Module1 {
    /// <summary>
    /// Every static in this class carries FixedAddressValueType, which gives the field one storage
    /// location per application domain and keeps its address fixed, so native code can hold a
    /// pointer to it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int PendingCount;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static aa.Progress.State PrimaryState;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool IsInitialized;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static aa.Progress.State SecondaryState;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int RetryCount;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static aa.Progress.State TertiaryState;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static aa.Progress.State QuaternaryState;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Pointer into a list of parameterless unmanaged function pointers; with the end pointer below
    /// and the size field above it describes one list.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* BufferHandle;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int BufferLength;

    /// <summary>
    /// Each DllImport here sets SetLastError, so Marshal.GetLastWin32Error returns the native error
    /// code right after the call. The libc bindings use Cdecl, where the caller removes the
    /// arguments from the stack.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="__CxxQueryExceptionSize", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="__CxxDetectRethrow", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxDetectRethrow(void* p0);

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="__CxxUnregisterExceptionObject", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="__CxxExceptionFilter", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="__CxxRegisterExceptionObject", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// Bound to malloc, so it takes a byte count as uint and returns a raw block that must be
    /// released through delete (bound to free), as ResizeBuffer does.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="malloc", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(uint p0);

    /// <summary>
    /// No DllImport: Unmanaged with PreserveSig sends the call straight to a native body with the
    /// signature as written, with no HRESULT rewriting and no P/Invoke lookup by name.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ClearError(KErro* p0);

    /// <summary>
    /// Bound to free. Standard C free ignores a null pointer, so a buffer that never had a block
    /// can pass through ResizeBuffer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="free", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* p0);

    /// <summary>
    /// Returns the magnitude of the first argument with the sign of the second; for example (3.0,
    /// -0.0) gives -3.0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="copysign", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern double _copysign(double p0, double p1);

    /// <summary>
    /// Returns the fractional part and writes the integral part through p1, and both keep the
    /// input's sign; for example -2.75 returns -0.75 and stores -2.0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="modf", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double modf(double p0, double* p1);

    /// <summary>
    /// Unlike memcpy, memmove copies correctly when the two ranges overlap. It returns the
    /// destination pointer, and the count is in bytes.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="memmove", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* memmove(void* p0, void* p1, uint p2);

    /// <summary>
    /// The two CountDigits overloads differ only by parameter list, so a lone int argument binds
    /// the second one and a double with a count binds this one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern uint CountDigits(double p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern uint CountDigits(int p0);

    /// <summary>
    /// Returns a pointer to the first byte equal to p1, or null if there is none. Searching for 0
    /// returns the pointer to the terminator itself.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="strchr", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe byte* strchr(byte* p0, int p1);

    /// <summary>
    /// The U1 return marshaling reads the result as a single byte, which matches a one-byte native
    /// bool rather than a four-byte BOOL.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool TryResolveUnit(KAllUnits* p0, AllUnits* p1, double* p2, int* p3);

    /// <summary>
    /// The trailing bool is passed as one byte for the same reason as the U1 returns.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void FormatUnitValue(KAllUnits* p0, KDStr* p1, AllUnits p2, double p3, uint p4, int p5, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p6);

    /// <summary>
    /// Integer overload; the double overload further down takes the value as double and one more
    /// uint parameter.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool AppendNumber(KString* p0, uint p1, int p2, uint p3, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p4);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe KString* TrimString(KString* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint FindChar(KString* p0, uint p1, uint p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe KString* NormalizeString(KString* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ReserveString(KDStr* p0, uint p1);

    /// <summary>
    /// LoadImageW takes a UTF-16 name pointer and returns null on failure, with the reason readable
    /// through the recorded last error.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32", EntryPoint="LoadImageW", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* LoadImageW(HINSTANCE__* p0, char* p1, uint p2, int p3, int p4, uint p5);

    /// <summary>
    /// Returns nonzero on success. A GDI object such as a bitmap handle has to be released here
    /// once it is no longer used.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("gdi32", EntryPoint="DeleteObject", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DeleteObject(void* p0);

    /// <summary>
    /// p3 is the byte size of the _SHFILEINFOW buffer, and the flags in p4 decide both what is
    /// filled in and what the return value means.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("shell32", EntryPoint="SHGetFileInfoW", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint SHGetFileInfoW(char* p0, uint p1, _SHFILEINFOW* p2, uint p3, uint p4);

    /// <summary>
    /// ExitProcess ends every thread of the process and does not return to the caller.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint="ExitProcess", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ExitProcess(uint p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe KString* AssignSubstring(KString* p0, KString* p1, uint p2, uint p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe KString* RemoveRange(KString* p0, uint p1, uint p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool ContainsChar(KString* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint FindLastChar(KString* p0, uint p1, uint p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe HBITMAP__* MakeHBitMapFromHWND(WindowHandle* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double ConvertToBaseUnit(KAllUnits* p0, AllUnits p1, double p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double ConvertFromBaseUnit(KAllUnits* p0, AllUnits p1, double p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SplitInto(KStringAry* p0, KStr* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe double EvaluateExpression(Expression* p0, KStr* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool NamesEqual(KName* p0, KName* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CompareNames(KName* p0, KName* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool AppendNumber(KString* p0, uint p1, double p2, uint p3, int p4, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p5);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint CountChar(KString* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool StartsWithChar(KString* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool ParseIntervals(KR8Intrvals* p0, KStr* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int FindInterval(KR8Intrvals* p0, double p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="_amsg_exit", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    /// <summary>
    /// Sleep blocks the calling thread for the given number of milliseconds; 0 gives up the rest of
    /// the current time slice.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint="Sleep", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="ReportFailure", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ReportFailure(string p0, System.Exception p1);

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="ReportFailure", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ReportFailure(string p0);

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="ShutdownModule", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ShutdownModule();

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="ReportNestedFailure", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ReportNestedFailure(System.Exception p0, System.Exception p1);

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="RegisterUnloadHandler", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void RegisterUnloadHandler(System.EventHandler p0);

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="_cexit", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="terminate", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="__FrameUnwindFilter", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// _decode_pointer reverses _encode_pointer, so a value stored encoded must be decoded before
    /// it is called or dereferenced.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="_encode_pointer", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encode_pointer(void* p0);

    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="_decode_pointer", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(void* p0);

    /// <summary>
    /// Returns the encoded form of null, so a stored encoded pointer is compared with this value
    /// rather than with a plain null.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint="_encoded_null", SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encoded_null();

    /// <summary>
    /// Sets im to about 1.41421356; InitInverseSqrtTwo1 reads im, so this must run first.
    /// </summary>
    internal static void InitSqrtTwo1() {
        im = System.Math.Sqrt(2);
        return;
    }

    internal static void InitSqrtThree1() {
        ia = System.Math.Sqrt(3);
        return;
    }

    /// <summary>
    /// Depends on InitSqrtTwo1 having run: with im at 0 the double division gives positive infinity
    /// instead of about 0.70710678.
    /// </summary>
    internal static void InitInverseSqrtTwo1() {
        ik = 1 / im;
        return;
    }

    /// <summary>
    /// The four InitSingle methods of each group copy a value into a float field, so it keeps only
    /// about seven significant digits. If the source has not been set yet, the copy is 0.
    /// </summary>
    internal static void InitSingleA1() {
        ig = (float)je;
        return;
    }

    internal static void InitSingleB1() {
        ie = (float)jc;
        return;
    }

    internal static void InitSingleC1() {
        jg = (float)hv;
        return;
    }

    internal static void InitSingleD1() {
        hy = (float)it;
        return;
    }

    /// <summary>
    /// Classifies one character code for the tokenizer: letters and a few extra symbols become
    /// Identifier, then come digits, separators, operators and punctuation, and anything else is
    /// Other. The letter test runs first, so the switch only sees codes that are not letters.
    /// </summary>
    internal static GSys.CharType ChType(uint ic) {
        GSys.CharType result;
        // ANDing with 95 clears bit 5, which folds lower case onto upper case, and it also clears
        // every bit above 6. For example, 'a' is 97, 97 & 95 = 65, and 65 - 65 = 0 ≤ 25. Codes
        // below 65 wrap around to huge unsigned values and fail the test. Because the high bits
        // are dropped, a code such as 193 also lands at 65 and counts as Identifier.
        if ((ic & 95u) - 65u <= 25u) {
            result = GSys.CharType.Identifier;
        } else if (ic - 48u <= 9u) {
            result = GSys.CharType.Digit;
        } else {
            switch (ic) {
                // Space, comma and code 0 all end a token, so the terminator of the text also acts
                // as a separator.
                case 32:
                case 44:
                case 0: result = GSys.CharType.Separator;
                    break;
                // Codes 223, 252 and 220 survive the letter mask (they map to 95, 92 and 92, which
                // are outside 65..90), so they have to be listed here to count as Identifier.
                case 36:
                case 95:
                case 126:
                case 64:
                case 223:
                case 252:
                case 220: result = GSys.CharType.Identifier;
                    break;
                // Plus, minus, asterisk, slash and caret are reported as Operator.
                case 43:
                case 45:
                case 42:
                case 47:
                case 94: result = GSys.CharType.Operator;
                    break;
                // Parentheses, period and square brackets are reported as Punctuation, so a period
                // is not treated as part of a number by this classifier.
                case 40:
                case 41:
                case 46:
                case 91:
                case 93: result = GSys.CharType.Punctuation;
                    break;
                default: result = GSys.CharType.Other;
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// Same order rule as group 1: InitSqrtTwo2 must run before InitInverseSqrtTwo2, which divides
    /// by ka.
    /// </summary>
    internal static void InitSqrtTwo2() {
        ka = System.Math.Sqrt(2);
        return;
    }

    internal static void InitSqrtThree2() {
        js = System.Math.Sqrt(3);
        return;
    }

    internal static void InitInverseSqrtTwo2() {
        jy = 1 / ka;
        return;
    }

    internal static void InitSingleA2() {
        jv = (float)kr;
        return;
    }

    internal static void InitSingleB2() {
        ju = (float)kp;
        return;
    }

    internal static void InitSingleC2() {
        ku = (float)jn;
        return;
    }

    internal static void InitSingleD2() {
        jq = (float)kg;
        return;
    }

    /// <summary>
    /// Group 3 repeats the pattern: lt must be set before InitInverseSqrtTwo3 computes lq = 1 / lt.
    /// </summary>
    internal static void InitSqrtTwo3() {
        lt = System.Math.Sqrt(2);
        return;
    }

    internal static void InitSqrtThree3() {
        li = System.Math.Sqrt(3);
        return;
    }

    internal static void InitInverseSqrtTwo3() {
        lq = 1 / lt;
        return;
    }

    internal static void InitSingleA3() {
        lm = (float)mm;
        return;
    }

    internal static void InitSingleB3() {
        lk = (float)mk;
        return;
    }

    internal static void InitSingleC3() {
        mo = (float)lb;
        return;
    }

    internal static void InitSingleD3() {
        lg = (float)lz;
        return;
    }

    /// <summary>
    /// Group 4: nz must be set before InitInverseSqrtTwo4 computes nx, otherwise nx becomes
    /// positive infinity.
    /// </summary>
    internal static void InitSqrtTwo4() {
        nz = System.Math.Sqrt(2);
        return;
    }

    internal static void InitSqrtThree4() {
        nr = System.Math.Sqrt(3);
        return;
    }

    internal static void InitInverseSqrtTwo4() {
        nx = 1 / nz;
        return;
    }

    internal static void InitSingleA4() {
        nu = (float)os;
        return;
    }

    internal static void InitSingleB4() {
        nt = (float)op;
        return;
    }

    internal static void InitSingleC4() {
        ou = (float)nm;
        return;
    }

    internal static void InitSingleD4() {
        np = (float)oe;
        return;
    }

    /// <summary>
    /// Group 5: pr must be set before InitInverseSqrtTwo5 computes pp.
    /// </summary>
    internal static void InitSqrtTwo5() {
        pr = System.Math.Sqrt(2);
        return;
    }

    internal static void InitSqrtThree5() {
        ph = System.Math.Sqrt(3);
        return;
    }

    internal static void InitInverseSqrtTwo5() {
        pp = 1 / pr;
        return;
    }

    internal static void InitSingleA5() {
        pl = (float)qi;
        return;
    }

    internal static void InitSingleB5() {
        pk = (float)qg;
        return;
    }

    internal static void InitSingleC5() {
        qk = (float)pc;
        return;
    }

    internal static void InitSingleD5() {
        pf = (float)px;
        return;
    }

    /// <summary>
    /// The U1 return gives native callers a one-byte bool. Both null and "" give false, so callers
    /// need no separate null check.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool StringNotEmpty(string s) => (s != null) && (s.Length > 0);

    /// <summary>
    /// Group 6: rz must be set before InitInverseSqrtTwo6 computes rt.
    /// </summary>
    internal static void InitSqrtTwo6() {
        rz = System.Math.Sqrt(2);
        return;
    }

    internal static void InitSqrtThree6() {
        re = System.Math.Sqrt(3);
        return;
    }

    internal static void InitInverseSqrtTwo6() {
        rt = 1 / rz;
        return;
    }

    internal static void InitSingleA6() {
        rq = (float)ug;
        return;
    }

    internal static void InitSingleB6() {
        rg = (float)tx;
        return;
    }

    internal static void InitSingleC6() {
        ul = (float)qr;
        return;
    }

    internal static void InitSingleD6() {
        qw = (float)sh;
        return;
    }

    /// <summary>
    /// Moves the cursor of a KStr by step and returns the byte at the new position. The layout read
    /// here is: offset 24 is a one-based position, offset 16 is the text pointer and offset 4 is
    /// the length. For example, with length 5 and position 2, step 1 gives position 3 and returns
    /// text[2], while a step that reaches 6 returns 0.
    /// </summary>
    internal static unsafe uint AdvanceChar(KStr* str, int step) {
        // A backward step that would bring the position to 0 or below is reported through
        // LogFatalError before the position is written.
        if (step < 0 && *(int*)((nint)str + 24) + step <= 0) {
            LogFatalError(DrareNoClassId.KStr, 1, 0);
        }

        *(int*)((nint)str + 24) = *(int*)((nint)str + 24) + step;
        // The position is read back after it is stored, so the returned byte always matches the
        // cursor left in the structure.
        int position = *(int*)((nint)str + 24);
        byte* text = *(byte**)((nint)str + 16);
        // The unsigned comparison treats any position past the length as end of text and returns
        // 0. Because the position is one-based, position 1 reads text[0].
        return (uint)position > (uint)(*(int*)((nint)str + 4)) ? 0u : text[position - 1];
    }

    /// <summary>
    /// Reallocates the byte block of a Buffer to hold len bytes. The layout read here is: offset 4
    /// is the used count, offset 8 is the capacity, offset 12 is the growth chunk and offset 16 is
    /// the data pointer. Only the data pointer and the capacity are rewritten, and that happens at
    /// the end; the used count at offset 4 is not changed here.
    /// </summary>
    internal static unsafe void ResizeBuffer(Buffer* buffer, uint len) {
        byte* oldData = *(byte**)((nint)buffer + 16);
        byte* result = null;
        uint capacity = 0u;
        // A len below the current capacity shrinks the block to exactly len bytes. A len equal to
        // or above the capacity takes the growth branch, so a request equal to the capacity still
        // reallocates.
        if (len < (uint)(*(int*)((nint)buffer + 8))) {
            // A len of 0 skips the allocation: the old block is freed, and the pointer and
            // capacity both end up as null and 0.
            if (len > 0u) {
                capacity = len;
                uint used = (uint)(*(int*)((nint)buffer + 4));
                // When shrinking, only as many used bytes as fit are kept; for example, used 10
                // and len 4 copies 4 bytes.
                uint copyCount = (used <= len) ? used : len;
                // The new block must come from @new so that the later delete (free) matches how it
                // was allocated.
                result = (byte*)@new(len);
                if (copyCount != 0u) {
                    byte* target = result;
                    byte* source = oldData;
                    uint remaining = copyCount;
                    do {
                        *target = *source;

                        target = target + 1;
                        source = source + 1;
                        remaining = remaining - 1u;
                    } while (remaining != 0u);
                }
            }

            // The old block is freed only after its bytes are copied; reversing the order would
            // read released memory.
            delete(oldData);
        } else {
            // Growth rounds len up to a multiple of the chunk: with chunk 16, len 20 gives 20 % 16
            // = 4, so the capacity is (1 + 1) * 16 = 32, and len 32 stays 32.
            uint chunk = (uint)(*(int*)((nint)buffer + 12));
            uint rounded = ((len % chunk) == 0u) ? len : (((len / chunk) + 1u) * chunk);
            // When the rounded size is below one chunk, one full chunk is allocated instead; for
            // example, len 0 with chunk 16 rounds to 0 and gets a capacity of 16.
            if (chunk <= rounded) {
                capacity = rounded;
            } else {
                capacity = chunk;
            }

            result = (byte*)@new(capacity);
            // All used bytes are copied, because the new capacity is at least len, and len is at
            // least the old capacity, which holds the used bytes.
            uint used = (uint)(*(int*)((nint)buffer + 4));
            if (used != 0u) {
                byte* target = result;
                byte* source = oldData;
                uint remaining = used;
                do {
                    *target = *source;

                    target = target + 1;
                    source = source + 1;
                    remaining = remaining - 1u;
                } while (remaining != 0u);
            }

            // After the free, the buffer's pointer and capacity are overwritten with the new block
            // and its size, so the Buffer never keeps the released address.
            delete(oldData);
        }

        *(byte**)((nint)buffer + 16) = result;
        *(int*)((nint)buffer + 8) = (int)capacity;
    }
}
