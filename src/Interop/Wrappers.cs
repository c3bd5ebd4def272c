/*
 * Turns native string vectors, single strings, byte buffers and bool arrays into managed values,
 * and wraps native handler, app-services and account-model pointers. The converters read lengths
 * straight from native memory and fetch each element through native accessors, so the offsets they
 * use must match the native layouts.
 */
using System;
using System.Runtime.InteropServices;
using std;
using System.Security.Permissions;
using System.Security;
using System.Windows.Media.Converters;
using msclr.interop;
using System.Windows.Interop;
using Veltevia;
using System.Windows;
using WindowsUI.Scripting;

using WindowsUI;


internal class MixedEventHandler : IManagedEventHandler
{
	private unsafe INativeEventHandler* m_pNativeEventHandler;

	public unsafe MixedEventHandler(INativeEventHandler* nativeHandler)
	{
		m_pNativeEventHandler = nativeHandler;
	}
}

internal class TypeConverter
{
	public static unsafe string[] ConvertFromUnistring([In] NativeArrayView* inArray)
	{
		// The view's first four bytes are taken as the start address of the element storage, and
		// the next four as its end.
		int first = *(int*) inArray;
		// The byte span divided by the 24-byte element size gives the count: for example, a span
		// of 72 bytes yields 3 strings.
		int count = (*(int*) ((long) inArray + 4L) - first) / 24;
		string[] data = new string[count];
		uint index = 0u;
		int offset = 0;
		while (index < (uint) count)
		{
			// Each element sits 24 bytes after the previous one. Its character pointer comes from
			// the native accessor.
			IntPtr chars = new IntPtr(Module1.GetStringBlockChars((NativeStringBlock*) (offset + first)));
			string text;

			// A null character pointer becomes a null entry rather than an empty string.
			if (chars == IntPtr.Zero)
			{
				text = null;
			}
			else
			{
				text = Marshal.PtrToStringUni(chars);
			}
			data[(int) index] = text;
			index += 1u;
			offset += 24;
			// Start and count are read again from the view on every pass, not cached before the
			// loop.
			first = *(int*) inArray;
			count = (*(int*) ((long) inArray + 4L) - first) / 24;
		}
		return data;
	}

	public static unsafe string ConvertFromUnistring(unistring* inString)
	{
		IntPtr chars = new IntPtr(Module1.GetStringBlockChars((NativeStringBlock*) inString));
		string text;
		if (chars == IntPtr.Zero)
		{
			text = null;
		}
		else
		{
			text = Marshal.PtrToStringUni(chars);
		}
		return text;
	}

	/// <summary>
	/// Copies the secure string into an unmanaged Unicode buffer and builds a managed string from
	/// it.
	/// </summary>
	public static string ConvertFromSecureString(SecureString secureString)
	{
		IntPtr intPtr = new IntPtr(0);
		string result = null;
		try
		{
			intPtr = Marshal.SecureStringToGlobalAllocUnicode(secureString);
			result = Marshal.PtrToStringUni(intPtr);
		}
		finally
		{
			// Runs even if the conversion throws, so the unmanaged copy is zeroed and freed on
			// every path.
			Marshal.ZeroFreeGlobalAllocUnicode(intPtr);
		}
		return result;
	}

	public static unsafe byte[] ConvertFromByte([In] void* inBytes, [In] uint size)
	{
		// A size of zero gives an empty array. A size above int.MaxValue becomes negative in the
		// cast, and the allocation then throws.
		byte[] array = new byte[(int) size];

		IntPtr ptr = new IntPtr(inBytes);
		Marshal.Copy(ptr, array, 0, (int) size);

		return array;
	}

	public static unsafe bool[] ConvertFromBool([In] NativeBoolArray* inArray)
	{
		uint index;
		// The element count is read as a 4-byte integer at offset 12 of the native bool array, and
		// the loop reads it again each pass.
		uint count = (uint) (*(int*) ((long) inArray + 12L));
		bool[] array = new bool[(int) count];
		index = 0u;
		while (index < count)
		{
			array[(int) index] = Module1.GetBoolAt(inArray, index);
			index += 1u;
			count = (uint) (*(int*) ((long) inArray + 12L));
		}
		return array;
	}
}

internal class InteropAppServices : AppServices
{
	private unsafe CAppServices* m_pAppServices;

	public unsafe InteropAppServices(CAppServices* pAppServices)
	{
		m_pAppServices = pAppServices;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool IsClosingDialog()
	{
		// True while the shared WPFCWindow closing counter is positive, so it reflects any window
		// that is closing, not only dialogs of this instance.
		return WPFC.WPFCWindow.nClosingCount > 0;
	}
}

internal class AddAccountModelInterop : IAddAccountManagedModelWrapper
{
	private unsafe IAddAccountModelWrapper* mNativeModel;

	public unsafe AddAccountModelInterop(IAddAccountModelWrapper* model)
	{
		mNativeModel = model;
	}
}
