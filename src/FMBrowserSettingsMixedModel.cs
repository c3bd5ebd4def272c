/*
 * Forwards managed calls for per-file browser settings to a native model through a stored pointer,
 * adding no logic or checks of its own. Files are addressed by an int index that is passed through
 * unchanged, so any range checking rests with the native model. commitChanges and abortChanges
 * also go straight to the native model.
 */
using System.Windows.Threading;
using System.Runtime.InteropServices;

using WPFC;

using WindowsUI;



class FMBrowserSettingsMixedModel : IFMBrowserSettingsManagedModel
{
    unsafe FMBrowserSettingsModel* m_pNativeModel;

    unsafe public FMBrowserSettingsMixedModel(FMBrowserSettingsModel *model)
    {
        m_pNativeModel = model;
    }

    public virtual unsafe void commitChanges()
    {
        m_pNativeModel->commitChanges();
    }

    public virtual unsafe void abortChanges()
    {
        m_pNativeModel->abortChanges();
    }

    public virtual unsafe int numberOfFiles()
    {
        return m_pNativeModel->numberOfFiles();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool getIsEditable(int index)
    {
        return m_pNativeModel->getIsEditable(index);
    }

    public virtual unsafe int getSharingState(int index)
    {
        return m_pNativeModel->getSharingState(index);
    }

    public virtual unsafe void setSharingState(int index, int state)
    {
        m_pNativeModel->setSharingState(index, state);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool getFileHidden(int index)
    {
        return m_pNativeModel->getFileHidden(index);
    }

    /// <summary>
    /// isHidden is marshalled as a one-byte boolean, the same way the getters' results are.
    /// </summary>
    public virtual unsafe void setFileHidden(int index, [MarshalAs(UnmanagedType.U1)] bool isHidden)
    {
        m_pNativeModel->setFileHidden(index, isHidden);
    }
}
