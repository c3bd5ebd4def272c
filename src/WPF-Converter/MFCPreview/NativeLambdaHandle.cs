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
			if ((IntPtr)mLambda != (IntPtr)0)
			{
				Module1.ReleaseLambda((NativeHandle*)mLambda);
				Module1.delete((void*)mLambda, 24u);
				mLambda = null;
			}
		}

		unsafe public void Execute(object sender)
		{
			NativeLambdaBlock* l = mLambda;
			var handle = Module1.GetLambdaFunction((NativeHandle*)l);
			handle(*((int *)l + 1), *((int *)l + 2), *(double*) ((byte *)l + 16));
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
