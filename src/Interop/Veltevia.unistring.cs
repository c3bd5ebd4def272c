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
		public static unsafe void CopyUnistring(unistring* A_0, unistring* A_1)
		{
			Module1.CopyUnistring(A_0, A_1);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void DestroyUnistring(unistring* A_0)
		{
			Module1.DestroyUnistring(A_0);
		}
	}
	#endregion
}
