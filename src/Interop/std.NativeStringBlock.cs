/*
 * Mirrors a 24-byte native string block, the element stride TypeConverter walks when reading
 * vectors. Copying and destroying are handled by native routines, not by managed code.
 */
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
		public static unsafe void CopyBlock(NativeStringBlock* to, NativeStringBlock* from)
		{
			Module1.CopyStringBlock(to, from);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void DestroyBlock(NativeStringBlock* block)
		{
			Module1.DestroyStringBlock(block);
		}
	}
	#endregion
}
