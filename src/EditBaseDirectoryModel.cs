using WPFC;

using WindowsUI;


/*
 *  EditBaseDirectoryModel is the model for the EditBaseDirectory dialog window
 */
class EditBaseDirectoryModelInterop : IEditBaseDirectoryManagedModelWrapper
{
    /// <summary>
    /// Kept as given. The native model must outlive this interop object.
    /// </summary>
    unsafe IEditBaseDirectoryModelWrapper* mNativeModel;

    unsafe public EditBaseDirectoryModelInterop(IEditBaseDirectoryModelWrapper * model)
    {
        mNativeModel = model;
    }
}
