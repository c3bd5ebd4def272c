/*
 * Wraps a native lambda block. Execute gets the block's function through Module1 and calls it with
 * values stored in the block, while Dispose or the finalizer releases and frees the block.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace LambdaUtility
{
	class NativeLambdaHandle
		: IDisposable
	{
		unsafe NativeLambdaBlock* mLambda;

		~NativeLambdaHandle()
		{
			Dispose(disposing:false);
		}

		void Release()
		{
			DeleteLambda();
		}
 
		unsafe void DeleteLambda()
		{
			if (mLambda != null)
			{
				Module1.ReleaseLambda((NativeHandle*)mLambda);
				Module1.delete(mLambda, 24u);
				// Setting the pointer to null makes repeated Dispose calls return without
				// releasing the block a second time.
				mLambda = null;
			}
		}

		unsafe public void Execute(object sender)
		{
			NativeLambdaBlock* block = mLambda;
			var handle = Module1.GetLambdaFunction((NativeHandle*)block);
			// The arguments are read as ints from byte offsets 4 and 8 and as a double from byte
			// offset 16 of the block.
			handle(*((int *)block + 1), *((int *)block + 2), *(double*) ((byte *)block + 16));
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				DeleteLambda();
			}
			else
			{
				DeleteLambda();
			}
		}
 
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

	}
}
