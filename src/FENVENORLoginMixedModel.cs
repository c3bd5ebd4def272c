using System.Windows.Threading;

using WPFC;

using WindowsUI;


/*
 *  FENVENORLoginMixedModel is the adapter between the managed and unmanaged worlds
 *  for the FENVENORLogin.
 */
class FENVENORLoginMixedModel : IFMIDLoginManagedModel
{
    /// <summary>
    /// Typed as IFMIDLoginModel, and it must remain valid for this adapter's lifetime.
    /// </summary>
    unsafe IFMIDLoginModel *m_pFENVENORLoginNativeModel;

    unsafe public FENVENORLoginMixedModel(IFMIDLoginModel* model)
    {
        m_pFENVENORLoginNativeModel = model;
    }
}
