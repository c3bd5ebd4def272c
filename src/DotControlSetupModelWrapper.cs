/*
 * Keeps a native dot-control setup model pointer for the managed side; no member here dereferences
 * it.
 */
using WPFC;

using WindowsUI;


class WPFDotControlSetupModelWrapper : IWPFDotControlSetupModelWrapper
{
    unsafe IDotControlSetupNativeModelWrapper* m_pNativeModelWrapper;

    unsafe public WPFDotControlSetupModelWrapper(IDotControlSetupNativeModelWrapper *cppmodelWrapper)
    {
        m_pNativeModelWrapper = cppmodelWrapper;
    }
}
