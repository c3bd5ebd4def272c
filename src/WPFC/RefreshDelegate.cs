/*
 * Declares a parameterless delegate type used as a refresh callback.
 */
namespace WPFC
{
    unsafe delegate void RefreshDelegate();
}
