using WindowsUI;
using System.Runtime.InteropServices;
using System.Windows.Threading;


/*
 *  CommonUploadManagedModel is the bridge between the managed and unmanaged worlds
 *  for upload because clear_tag and upload dialog share the model.
 *  - The model provides an object that can process a predefined action for the manager.
 */
class CommonUploadManagedModel : ICommonUploadModel
{
    unsafe IUploadNativeModel* m_pUploadNativeModel;
    /// <summary>
    /// Starts false for every new instance. UploadStarted reports this flag without asking the
    /// native model.
    /// </summary>
    bool m_uploadStarted;

    unsafe public CommonUploadManagedModel(IUploadNativeModel* model)
    {
        m_pUploadNativeModel = model;
        m_uploadStarted = false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool UploadStarted()
    {
        return m_uploadStarted;
    }
}
