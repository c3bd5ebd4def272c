using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace std
{
	#region NativeStringBlock
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	[UnsafeValueType]
	internal struct NativeStringBlock
	{
		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void CopyBlock(NativeStringBlock* A_0, NativeStringBlock* A_1)
		{
			Module1.CopyStringBlock(A_0, A_1);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void DestroyBlock(NativeStringBlock* A_0)
		{
			Module1.DestroyStringBlock(A_0);
		}
	}
	#endregion
}
