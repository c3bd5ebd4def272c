/*
 * Holds a native byte pointer and deletes it through the native delete routine. Both Dispose(true)
 * and the non-disposing path reach the same deletion, and Dispose() then skips the finalizer run.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using msclr.interop;
using WindowsUI;

namespace msclr
{
	namespace interop
	{
		#region NativePointerHolder
		internal class NativePointerHolder : context_node_base, IDisposable
		{
			private unsafe sbyte* _ptr;

			private unsafe void __dtor()
			{
				Module1.delete(_ptr);
			}

			private unsafe void __finalize()
			{
				Module1.delete(_ptr);
			}

			[HandleProcessCorruptedStateExceptions]
			protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
					Module1.delete(_ptr);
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
