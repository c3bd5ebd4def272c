/*
 * Mirrors a 24-byte native string type for interop. Copying and destroying are passed on to native
 * routines, so its contents are managed on the native side only.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using std;

namespace Veltevia
{
	#region unistring
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	[UnsafeValueType]
	internal struct unistring
	{
		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void CopyUnistring(unistring* to, unistring* from)
		{
			Module1.CopyUnistring(to, from);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void DestroyUnistring(unistring* block)
		{
			Module1.DestroyUnistring(block);
		}
	}
	#endregion
}
