/*
 * Holds a single static flag, set to true, that every marshaling node class inherits.
 */
namespace msclr
{
	namespace interop
	{
		#region context_node_base
		internal class context_node_base
		{
			public static bool _Needs_Context = true;
		}
		#endregion
	}
}
