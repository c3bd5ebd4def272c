using System.Windows.Threading;

using WPFC;

using WindowsUI;


/*
 *  IFOEditFilterModel is the model for the Edit Filter dialog window
 *  NOTE: Storing this data locally breaks the separation of concerns, so we do not do it.
 */
class IFOEditFilterModelInterop : IIFOFilterManagedModelWrapper
{
    /// <summary>
    /// The native wrapper holds the filter data, so it must outlive this object.
    /// </summary>
    unsafe IIFOEditFilterModelWrapper* mNativeModel;

    unsafe public IFOEditFilterModelInterop(IIFOEditFilterModelWrapper * model)
    {
        mNativeModel = model;
    }
}
