/*
 * Stores the native model pointer behind the managed interface unchecked; nothing here reads it.
 */
using System.Windows.Threading;

using WPFC;

using WindowsUI;


class EAROpenMixedModel : IEAROpenManagedModel
{
    unsafe IEAROpenNativeModel* m_pEAROpenNativeModel;

    unsafe public EAROpenMixedModel(IEAROpenNativeModel* model)
    {
        m_pEAROpenNativeModel = model;
    }
}
