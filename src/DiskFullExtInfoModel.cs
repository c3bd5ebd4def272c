using WPFC;

using WindowsUI;


/*
 *  DiskFullExtInfoModel is the model for the DiskFullExtInfo dialog window
 */
class DiskFullExtInfoModelInterop : IDiskFullExtInfoManagedModelWrapper
{
    /// <summary>
    /// Kept as given. The native model must outlive this interop object.
    /// </summary>
    unsafe IDiskFullExtInfoModelWrapper* mNativeModel;

    unsafe public DiskFullExtInfoModelInterop(IDiskFullExtInfoModelWrapper * model)
    {
        mNativeModel = model;
    }
}
