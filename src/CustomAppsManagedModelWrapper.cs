internal class CustomAppsManagedModelWrapper : WindowsUI.ICustomAppsManagedModelWrapper
{
    public unsafe CustomAppsManagedModelWrapper(ICustomAppsModel* model)
    {
        m_pNativeModel = null;
        m_pNativeModel = model;
    }

    private unsafe ICustomAppsModel* m_pNativeModel;
}
