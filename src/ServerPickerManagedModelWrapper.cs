/*
 * Adapts a native server-picker model and registry helper to IServerPickerManagedModel. Search,
 * sign-in and node add/edit callbacks are passed, together with the server-picker pointer, to
 * Module1 functions. Persistent settings go directly to the registry helper.
 */
using System;
using WindowsUI;

class ServerPickerManagedModelWrapper : IServerPickerManagedModel
{
    public unsafe ServerPickerManagedModelWrapper(IServerPickerModel* serverPickerNativeModel, IRegistryHelper* registryHelper)
    {
        m_pServerPickerModel = serverPickerNativeModel;
        m_pRegistryHelper = registryHelper;
    }

    private unsafe IServerPickerModel* m_pServerPickerModel;
    private unsafe IRegistryHelper* m_pRegistryHelper;

    public virtual unsafe void SetSearchString(string searchString, System.Action<bool> callback)
    {
        Module1._SetSearchString(m_pServerPickerModel, searchString, callback);
    }

    public virtual unsafe void SignIn(System.Action<bool> callback)
    {
        Module1.__SignIntoFENVENOR(m_pServerPickerModel, callback);
    }

    public virtual unsafe void SetAddNodeCallBack(System.Action<string, string, string, string, bool, uint> callback)
    {
        Module1._SetAddNodeCallBack(m_pServerPickerModel, callback);
    }

    public virtual unsafe void SetEditNodeCallBack(System.Action<string, string, string> callback)
    {
        Module1._SetEditNodeCallBack(m_pServerPickerModel, callback);
    }

    /// <summary>
    /// A null helper yields 0, not initialValue. The int is cast straight to PersistentState with
    /// no remapping, unlike RegistryHelperMixedModel_xx, so values outside 0 to 2 are passed on as
    /// they are.
    /// </summary>
    public virtual unsafe int ReadPersistentInformation(int state, int initialValue)
    {
        int result = 0;
        if (m_pRegistryHelper != null)
        {
            result = m_pRegistryHelper->ReadPersistentInformation((IRegistryHelper.PersistentState)state, initialValue);
        }

        return result;
    }

    public virtual unsafe void WriterPersistentInformation(int state, int value)
    {
        // Without a helper, the write is silently dropped.
        if (m_pRegistryHelper != null)
        {
            m_pRegistryHelper->WriterPersistentInformation((IRegistryHelper.PersistentState)state, value);
        }
    }
}
