/*
 * Declares the managed signatures that let the program call native code. The targets include C
 * runtime and C++ exception support, Win32 file, directory, registry, profile, synchronization,
 * heap and GDI calls, and COM, MFC and ATL helpers. They also include scanner and page calls that
 * take SCAN_PARAM, SCAN_INFO, HWND__ and native class pointers. Every method is extern, so a call
 * passes its pointers and values straight to native code and nothing here checks them. With
 * SetLastError = true the runtime saves the last Win32 error after each DllImport call, so
 * Marshal.GetLastWin32Error must be read before the next such call replaces it. The static fields
 * at the end keep fixed addresses so native code can point at them.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

internal static partial class Module1
{
	/// <summary>
	/// There is no DllImport here. The Unmanaged flag marks the body as native code in this module,
	/// and PreserveSig keeps the native signature as declared. The void* result comes back as a raw
	/// pointer, with no wrapping and no check.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// Cdecl means the caller pops the int argument after the call. In the Microsoft C runtime this
	/// routine reports a runtime error by number and ends the process, so no code after a call to
	/// it is expected to run.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int p0);

	/// <summary>
	/// In the Microsoft C runtime this sets the /GS stack-buffer cookie. It has to run before any
	/// function compiled with that check returns. Otherwise a frame that saved the old cookie would
	/// be checked against the new one and treated as corrupted.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();

	/// <summary>
	/// StdCall, so the callee pops its argument. The value is in milliseconds: 0 gives up the rest
	/// of the current time slice, 1000 pauses for about a second, and 0xFFFFFFFF (INFINITE) never
	/// returns by itself. A caller on a UI thread stops processing messages for the whole wait.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);

	/// <summary>
	/// There are two ayo overloads. A call with a string and an Exception binds here, and a call
	/// with only a string binds to the next declaration. No CharSet is given, so DllImport uses its
	/// Ansi default and the string reaches native code as an 8-bit, null-terminated copy.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ayo(string p0, Exception p1);

	/// <summary>
	/// The Ansi copy the marshaller makes of p0 is freed when the call returns. Native code
	/// therefore must not keep that pointer after the call.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ayo(string p0);

	/// <summary>
	/// This call takes no arguments, so the Cdecl rule that the caller pops the stack moves
	/// nothing. Changing the convention would not alter how the arguments are passed.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ayp();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ayq(Exception p0, Exception p1);

	/// <summary>
	/// A delegate passed to native code is marshalled as a function pointer. The managed caller
	/// must keep the EventHandler object reachable for as long as native code may call through that
	/// pointer. If the garbage collector reclaims the delegate, later calls land on freed code.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ayr(EventHandler p0);

	/// <summary>
	/// In the C runtime this runs the registered atexit and _onexit routines and flushes streams.
	/// Unlike exit, it leaves the process running afterwards.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	/// <summary>
	/// This is the standard C++ terminate. It calls the installed terminate handler, which calls
	/// abort by default, and it does not return.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	/// <summary>
	/// Encodes a pointer with a per-process secret, and _decode_pointer of the result gives back
	/// the original value. When testing a stored encoded pointer for "empty", compare it with
	/// _encoded_null rather than with zero.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encode_pointer(void* p0);

	/// <summary>
	/// This only reverses _encode_pointer within the same process. Decoding a raw pointer that was
	/// never encoded produces an unrelated address.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _decode_pointer(void* p0);

	/// <summary>
	/// Returns the encoded form of a null pointer, which is generally not zero. That is the value
	/// to store, and to compare against, for "no pointer" in tables of encoded pointers.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encoded_null();

	/// <summary>
	/// Returns the address of the calling thread's errno. Reads and writes through it affect only
	/// that thread's error value.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int* _errno();

	/// <summary>
	/// This is the CRT invalid-parameter hook: p0, p1 and p2 are the expression, function and file
	/// text, p3 is the line and p4 is reserved. Secure CRT routines such as wcscpy_s and memcpy_s
	/// report bad arguments through this handler. In release CRT builds the three strings are
	/// usually null.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void _invalid_parameter(char* p0, char* p1, char* p2, uint p3, uint p4);

	/// <summary>
	/// This belongs to Microsoft C++ exception handling and runs as a filter during frame
	/// unwinding, given the EXCEPTION_POINTERS of the exception in flight. Its result uses the SEH
	/// filter values: 1 runs the handler, 0 continues the search and -1 continues execution.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// With ThisCall, p0 travels as the hidden this argument (in ECX on 32-bit x86), so it must
	/// point to storage for a CString object. Four ayt overloads exist: this one-argument form and
	/// forms taking an IAtlStringMgr*, a char* or a CString*. A bare null as the second argument
	/// matches all three two-argument forms, so the call fails to compile until null is cast.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* ayt(ATL.CString* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ayu(ATL.CString* p0);

	/// <summary>
	/// Returns the byte length of a BSTR, read from the length prefix stored just before the text
	/// and excluding the terminator. A null BSTR gives 0. A BSTR holding the two characters "AB"
	/// gives 4.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint SysStringByteLen(char* p0);

	/// <summary>
	/// Throws an MFC COleException carrying the SCODE in p0 and does not return. If native code
	/// does not catch it, the exception reaches managed code as an SEHException.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void AfxThrowOleException(int p0);

	/// <summary>
	/// Throws MFC's out-of-memory exception. Control never comes back to the line after the call.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void AfxThrowMemoryException();

	/// <summary>
	/// Allocates a BSTR of p1 bytes plus a terminator and copies p1 bytes from p0 without any
	/// character conversion. If p0 is null the contents are left uninitialised. A null result means
	/// the allocation failed, and the BSTR must later be released with SysFreeString. Example: p1 =
	/// 3 gives a BSTR whose byte length is 3 and whose character length rounds down to 1.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe char* SysAllocStringByteLen(sbyte* p0, uint p1);

	/// <summary>
	/// Clears p0 first, freeing whatever it held, and then deep-copies p1 into it. So p0 must
	/// already be a valid VARIANT, for example one passed through VariantInit, or the clear step
	/// frees memory it never owned. It returns an HRESULT, 0 on success.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

	/// <summary>
	/// Raw pointers are passed unchanged, and the runtime does not track what they point to. If
	/// either argument points into managed memory, that memory must stay pinned with fixed for the
	/// whole call.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CScanOutData* ayw(CScanOutData* p0, CScanOutData* p1);

	/// <summary>
	/// The body is native in this module, with no DllImport. p1 is unsigned 32-bit, so a C# int
	/// needs an explicit cast, and a negative value turns into a large one: -1 becomes 4294967295.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* ayx(CExtendBatchBean* p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ayy(CIndexInfo* p0);

	/// <summary>
	/// There are two ayz overloads: this one with a second CSeparatorGroup* and a one-argument form
	/// further down. Both are ThisCall and return a CSeparatorGroup*.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CSeparatorGroup* ayz(CSeparatorGroup* p0, CSeparatorGroup* p1);

	/// <summary>
	/// The returned char* is a raw 16-bit pointer that the runtime neither copies nor frees. How
	/// long it stays valid is decided entirely by the native side. A second aza overload adds an
	/// int argument.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe char* aza(ATL.CSimpleStringT* p0);

	/// <summary>
	/// MarshalAs U1 reads the result as a single byte, matching a native one-byte bool, and any
	/// non-zero byte becomes true. Without it the default four-byte BOOL would also read three
	/// bytes the callee never set.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool azb(ATL.CSimpleStringT* p0);

	/// <summary>
	/// The two azc overloads differ only in the type of the second pointer: CSimpleStringT* here,
	/// char* in the next declaration. A null literal matches both, so it must be cast to choose
	/// one.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* azc(ATL.CString* p0, ATL.CSimpleStringT* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* azc(ATL.CString* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azd(ATL.CString* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int aze(ATL.CString* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azf(ATL.CString* p0, int p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azg(ATL.CString* p0, char* p1, char* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azh(ATL.CString* p0, char* p1, int p2);

	/// <summary>
	/// MarshalAs U2 sends the char as a 16-bit value, matching a native wchar_t. Without it, the
	/// default Ansi character set would narrow the char to one byte. U+00E9 would then arrive as a
	/// code-page byte instead of 0x00E9.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azi(ATL.CString* p0, [MarshalAs(UnmanagedType.U2)] char p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* azj(ATL.CString* p0, char* p1);

	/// <summary>
	/// azk and azl have the same parameters (CString*, CString*, int) and the same return type.
	/// Calling one in place of the other compiles without warning, and only the native entry each
	/// binds to tells them apart.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* azk(ATL.CString* p0, ATL.CString* p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* azl(ATL.CString* p0, ATL.CString* p1, int p2);

	/// <summary>
	/// MarshalAs U2 reads the 16-bit result into a C# char. p1 is a signed int that goes straight
	/// to native code, so there is no managed range check on a negative or oversized value.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U2)]
	public static extern unsafe char azm(ATL.CSimpleStringT* p0, int p1);

	/// <summary>
	/// This is Cdecl with five 4-byte arguments, so on 32-bit x86 the caller removes 20 bytes after
	/// the call. The ThisCall declarations around it instead have the callee clean the stack.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void azn(ATL.CSimpleStringT* p0, char* p1, int p2, char* p3, int p4);

	/// <summary>
	/// This overload is picked when the second argument is an IAtlStringMgr*. AfxGetStringManager
	/// returns that type, and so does azo, from a CString*.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* ayt(ATL.CString* p0, ATL.IAtlStringMgr* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.IAtlStringMgr* azo(ATL.CString* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void azp(CExtendBatchBean* p0, CExtendBatchBean* p1);

	/// <summary>
	/// azq, azr and azs all take (CExtendBatchBean*, char*) and return int, so the compiler cannot
	/// catch a mix-up between them. azs also has a one-argument overload further down.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azq(CExtendBatchBean* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azr(CExtendBatchBean* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azs(CExtendBatchBean* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void azt(CExtendBatchBean* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void azu(CExtendBatchBean* p0);

	/// <summary>
	/// This azu overload adds an int. A call with only the object pointer binds to the previous
	/// declaration.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void azu(CExtendBatchBean* p0, int p1);

	/// <summary>
	/// azv and azw both take only a CBatchBean* and return int, another pair with the same shape.
	/// Only the bound entry distinguishes them.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azv(CBatchBean* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azw(CBatchBean* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azx(CBatchBean* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azy(CBatchBean* p0, char* p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int azs(CExtendBatchBean* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void azz(CBatchBean* p0, CBatchBean* p1);

	/// <summary>
	/// CRuntimeClass is MFC's run-time type record. A pointer to one returned from this call is
	/// type data owned by the native module and must not be freed by the caller.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CRuntimeClass* baa(CObject* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint bab(char* p0);

	/// <summary>
	/// p0 is a pointer to a pointer, so the callee can replace the caller's CPlex* in place. The
	/// caller must pass the address of a variable that will not move during the call, such as a
	/// local or a fixed field.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CPlex* bac(CPlex** p0, uint p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bad(CArchive* p0, ATL.CString* p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint bae(CArchive* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void baf(CArchive* p0, uint p1);

	/// <summary>
	/// bag and bah take the same (CArchive*, void*, uint) arguments, but only bag returns a value.
	/// A call site switched from one to the other has to add or drop its use of the result.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint bag(CArchive* p0, void* p1, uint p2);

	/// <summary>
	/// Throws an MFC CArchiveException with cause code p0 and the file name p1, which may be null.
	/// It does not return.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void AfxThrowArchiveException(int p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bah(CArchive* p0, void* p1, uint p2);

	/// <summary>
	/// Throws MFC's CInvalidArgException. Control does not come back to the caller.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void AfxThrowInvalidArgException();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bai(CPlex* p0);

	/// <summary>
	/// Returns MFC's process-wide string manager, which allocates CString buffers. MFC owns it, so
	/// the caller must not release it.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void baj(ATL.CSimpleStringT* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CSimpleStringT* bak(ATL.CSimpleStringT* p0, ATL.IAtlStringMgr* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bal(char* p0);

	/// <summary>
	/// bam and bao (returning nothing) and ban and bap (returning int) are two pairs with the same
	/// shape on CPixmPagesEx. With ThisCall, p0 must point to a constructed CPixmPagesEx.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bam(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ban(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bao(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bap(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int baq(CTIFFCompressor* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bar(CTIFFCompressor* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CTIFFCompressor* bas(CTIFFCompressor* p0);

	/// <summary>
	/// This scanner export and the others like it are StdCall and take a SCAN_PARAM*. The pointer
	/// is passed as is, so the SCAN_PARAM block must stay at one address for every call that uses
	/// it.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetUseWindowHandleExp(SCAN_PARAM* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bat(CPixmPagesEx* p0, ij* p1, int p2, int p3);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bau(ATL.CString* p0, char* p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bav(ATL.CString* p0, ATL.CString* p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void baw(CFile* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CFile* bax(CFile* p0);

	/// <summary>
	/// The trailing int* lets the callee write into caller memory. Pass the address of a local or
	/// of a fixed field, never of a field inside a managed object that the garbage collector may
	/// move.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int IsAssistedScanEnableExp(HWND__* p0, void* p1, SCAN_PARAM* p2, int* p3);

	/// <summary>
	/// The Set form here and the Get form below take the same three info pointers in the same
	/// order. Set begins with an int and a CString*, while Get begins with a window handle and a
	/// void*. p3 and p4 have the same type, so swapping them compiles.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetScanSettingsInfoExp(int p0, ATL.CString* p1, SCAN_PARAM* p2, CPixelTypeInfo* p3, CPixelTypeInfo* p4, CPaperSupplyInfo* p5);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int GetScanSettingsInfoExp(HWND__* p0, void* p1, SCAN_PARAM* p2, CPixelTypeInfo* p3, CPixelTypeInfo* p4, CPaperSupplyInfo* p5);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bay(CPDFHandler* p0, CStringArray* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void baz(CPDFHandler* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CPDFHandler* bba(CPDFHandler* p0);

	/// <summary>
	/// This is Cdecl with four doubles. On 32-bit x86 the caller pops 4 + 12 + 32 + 4 = 52 bytes:
	/// one pointer, three ints, four 8-byte doubles and the final pointer. A second bbb overload
	/// with a trailing void** takes ten arguments, so arity alone chooses between them.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bbb(void* p0, int p1, int p2, int p3, double p4, double p5, double p6, double p7, mb* p8);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* bbc(ATL.CString* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bbd(ATL.CString* p0, int* p1, int* p2, int* p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bbe(CPixmPagesEx* p0, int p1, CSeparatorGroup* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bbf(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bbg(CPixmPagesEx* p0, int p1, int p2, CSeparatorGroup* p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bbh(CPixmPagesEx* p0, CSeparatorGroup* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bbi(CSeparatorGroup* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bbj(CFileFind* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bbk(CFileFind* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CFileFind* bbl(CFileFind* p0);

	/// <summary>
	/// Moves or renames p0 to p1. If p1 already exists the call returns 0 with last error
	/// ERROR_ALREADY_EXISTS (183), which can be read because SetLastError = true. Files may move to
	/// another volume, but directories may not.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int MoveFileW(char* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bbn(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bbo(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bbq(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bbr(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bbs(CScanOutData* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bbt(CScanOutData* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bbu(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bbv(CSeparatorGroup* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bbw(CPixmPagesEx* p0, int p1, CSeparatorGroup* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bbx(CSeparatorGroup* p0);

	/// <summary>
	/// This is the one-argument ayz overload. A call with only the receiver binds here rather than
	/// to the two-pointer form declared earlier.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CSeparatorGroup* ayz(CSeparatorGroup* p0);

	/// <summary>
	/// bby has a second overload whose last argument is a CString* instead of a char*. A null
	/// literal in that position is ambiguous and needs a cast.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bby(CStringArray* p0, int p1, char* p2);

	/// <summary>
	/// bbz and bca both take (CScanOutData*, CString*) and return nothing. The same is true of bjn
	/// and bjo further down.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bbz(CScanOutData* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bca(CScanOutData* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bcb(ATL.CString* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CheckAutoDetectAndMultiSupport(HWND__* p0, SCAN_PARAM* p1, void* p2, int* p3, int* p4);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ClearScanSettings(HWND__* p0, SCAN_PARAM* p1, int p2, ATL.CString* p3);

	/// <summary>
	/// SetScanSettingDouble, SetScanSettingLong and SetScanSettingText share one layout: window
	/// handle, SCAN_PARAM*, int, value, int, CString*. Only the type of the value differs: double,
	/// int or CString*. Despite its name, SetScanSettingLong takes a C# int of 32 bits, not a C#
	/// long.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetScanSettingDouble(HWND__* p0, SCAN_PARAM* p1, int p2, double p3, int p4, ATL.CString* p5);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetScanSettingLong(HWND__* p0, SCAN_PARAM* p1, int p2, int p3, int p4, ATL.CString* p5);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetPaperSizeText(HWND__* p0, SCAN_PARAM* p1, ATL.CString* p2, int p3);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetScanSettingText(HWND__* p0, SCAN_PARAM* p1, int p2, ATL.CString* p3, int p4, ATL.CString* p5);

	/// <summary>
	/// Raises a native C++ exception whose object is p0, described by the throw information p1, and
	/// does not return. If it is not caught natively, it reaches managed code as an SEHException.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* GetScanState(ATL.CString* p0, HWND__* p1, char* p2, SCAN_PARAM* p3, SCAN_INFO* p4, void* p5);

	/// <summary>
	/// SetScanSettingBean and SetScanSettingBeanForAPI have identical parameter lists. The compiler
	/// therefore will not catch one being called in place of the other.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetScanSettingBean(HWND__* p0, SCAN_PARAM* p1, SCAN_INFO* p2, int p3, void* p4);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetScanState(HWND__* p0, SCAN_PARAM* p1, char* p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bcc(ATL.CString* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bce(ATL.CString* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bcf(CPixmPagesEx* p0, int p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bcg(CPixmPages* p0);

	/// <summary>
	/// Frees a GDI object, such as a bitmap from CreateCompatibleBitmap. It fails and returns 0
	/// while the object is still selected into a device context. The previously selected object
	/// must be put back first.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int DeleteObject(void* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bch(CEzImageData* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HBITMAP__* bci(void* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bcj(CDC* p0);

	/// <summary>
	/// Releases a DC obtained from GetDC, and p0 must be the same window handle that was passed to
	/// GetDC. It returns 1 when the DC was released and 0 otherwise. DCs from CreateCompatibleDC
	/// need DeleteDC instead.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ReleaseDC(HWND__* p0, HDC__* p1);

	/// <summary>
	/// The body is native in this module. With twelve parameters, p5 and p6 are both tagRECT*, so
	/// passing them in the wrong order compiles without notice.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int PixmRectPaint(HWND__* p0, HDC__* p1, PixmPageStruct* p2, PixmSettingsStruct* p3, uint p4, tagRECT* p5, tagRECT* p6, void* p7, int p8, uint p9, uint p10, PixmPaintCallbackDesc* p11);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint PixmMakeRat(uint p0, uint p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bck(CDC* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CGdiObject* bcl(HDC__* p0, void* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bcm(CGdiObject* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bcn(CDC* p0, HDC__* p1);

	/// <summary>
	/// Creates a memory DC compatible with p0, or with the screen when p0 is null, and returns null
	/// on failure. A new memory DC holds a default 1 x 1 monochrome bitmap until another bitmap is
	/// selected into it. It is freed with DeleteDC, not ReleaseDC.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HDC__* CreateCompatibleDC(HDC__* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bco(CDC* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CDC* bcp(CDC* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bcq(CGdiObject* p0, void* p1);

	/// <summary>
	/// Creates a p1 x p2 bitmap in the format of DC p0. Passing a fresh memory DC from
	/// CreateCompatibleDC instead of a window DC gives a monochrome bitmap, because that DC still
	/// holds its monochrome default. A width or height of 0 also gives a 1 x 1 monochrome bitmap. A
	/// 200 x 100 bitmap on a 32-bit display needs about 200 * 100 * 4 = 80,000 bytes. Free it with
	/// DeleteObject.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HBITMAP__* CreateCompatibleBitmap(HDC__* p0, int p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bcr(CPixmPagesEx* p0, int p1, CScanOutData* p2);

	/// <summary>
	/// bcs and bct take a C# short: 16 bits, signed. Values above 32767 need a cast and wrap
	/// around, so (short)40000 is -25536.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bcs(CScanOutData* p0, short p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bct(CScanOutData* p0, short p1);

	/// <summary>
	/// bcu and bcv share the signature (CScanOutData*, int). bdb, bdc, bdd, bde and bdi below
	/// likewise take only a CScanOutData* and return int.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bcu(CScanOutData* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bcv(CScanOutData* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CDC* bcw(HDC__* p0);

	/// <summary>
	/// Returns a DC for the window's client area, or for the whole screen when p0 is null. Every
	/// non-null result must be returned with ReleaseDC using the same window handle, or the DC is
	/// never released.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HDC__* GetDC(HWND__* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CRuntimeClass* bcx(CBitmap* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CRuntimeClass* bcy(CGdiObject* p0);

	/// <summary>
	/// Shows a message box with text p0, MB_ style flags p1 and help context p2, and blocks the
	/// calling thread until it is dismissed. It returns the ID of the button pressed, for example
	/// IDOK (1), IDCANCEL (2), IDYES (6) or IDNO (7). A result of 0 means there was not enough
	/// memory to show the box.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AfxMessageBox(char* p0, uint p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe short bcz(CScanOutData* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe short bda(CScanOutData* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bdb(CScanOutData* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bdc(CScanOutData* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bdd(CScanOutData* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bde(CScanOutData* p0);

	/// <summary>
	/// bdf, bdg, bdh and bdj all take (CScanOutData*, CString*) and return a CString*. They differ
	/// only in the entry they bind to.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bdf(CScanOutData* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bdg(CScanOutData* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bdh(CScanOutData* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bdi(CScanOutData* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bdj(CScanOutData* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int bdk();

	/// <summary>
	/// Locks a movable global memory handle and returns a pointer to its first byte, or null on
	/// failure. Each successful lock raises the lock count. It must be matched by GlobalUnlock
	/// before the block is freed with GlobalFree.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* GlobalLock(void* p0);

	/// <summary>
	/// Writes p2 under key p1 in section p0 of the INI file p3. A null p1 deletes the whole
	/// section, and a null p2 deletes just the key. If p3 has no path part, the file is looked up
	/// in the Windows directory. A return of 0 means failure, with the reason in the saved last
	/// error.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int WritePrivateProfileStringW(char* p0, char* p1, char* p2, char* p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* bdl(CEzImageData* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bdm(CEzImageData* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bdn(CEzImageData* p0, PixmPageStruct* p1, PixmSettingsStruct* p2, int p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bdo(CEzImageData* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CEzImageData* bdp(CEzImageData* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CPluginBean* bdq();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bdr(ATL.CString* p0, ATL.CString* p1, int p2);

	/// <summary>
	/// This second bbb overload types p0 as PixmPageStruct* and adds a void** at the end. The
	/// caller must pass the address of a pointer variable that stays fixed during the call.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bbb(PixmPageStruct* p0, int p1, int p2, int p3, double p4, double p5, double p6, double p7, mb* p8, void** p9);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int PixmPageGet(PixmPageStruct* p0, int p1, int* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int PixmSettingsGet(PixmSettingsStruct* p0, int p1, uint p2, int* p3);

	/// <summary>
	/// bds has a second overload that takes (ij*, int) after the receiver. Four arguments against
	/// three keeps the two apart.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bds(CPixmPagesEx* p0, int p1, int p2, int p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bdt(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int Close(HWND__* p0, SCAN_PARAM* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int bdu();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bdv(ATL.CString* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int bdw(int p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bdx(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bdy(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bdz(CPixmPagesEx* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bea(CPixmPages* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int beb(CPixmPages* p0);

	/// <summary>
	/// Works like MoveFileW, plus flags p2. MOVEFILE_REPLACE_EXISTING (1) overwrites an existing
	/// target, MOVEFILE_COPY_ALLOWED (2) allows a copy and delete across volumes,
	/// MOVEFILE_DELAY_UNTIL_REBOOT (4) defers the move to the next restart and needs administrator
	/// rights, and MOVEFILE_WRITE_THROUGH (8) returns only after the data is flushed. Flags combine
	/// with OR, so 1 | 2 = 3 both replaces and allows crossing volumes.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int MoveFileExW(char* p0, char* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bec(CPixmPages* p0, ATL.CString* p1, char* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bed(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bee(CPixmPages* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bef(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int beg(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int beh(CPDFConverter* p0);

	/// <summary>
	/// p3 is a C# long, 64 bits, matching a native 64-bit integer, and on 32-bit x86 it fills two
	/// stack slots. p6 and p7 have the same type, so swapping them compiles.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bei(CPixmPagesEx* p0, int p1, int p2, long p3, ATL.CString* p4, int p5, ij* p6, ij* p7);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bej(CPixmPages* p0, ATL.CString* p1);

	/// <summary>
	/// Fills the SYSTEMTIME at p0 with the current local date and time, down to milliseconds.
	/// Unlike _time64 below, the result has the local time zone and daylight-saving rules applied.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void GetLocalTime(_SYSTEMTIME* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bek(CPDFConverter* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bel(CPDFConverter* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bem(CPDFConverter* p0);

	/// <summary>
	/// ben, bep, beq and bet all take (CPDFConverter*, int) and return nothing, and ber and bes
	/// both take (CPDFConverter*, CString*). Only the entry they bind to separates the members of
	/// each group.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ben(CPDFConverter* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void beo(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bep(CPDFConverter* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void beq(CPDFConverter* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ber(CPDFConverter* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bes(CPDFConverter* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bet(CPDFConverter* p0, int p1);

	/// <summary>
	/// Eight members, bev through bfc, share the signature (CPixmPages*, int) and return nothing.
	/// Calling the wrong one still compiles.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bev(CPixmPages* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bew(CPixmPages* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bex(CPixmPages* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bey(CPixmPages* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bez(CPixmPages* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfa(CPixmPages* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfb(CPixmPages* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfc(CPixmPages* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfd(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfe(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bff(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfg(CPixmPagesEx* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CPDFConverter* bfh(CPixmPages* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfi(CPixmPagesEx* p0);

	/// <summary>
	/// Closes a search handle from FindFirstFileW, and CloseHandle cannot be used in its place. It
	/// returns non-zero on success.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int FindClose(void* p0);

	/// <summary>
	/// Moves the search on and fills p1 with the next entry. At the end it returns 0 with last
	/// error ERROR_NO_MORE_FILES (18), which is how a normal end is told apart from a failure.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int FindNextFileW(void* p0, _WIN32_FIND_DATAW* p1);

	/// <summary>
	/// Removes only an empty directory. A directory that still holds files or subdirectories fails
	/// with ERROR_DIR_NOT_EMPTY (145), so its contents must be deleted first, starting from the
	/// deepest level.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RemoveDirectoryW(char* p0);

	/// <summary>
	/// Compares two null-terminated wide strings using the user's locale rules rather than raw
	/// code-point order. It returns a negative, zero or positive value, and equality should be
	/// tested against 0.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int lstrcmpW(char* p0, char* p1);

	/// <summary>
	/// Starts a search for the pattern p0, such as a folder path followed by \*, and fills p1 with
	/// the first match. On failure it returns INVALID_HANDLE_VALUE, the pointer -1, not null, so a
	/// null check misses the failure. The results include the . and .. entries, which a recursive
	/// walk must skip.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* FindFirstFileW(char* p0, _WIN32_FIND_DATAW* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfj(CPixmPagesEx* p0, CStringArray* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfk(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfl(char* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void AfxTryCleanup();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe AFX_EXCEPTION_LINK* bfm(AFX_EXCEPTION_LINK* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bfn(char* p0, CFileStatus* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfo(CPixmPagesEx* p0, CStringArray* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bfp(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bfq(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfr(CPixmPagesEx* p0, int p1, ij* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bfs(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bft(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfu(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bfv(CBatchBean* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CStringArray* bfw();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bfx(CStringArray* p0, CStringArray* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bfy(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bfz(CStringArray* p0, CStringArray* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bga(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bgb(CPixmPagesEx* p0, int p1);

	/// <summary>
	/// Returns the seconds elapsed since the C time epoch in UTC as a 64-bit value, and also stores
	/// it at p0 when p0 is not null. A result of 86400 is exactly one day after the epoch. Unlike
	/// GetLocalTime, no time zone is applied.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe long _time64(long* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bgc(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bgd(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int AfxDeactivateActCtx(uint p0, uint p1);

	/// <summary>
	/// Returns MFC's application module state. Its AFX_MODULE_STATE* type is what bge takes as its
	/// second argument.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe AFX_MODULE_STATE* AfxGetAppModuleState();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe AFX_MAINTAIN_STATE2* bge(AFX_MAINTAIN_STATE2* p0, AFX_MODULE_STATE* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bgf();

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CloseScanner(HWND__* p0, SCAN_PARAM* p1, void* p2);

	/// <summary>
	/// OpenScanner and CloseScanner both begin with the window handle and the SCAN_PARAM*.
	/// OpenScanner's seven 4-byte StdCall arguments mean the callee pops 28 bytes on 32-bit x86.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int OpenScanner(HWND__* p0, SCAN_PARAM* p1, int p2, int p3, ATL.CString* p4, void* p5, int p6);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void bgg(int p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bgh(ATL.CString* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bgi(CBatchBean* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bgj(ATL.CString* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bgk(ATL.CString* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bgl(CIndexInfo* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bgm(CIndexInfo* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CIndexInfo* bgn(CIndexInfo* p0, char* p1, char* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bgo(CNameSchema* p0, ATL.CString* p1);

	/// <summary>
	/// bgp through bgu, together with bgw, bhb, bhe and bhf, all take only a CNameSchema* and
	/// return int. bgv instead returns a 16-bit short.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bgp(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bgq(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bgr(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bgs(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bgt(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bgu(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe short bgv(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bgw(CNameSchema* p0);

	/// <summary>
	/// bgo, bgx, bgy, bgz, bha, bhd, bhg and bhh all take (CNameSchema*, CString*) and return a
	/// CString*. Only the entry they bind to tells them apart.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bgx(CNameSchema* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bgy(CNameSchema* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bgz(CNameSchema* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bha(CNameSchema* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bhb(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bhc(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bhd(CNameSchema* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bhe(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bhf(CNameSchema* p0);

	/// <summary>
	/// Copies p1, including its terminator, into p0 and returns p0. There is no size argument, so
	/// p0 must already hold the length of p1 plus one character, for example 6 characters for
	/// "hello". wcscpy_s below takes the capacity explicitly.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe char* lstrcpyW(char* p0, char* p1);

	/// <summary>
	/// Writes the path of CSIDL folder p2 into p1, which must have room for MAX_PATH (260)
	/// characters. A non-zero p3 creates the folder if it is missing. The call returns non-zero on
	/// success.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SHGetSpecialFolderPathW(HWND__* p0, char* p1, int p2, int p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bhg(CNameSchema* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bhh(CNameSchema* p0, ATL.CString* p1);

	/// <summary>
	/// The char* parameters on bhi, bhl, bhm, bhn, bhw and bhx are raw UTF-16 pointers that the
	/// runtime neither copies nor frees. The caller keeps the text null-terminated and alive for
	/// the duration of each call.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhi(CNameSchema* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhj(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhk(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhl(CNameSchema* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhm(CNameSchema* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhn(CNameSchema* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bho(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhp(CNameSchema* p0, short p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhq(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhr(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhs(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bht(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhu(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhv(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhw(CNameSchema* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhx(CNameSchema* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bhy(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bhz(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bia(CPixmPagesEx* p0, int p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetSelectScanner(HWND__* p0, SCAN_PARAM* p1, void* p2, ATL.CString* p3, ATL.CString* p4, int p5, int p6);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bib(ATL.CString* p0, ATL.CString* p1);

	/// <summary>
	/// Writes the temp folder path into p1 (capacity p0 characters) and returns the number of
	/// characters written, not counting the terminator; the path ends in a backslash. If the buffer
	/// is too small it returns the size needed, including the terminator, so any result &gt;= p0
	/// means "retry with a bigger buffer". A 20-character path gives 21 when p0 = 10 and 20 when p0
	/// = 261. A result of 0 means failure.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint GetTempPathW(uint p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bic(ATL.CSimpleStringT* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CancelScan(SCAN_PARAM* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ClosePages(HWND__* p0, SCAN_PARAM* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bid(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bie(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bif(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int big(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ReleaseScan(HWND__* p0, SCAN_PARAM* p1);

	/// <summary>
	/// The CStringArray* and the two trailing CString* arguments are raw native object pointers.
	/// Each object must stay alive until the call returns.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SendApplication(HWND__* p0, CStringArray* p1, ij* p2, void* p3, SCAN_PARAM* p4, ATL.CString* p5, ATL.CString* p6);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ExitScan(HWND__* p0, SCAN_PARAM* p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bih(CPixmPagesEx* p0, int p1);

	/// <summary>
	/// Four int* arguments follow the handle and the SCAN_PARAM*. Each should point at its own
	/// writable int that stays fixed during the call, because the runtime passes the addresses
	/// without tracking them.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int Scan(HWND__* p0, SCAN_PARAM* p1, int* p2, int* p3, int* p4, int* p5);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int GetStreamCount(SCAN_PARAM* p0, int p1, int p2, ATL.CString* p3, int* p4);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int GetAIQCCheck(HWND__* p0, SCAN_PARAM* p1, void* p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int InitScan(HWND__* p0, int p1, int p2, void* p3, SCAN_PARAM* p4, SCAN_INFO* p5, int p6);

	/// <summary>
	/// p2 is a raw UTF-16 pointer, not a marshalled string, so it must be null-terminated. A C#
	/// string can supply one through fixed, because pinned string data is followed by a null
	/// character.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetTwainDS(HWND__* p0, SCAN_PARAM* p1, char* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bii(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bij(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int InitPages(HWND__* p0, SCAN_PARAM* p1);

	/// <summary>
	/// Copies p2 into p0, whose capacity p1 is counted in characters, not bytes, and returns 0 on
	/// success. If p2 plus its terminator does not fit, p0[0] is set to 0 and the invalid-parameter
	/// handler runs. If the handler returns, the result is ERANGE (34). Example: p1 = 5 holds
	/// "abcd" but not "abcde".
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int wcscpy_s(char* p0, uint p1, char* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bik(CNameSchema* p0, CNameSchema* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bil(char* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int GetScannerSelectedSettingFile(HWND__* p0, SCAN_PARAM* p1, ATL.CString* p2, void* p3, int p4);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int GetScannerProfileNameList(HWND__* p0, SCAN_PARAM* p1, CStringArray* p2, void* p3, int p4);

	/// <summary>
	/// p2 and p3 are both CStringArray*, so passing them in the wrong order compiles without
	/// notice.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int GetScannerList(HWND__* p0, SCAN_PARAM* p1, CStringArray* p2, CStringArray* p3, int p4);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetupApplication(HWND__* p0, void* p1, SCAN_PARAM* p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bim(ATL.CString* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetScanSettingBeanForAPI(HWND__* p0, SCAN_PARAM* p1, SCAN_INFO* p2, int p3, void* p4);

	/// <summary>
	/// Reads key p1 in section p0 of INI file p3 as an integer, and returns p2 if the key is
	/// absent. Parsing stops at the first character that is not a digit, so "42abc" gives 42. A
	/// negative stored value gives 0. The result is unsigned, so a missing key with p2 = -1 comes
	/// back as 4294967295.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint GetPrivateProfileIntW(char* p0, char* p1, int p2, char* p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bin(CBatchBean* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SaveScanState(HWND__* p0, SCAN_PARAM* p1, int p2, char* p3, char* p4);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bio(ATL.CString* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bip(ATL.CString* p0, uint p1);

	/// <summary>
	/// biq, bir and bis are Cdecl even though their first argument is a CBatchBean*. The object
	/// pointer goes on the stack as an ordinary argument. Switching them to ThisCall, as used by
	/// azv and bfv, would make the callee look for p0 in ECX.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int biq(CBatchBean* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bir(CBatchBean* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bis(CBatchBean* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bit(CBatchBean* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void biu(ATL.CSimpleStringT* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe char* aza(ATL.CSimpleStringT* p0, int p1);

	/// <summary>
	/// biv has a second overload taking a CString* instead of a char*. A null literal as the second
	/// argument matches both, so it must be cast.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* biv(ATL.CString* p0, char* p1);

	/// <summary>
	/// Returns the user's LANGID: the low 10 bits are the primary language and the high 6 bits the
	/// sublanguage. For 0x0409, 0x0409 &amp; 0x3FF gives 0x09 and 0x0409 &gt;&gt; 10 gives 1.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern ushort GetUserDefaultLangID();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void biw(CExtendBatchBean* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bix(CStringArray* p0, int p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CExtendBatchBean* biy(CExtendBatchBean* p0, ATL.CString* p1);

	/// <summary>
	/// The two biz overloads both take four arguments and differ only in the second one: an ij*
	/// here, an int further down. A literal 0 has no implicit conversion to a pointer in C#, so it
	/// binds to the int form, while null binds here.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int biz(CPixmPagesEx* p0, ij* p1, int p2, int p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bja(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjb(CPixmPagesEx* p0, char* p1, char* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bjc(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjd(CPixmPagesEx* p0, int p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjf(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bjg(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjh(CPixmPagesEx* p0, char* p1);

	/// <summary>
	/// Sets the attribute bits p1 on p0, replacing the whole current set. To clear read-only but
	/// keep the other bits, read them with GetFileAttributesW and clear FILE_ATTRIBUTE_READONLY
	/// (1); for example 0x21 becomes 0x20.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetFileAttributesW(char* p0, uint p1);

	/// <summary>
	/// Returns the attribute bits of p0, or INVALID_FILE_ATTRIBUTES (0xFFFFFFFF) when the path
	/// cannot be queried. That value must be checked before any bit test. Otherwise a failed lookup
	/// would pass the FILE_ATTRIBUTE_DIRECTORY (0x10) test.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint GetFileAttributesW(char* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bji(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bby(CStringArray* p0, int p1, ATL.CString* p2);

	/// <summary>
	/// Returns non-zero when p0 names an existing file or directory, so it cannot tell the two
	/// apart. Testing the 0x10 bit from GetFileAttributesW can.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int PathFileExistsW(char* p0);

	/// <summary>
	/// Converts the UTF-16 text p2, of length p3, to code page p0. With p3 = -1 the terminator is
	/// included, and with p5 = 0 the call only returns the byte count needed, so a first call sizes
	/// the buffer. For example, "AB" with p3 = -1 needs 3 bytes. For CP_UTF8 (65001), p6 and p7
	/// must be null and p1 must be 0 or WC_ERR_INVALID_CHARS, or the call fails.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int biz(CPixmPagesEx* p0, int p1, int p2, int p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bjj(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjk(CPixmPagesEx* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjl(CPixmPagesEx* p0, int p1, PixmSettingsStruct* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjm(CPixmPagesEx* p0, int p1, char* p2, CScanOutData* p3, int p4, int p5, int p6);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bjn(CScanOutData* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bjo(CScanOutData* p0, ATL.CString* p1);

	/// <summary>
	/// Creates a single directory level. A missing parent fails with ERROR_PATH_NOT_FOUND (3), and
	/// an existing target fails with ERROR_ALREADY_EXISTS (183); code creating a path one level at
	/// a time must tell that case apart from a real failure. A null p1 gives the default security.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CreateDirectoryW(char* p0, _SECURITY_ATTRIBUTES* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjp(CPixmPages* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjq(CPixmPages* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bjr(CPixmPages* p0, ATL.CString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int PixmSettingsSet(PixmSettingsStruct* p0, int p1, uint p2, uint p3, int p4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjs(CPixmPages* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjt(CPixmPagesEx* p0, int p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bju(CPixmPages* p0, PixmPageStruct* p1, PixmSettingsStruct** p2, int p3, int p4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bjv(CPixmPages* p0, int p1, int p2, PixmPageStruct** p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjw(CPixmPagesEx* p0, int p1, PixmPageStruct** p2, int p3);

	/// <summary>
	/// Copies p0 to p1. A non-zero p2 makes the call fail if p1 exists, while 0 overwrites it.
	/// Attributes are copied too, so a read-only source produces a read-only target, and a later
	/// overwrite of that target fails with access denied.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CopyFileW(char* p0, char* p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bjx(CScanOutData* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjy(CScanOutData* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bjz(CPixmPagesEx* p0, int p1, CScanOutData* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bka(CPixmPagesEx* p0, int p1, PixmSettingsStruct** p2);

	/// <summary>
	/// The body is native in this module. p0 is the address of a caller's PixmSettingsStruct*
	/// variable, which must not move while the call runs.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int PixmSettingsNew(PixmSettingsStruct** p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bkb(CPixmPages* p0, char* p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bkc(CPixmPages* p0, CNameSchema* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bkd(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bke(CPixmPagesEx* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bkf(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bkg(CNameSchema* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bkh(CNameSchema* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bki(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bkj(char* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int bds(CPixmPagesEx* p0, ij* p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* GetPixmPageObject(SCAN_PARAM* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* biv(ATL.CString* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bkk(CScanOutData* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CScanOutData* bkl(CScanOutData* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int PixmSettingsFree(PixmSettingsStruct* p0);

	/// <summary>
	/// Deletes the file p0. It fails on directories and on read-only files (ERROR_ACCESS_DENIED,
	/// 5), so the read-only bit must be cleared with SetFileAttributesW first. A file still open
	/// with delete sharing is only marked for deletion, and disappears when its last handle closes.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int DeleteFileW(char* p0);

	/// <summary>
	/// p1 is a ushort, 16 bits unsigned, the same width as the value GetUserDefaultLangID returns.
	/// With eight Cdecl arguments the caller pops all of them after the call.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bkm(uint p0, ushort p1, uint p2, char* p3, int p4, ATL.CString* p5, ATL.CString* p6, int p7);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int bkn();

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ExitScanInstance(SCAN_PARAM* p0);

	/// <summary>
	/// Creates or opens an event: non-zero p1 makes it manual-reset, non-zero p2 starts it
	/// signalled, and p3 names it so other processes can share it. If a named event already exists,
	/// its handle is returned and the last error is ERROR_ALREADY_EXISTS (183), which can be seen
	/// only because SetLastError = true. Failure returns null, not INVALID_HANDLE_VALUE. Close the
	/// handle with CloseHandle.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* CreateEventW(_SECURITY_ATTRIBUTES* p0, int p1, int p2, char* p3);

	/// <summary>
	/// Returns the calling process's ID. IDs are reused once a process ends, so an ID identifies a
	/// process only while it is running.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetCurrentProcessId();

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SetScanLoaded(HWND__* p0, SCAN_PARAM* p1, int p2, int p3);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CreateScanWindow(HWND__* p0, SCAN_PARAM* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* ayt(ATL.CString* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* bko(ATL.CString* p0, ATL.CString* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe char* bkp(ATL.CSimpleStringT* p0);

	/// <summary>
	/// InitScanInstance and ExitScanInstance take the SCAN_PARAM* without a window handle;
	/// InitScanInstance also takes an int. Most scanner exports here take the handle first.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int InitScanInstance(SCAN_PARAM* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bkq(CStringArray* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CStringArray* bkr(CStringArray* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bks(CNameSchema* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CNameSchema* bkt(CNameSchema* p0);

	/// <summary>
	/// Loads module p0 and returns its handle, or null on failure. Each successful call adds one to
	/// the module's reference count and needs a matching FreeLibrary. A bare name is found through
	/// the DLL search order, while a full path loads only that file.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe HINSTANCE__* LoadLibraryW(char* p0);

	/// <summary>
	/// Copies string resource p1 from module p0 into the buffer p2 of p3 characters, truncating if
	/// needed and adding a terminator. It returns the character count without the terminator, or 0
	/// when the resource is absent. With p3 = 0 it instead stores in p2 a read-only pointer to the
	/// unterminated resource text, which is valid only while the module stays loaded.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int LoadStringW(HINSTANCE__* p0, uint p1, char* p2, int p3);

	/// <summary>
	/// Drops one reference added by LoadLibraryW. When the count reaches 0 the module is unloaded,
	/// and any pointer into it becomes invalid, such as one from LoadStringW with a zero buffer
	/// size. Text already copied into caller buffers stays valid.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int FreeLibrary(HINSTANCE__* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bku(CException* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	/// <summary>
	/// In the Microsoft C++ exception runtime, this gives the size of the storage block that
	/// __CxxRegisterExceptionObject expects as its second argument. Register and
	/// __CxxUnregisterExceptionObject are called as a pair around the handling of one exception.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* bkv(uint p0);

	/// <summary>
	/// Reads value p1 of open key p0. p2 is reserved and must be null, p3 receives the type, p4
	/// receives the data, and p5 holds the buffer size in bytes on entry and the size used on
	/// return. With p4 null only the size is returned, and a buffer that is too small gives
	/// ERROR_MORE_DATA (234). The result is the error code itself, 0 for success. REG_SZ data may
	/// lack a terminator.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegQueryValueExW(HKEY__* p0, char* p1, uint* p2, uint* p3, byte* p4, uint* p5);

	/// <summary>
	/// Opens subkey p1 under p0 with access mask p3 and stores the new handle where p4 points; p2
	/// is reserved and must be 0. It returns 0 or a Win32 error code directly, for example 2 when
	/// the key does not exist, so the saved last error adds nothing here. Every key it opens needs
	/// RegCloseKey.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegOpenKeyExW(HKEY__* p0, char* p1, uint p2, uint p3, HKEY__** p4);

	/// <summary>
	/// Closes a key from RegOpenKeyExW. Like the other registry calls, it returns its error code
	/// directly rather than through the last error.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int RegCloseKey(HKEY__* p0);

	/// <summary>
	/// Waits up to p1 milliseconds for p0 to be signalled; 0xFFFFFFFF means wait forever. It
	/// returns 0 when signalled, 0x80 (128) for a mutex abandoned by its owner, 0x102 (258) on
	/// timeout, and 0xFFFFFFFF on failure, with the reason in the last error. A UI thread waiting
	/// here processes no messages meanwhile.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint WaitForSingleObject(void* p0, uint p1);

	/// <summary>
	/// Frees the resources of a critical section. No thread may own or enter it afterwards, and it
	/// must be initialised again before any reuse.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// Closes a kernel handle, such as an event from CreateEventW. Search handles, registry keys
	/// and loaded modules each have their own close calls above. It returns 0 on failure.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CloseHandle(void* p0);

	/// <summary>
	/// Frees a global memory block. On success it returns null and on failure it returns the handle
	/// it was given, the reverse of most handle APIs, so success is tested with == null.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* GlobalFree(void* p0);

	/// <summary>
	/// Lowers the lock count that GlobalLock raised. A result of 0 means either that the count
	/// reached zero or that the call failed. Only a last error other than NO_ERROR (0) marks a
	/// failure.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int GlobalUnlock(void* p0);

	/// <summary>
	/// Frees block p2 from heap p0, with HEAP_ flags in p1, and returns non-zero on success. The
	/// block must have been allocated from that same heap, for example the one GetProcessHeap
	/// returns.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int HeapFree(void* p0, uint p1, void* p2);

	/// <summary>
	/// Returns the handle of the process's default heap. That heap must never be destroyed or
	/// closed.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* GetProcessHeap();

	/// <summary>
	/// Sets the VARIANT's type to VT_EMPTY without freeing anything it held, so it belongs on fresh
	/// memory only. Calling it on a live VARIANT leaks its contents. This is the state VariantCopy
	/// expects its destination to be in.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void VariantInit(tagVARIANT* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bkw(void* p0);

	/// <summary>
	/// The @ prefix lets the C# keyword new be used as the method name. delete below is not a C#
	/// keyword and needs no prefix. p0 is an unsigned 32-bit value.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint p0);

	/// <summary>
	/// Atomically adds 1 to the 32-bit value at p0 and returns the new value. Two threads
	/// incrementing from 5 get 6 and 7 in some order, never 6 twice. p0 must be 4-byte aligned and
	/// must stay at the same address while other threads share it.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int InterlockedIncrement(int* p0);

	/// <summary>
	/// Copies p3 bytes from p2 into p0, whose capacity is p1 bytes, and returns 0 on success. If p3
	/// &gt; p1 the destination is zeroed and ERANGE (34) is returned. A null p0 or p2 with a
	/// non-zero p3 gives EINVAL (22). For example, p1 = 8 and p3 = 16 leaves 8 zero bytes and
	/// returns 34.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int memcpy_s(void* p0, uint p1, void* p2, uint p3);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* p0);

	/// <summary>
	/// The body is native in this module. In the compiler's COM support this throws a _com_error
	/// for HRESULT p0 and does not return.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _com_issue_error(int p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe COleDispatchDriver* bkx(COleDispatchDriver* p0, COleDispatchDriver* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bky(COleDispatchDriver* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CString* ayt(ATL.CString* p0, ATL.CString* p1);

	/// <summary>
	/// bkz and blb take a CPaperSupplyInfo*, and bla and blc take a CPixelTypeInfo*. These are the
	/// same two types that GetScanSettingsInfoExp and SetScanSettingsInfoExp accept.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bkz(CPaperSupplyInfo* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void bla(CPixelTypeInfo* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CPaperSupplyInfo* blb(CPaperSupplyInfo* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CPixelTypeInfo* blc(CPixelTypeInfo* p0);

	[FixedAddressValueType]
	internal static int nn;

	[FixedAddressValueType]
	internal static d.Progress.State nq;

	[FixedAddressValueType]
	internal static bool ns;

	[FixedAddressValueType]
	internal static d.Progress.State nv;

	[FixedAddressValueType]
	internal static int nx;

	[FixedAddressValueType]
	internal static d.Progress.State oa;

	[FixedAddressValueType]
	internal static d.Progress.State od;

	/// <summary>
	/// FixedAddressValueType keeps this static at one address for its whole lifetime, so a native
	/// pointer to it stays valid. It is a uint, so it can never hold a value below 0: decrementing
	/// from 0 wraps to 4294967295.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static d.o ow;

	/// <summary>
	/// This is a pointer to unmanaged function pointers that take and return nothing. Pointer
	/// arithmetic on it moves by one function pointer at a time: 4 bytes on 32-bit, 8 on 64-bit.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// This has the same element type as __onexitbegin_app_domain, so in C# end minus begin gives
	/// an element count, not bytes. Two pointers 16 bytes apart on 64-bit give 2.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;
}
