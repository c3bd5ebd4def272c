/*
 * Forwards host-file initialization to Module1._InitializeHostFiles, passing the native
 * IOpenRemoteModel pointer stored at construction along with the host address, display name, trust
 * flag and callback.
 */
using System;
using WindowsUI;

class OpenRemoteMixedModel : IOpenRemoteManagedModel
{
    public unsafe OpenRemoteMixedModel(IOpenRemoteModel* model, IRegistryHelper* registryHelper)
    {
        m_pOpenRemoteNativeModel = model;
        m_pRegistryHelper = registryHelper;
    }

    public virtual unsafe void InitializeHostFiles(string hostIPAddress, string hostDisplayName, bool temporarilyTrustHost, System.Action<int> callback)
    {
        Module1._InitializeHostFiles(m_pOpenRemoteNativeModel, hostIPAddress, hostDisplayName, temporarilyTrustHost, callback);
    }

    private unsafe IOpenRemoteModel* m_pOpenRemoteNativeModel;
    private unsafe IRegistryHelper* m_pRegistryHelper;
}
