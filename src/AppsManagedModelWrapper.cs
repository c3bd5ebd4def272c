/// <summary>
/// Keeps the native IFileRepresentationModel pointer it receives for IAppsManagedModelWrapper;
/// nothing here dereferences it.
/// </summary>
internal class AppsManagedModelWrapper : WindowsUI.IAppsManagedModelWrapper
{
    public unsafe AppsManagedModelWrapper(IFileRepresentationModel* model)
    {
        m_pNativeModel = model;
    }

    private unsafe IFileRepresentationModel* m_pNativeModel;
}
