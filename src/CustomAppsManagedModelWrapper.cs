/// <summary>
/// Keeps the given native ICustomAppsModel pointer for ICustomAppsManagedModelWrapper; nothing here
/// dereferences it.
/// </summary>
internal class CustomAppsManagedModelWrapper : WindowsUI.ICustomAppsManagedModelWrapper
{
    public unsafe CustomAppsManagedModelWrapper(ICustomAppsModel* model)
    {
        m_pNativeModel = model;
    }

    private unsafe ICustomAppsModel* m_pNativeModel;
}
