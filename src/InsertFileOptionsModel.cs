using WPFC;

using WindowsUI;

/*
 *  InsertFileOptionsModel is the model for the pick insertion task window
 *  - We update the model whenever the user changes a text box
 *  - The model is called when the user clicks the OK button
 */
class InsertFileOptionsModelInterop : IInsertFileOptionsManagedModelWrapper
{
    /// <summary>
    /// Stored as given. The native model must stay alive while the window uses this interop.
    /// </summary>
    unsafe IInsertFileOptionsModelWrapper* mNativeModel;

    unsafe public InsertFileOptionsModelInterop(IInsertFileOptionsModelWrapper * model)
    {
        mNativeModel = model;
    }
}
