using WPFC;

using WindowsUI;

/*
 *  CustomDeviceGuideSizeModel is the model for the custom device guide size dialog
 */
class CustomDeviceGuideSizeModelInterop : ICustomDeviceGuideSizeManagedModelWrapper
{
    /// <summary>
    /// Stored as given. The native object must stay alive while this wrapper exists.
    /// </summary>
    unsafe ICustomDeviceGuideSizeModelWrapper* mNativeModel;

    unsafe public CustomDeviceGuideSizeModelInterop(ICustomDeviceGuideSizeModelWrapper * model)
    {
       mNativeModel = model;
    }
}
