using WPFC;

using WindowsUI;


/*
 *  ColorPickerWPFModelWrapper is the bridge between the managed and unmanaged worlds
 *  for the WPF color picker.
 */
class ColorPickerWPFModelWrapper : IColorPickerManagedModel
{
    /// <summary>
    /// Raw pointer to the native model. This wrapper never frees it, and the native model must
    /// outlive it.
    /// </summary>
    unsafe IColorPickerNativeModelWrapper* m_pNativeModel;

    unsafe public ColorPickerWPFModelWrapper(IColorPickerNativeModelWrapper *cppmodelWrapper)
    {
        m_pNativeModel = cppmodelWrapper;
    }
}
