using System.Windows.Threading;

using WPFC;

using WindowsUI;

/*
 *  InsertFromIndexMixedModel is the adapter between the managed and unmanaged worlds
 *  for the WPFInsertFromIndexHost.
 */
class InsertFromIndexMixedModel : IInsertFromIndexManagedModel
{
    /// <summary>
    /// Kept as given. The native model must outlive this adapter.
    /// </summary>
    unsafe InsertFromIndexModel* mNativeModel;

    unsafe public InsertFromIndexMixedModel(InsertFromIndexModel* model)
    {
        mNativeModel = model;
    }
}
