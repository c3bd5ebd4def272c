using WPFC;

using WindowsUI;


/*
 *  GenericList_MessageBoxModel is the model for the generic list message box window
 *   - The model is called when the user selects an option from the list
 *   - The model is called when the user clicks a checkbox
 */
class GenericListMessageBoxModelInterop : IGenericListMessageBoxManagedModelWrapper
{
    /// <summary>
    /// The native model is held as given. It must stay alive for as long as the window can call
    /// this interop.
    /// </summary>
    unsafe IGenericListMessageBoxModelWrapper* mNativeModel;

    unsafe public GenericListMessageBoxModelInterop(IGenericListMessageBoxModelWrapper * model)
    {
        mNativeModel = model;
    }
}
