/*
 * Copies a managed string into an unmanaged Unicode buffer and hands its address to the caller
 * through an out pointer. The buffer stays valid until Dispose frees it, so the caller must not
 * use the pointer after disposal. A zero handle is skipped when freeing.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace msclr
{
	namespace interop
	{
		#region UnicodeStringMarshaler
		internal class UnicodeStringMarshaler : context_node_base, IDisposable
		{
			private IntPtr _ip;

			public unsafe UnicodeStringMarshaler([Out] ushort** _to_object, string _from_object)
			{
				IntPtr _ptr_object_CPP = Marshal.StringToHGlobalUni(_from_object);

				_ip = _ptr_object_CPP;
				*_to_object = (ushort*) _ip.ToPointer();
			}

			private void __dtor()
			{
				__finalize();
			}

			private void __finalize()
			{
				if (_ip != System.IntPtr.Zero)
					Marshal.FreeHGlobal(_ip);
			}

			[HandleProcessCorruptedStateExceptions]
			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
					__finalize();
				else
					__finalize();
			}

			public void Dispose()
			{
				this.Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
		#endregion
	}
}
