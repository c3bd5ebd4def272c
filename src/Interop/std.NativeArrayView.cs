using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace std
{
	#region NativeArrayView
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct NativeArrayView
	{
		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void CopyVector(NativeArrayView* A_0, NativeArrayView* A_1)
		{
			Module1.CopyStringVector(A_0, A_1);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void DestroyVector(NativeArrayView* A_0)
		{
			Module1.DestroyStringVector(A_0);
		}
	}
	#endregion
}
