using WPFC;

using WindowsUI;


/*
 *  CustomFontSizeModel is the model for the Custom Font Size dialog window
 */
class CustomFontSizeModelInterop : ICustomFontSizeManagedModelWrapper
{
    /// <summary>
    /// Kept as given. The native model must outlive this interop object.
    /// </summary>
    unsafe ICustomFontSizeModelWrapper* mNativeModel;

    unsafe public CustomFontSizeModelInterop(ICustomFontSizeModelWrapper * model)
    {
        mNativeModel = model;
    }
}
