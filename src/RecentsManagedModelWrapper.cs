/// <summary>
/// Keeps the native IFileRepresentationModel pointer it is built with for
/// IRecentsManagedModelWrapper, without dereferencing it.
/// </summary>
internal class RecentsManagedModelWrapper : WindowsUI.IRecentsManagedModelWrapper
{
    public unsafe RecentsManagedModelWrapper(IFileRepresentationModel* model)
    {
        m_pNativeModel = model;
    }

    private unsafe IFileRepresentationModel* m_pNativeModel;
}
