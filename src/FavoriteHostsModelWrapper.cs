/*
 * Exposes a native IHostRepresentationModel pointer, stored unchecked, as a public field behind
 * IFavoriteHostsModelWrapper.
 */
using WindowsUI;

class FavoriteHostsModelWrapper : IFavoriteHostsModelWrapper
{
    public unsafe IHostRepresentationModel* m_pNativeModel;

    public unsafe FavoriteHostsModelWrapper(IHostRepresentationModel* model)
    {
        m_pNativeModel = model;
    }
}
