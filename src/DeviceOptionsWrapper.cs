/*
 * Holds a pointer to a native device-options model for the managed side; no member here
 * dereferences it.
 */
using WPFC;

using WindowsUI;


class WPFDeviceOptionsModelWrapper : IWPFDeviceOptionsModelWrapper
{
    unsafe IDeviceOptionsNativeModelWrapper* m_pNativeModelWrapper;

    unsafe public WPFDeviceOptionsModelWrapper(IDeviceOptionsNativeModelWrapper *cppmodelWrapper)
    {
        m_pNativeModelWrapper = cppmodelWrapper;
    }
}
