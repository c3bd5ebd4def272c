/*
 * Mirrors a 12-byte native vector. TypeConverter reads its first two 4-byte fields as the start
 * and end of 24-byte string elements. Copy and destroy are passed on to native routines.
 */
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
		public static unsafe void CopyVector(NativeArrayView* to, NativeArrayView* from)
		{
			Module1.CopyStringVector(to, from);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void DestroyVector(NativeArrayView* vector)
		{
			Module1.DestroyStringVector(vector);
		}
	}
	#endregion
}
