/*
 * Translates managed integer state codes into IRegistryHelper.PersistentState values and forwards
 * reads and writes of persistent settings to the native registry helper. Both methods share one
 * mapping: 0, 1 and 2 select the launch-center, media-player and photo-viewer preferences. Any
 * other code falls back to the launch-center preference.
 */
using WindowsUI;

class RegistryHelperMixedModel_xx : IRegistryHelperManagedModel_xx  
{
    /// <summary>
    /// registryHelper must be non-null, because both methods dereference it without checking.
    /// </summary>
    public unsafe RegistryHelperMixedModel_xx(IRegistryHelper* registryHelper)
    {
        m_pNativeModel = registryHelper;
    }

    private unsafe IRegistryHelper* m_pNativeModel;

    public virtual unsafe int ReadPersistentInformation(int state, int initialValue)
    {
        IRegistryHelper.PersistentState persistentState = default;

        // Example: state 7 matches no case, so the default branch reads PREF_LAUNCHCENTER_SELECTED
        // instead of failing.
        switch (state)
        {
        case 0x0:
            {
                persistentState = IRegistryHelper.PersistentState.PREF_LAUNCHCENTER_SELECTED;
                break;
            }
        case 0x1:
            {
                persistentState = IRegistryHelper.PersistentState.PREF_LAUNCHCENTER_BY_MEDIAPLAYER_SELECTED;
                break;
            }
        case 0x2:
            {
                persistentState = IRegistryHelper.PersistentState.PREF_LAUNCHCENTER_BY_PHOTOVIEWER_SELECTED;
                break;
            }
        default:
           {
                persistentState = IRegistryHelper.PersistentState.PREF_LAUNCHCENTER_SELECTED;
                break;
            }
        }

        // initialValue is passed through untouched, and the native result is returned unchanged.
        return m_pNativeModel->ReadPersistentInformation(persistentState, initialValue);
    }

    public virtual unsafe void WriterPersistentInformation(int state, int value)
    {
        IRegistryHelper.PersistentState persistentState = default;

        switch (state)
        {
            case 0x0:
            {
                persistentState = IRegistryHelper.PersistentState.PREF_LAUNCHCENTER_SELECTED;
                break;
            }
            case 0x1:
            {
                persistentState = IRegistryHelper.PersistentState.PREF_LAUNCHCENTER_BY_MEDIAPLAYER_SELECTED;
                break;
            }
            case 0x2:
            {
                persistentState = IRegistryHelper.PersistentState.PREF_LAUNCHCENTER_BY_PHOTOVIEWER_SELECTED;
                break;
            }
            // This is the same fallback as the read path, so an unknown code overwrites the
            // launch-center preference.
            default:
            {
                persistentState = IRegistryHelper.PersistentState.PREF_LAUNCHCENTER_SELECTED;
                break;
            }
        }

        m_pNativeModel->WriterPersistentInformation(persistentState, value);
    }
}
