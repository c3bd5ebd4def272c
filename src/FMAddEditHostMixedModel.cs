using System.Windows.Threading;

using WPFC;

using WindowsUI;

/*
 *  FMAddEditHostMixedModel is the adapter between the managed and unmanaged worlds
 *  for the FMAddEditHost.
 */
class FMAddEditHostMixedModel : IFMAddEditHostManagedModel
{
    /// <summary>
    /// Stored as given. The native model must stay alive while this adapter is in use.
    /// </summary>
    unsafe IFMAddEditHostModel* m_pFMAddEditHostNativeModel;

    unsafe public FMAddEditHostMixedModel(IFMAddEditHostModel* model)
    {
        m_pFMAddEditHostNativeModel = model;
    }
}
