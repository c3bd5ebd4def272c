/*
 * Holds native launch-center and registry-helper pointers and hands the registry helper out to
 * managed callers.
 */
using WindowsUI;

class LaunchCenterMixedModel : ILaunchCenterManagedModel
{
    public unsafe LaunchCenterMixedModel(ILaunchCenterModel* model, IRegistryHelper* registryHelper)
    {
        m_pLaunchCenterNativeModel = model;
        m_pRegistryHelper = registryHelper;
    }

    public virtual unsafe IRegistryHelperManagedModel_xx GetRegistryHelperManagedModel()
    {
        return new RegistryHelperMixedModel_xx(m_pRegistryHelper);
    }

    private unsafe ILaunchCenterModel* m_pLaunchCenterNativeModel;
    private unsafe IRegistryHelper* m_pRegistryHelper;
}
