/*
 * Collects objects registered during marshaling and disposes them together. On Dispose, each item
 * in the list that implements IDisposable is disposed in insertion order, and other items are
 * skipped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr
{
	namespace interop
	{
		#region marshal_context
		internal class marshal_context : IDisposable
		{
			internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>(); 

			private void _Clean_up_objects()
			{
				foreach (object _Obj in _clean_up_list)
				{
					IDisposable _Dipose_item = _Obj as IDisposable;

					if (_Dipose_item != null)
						_Dipose_item.Dispose();
				}
			}

			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
				if (disposing)
					_Clean_up_objects();
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
		#endregion
	}
}
