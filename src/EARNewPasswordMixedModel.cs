/*
 * Stores a native model pointer behind the managed interface without checking it; no member here
 * reads it.
 */
using System.Windows.Threading;

using WPFC;

using WindowsUI;


class EARNewPasswordMixedModel : IEARNewPasswordManagedModel
{
    unsafe IEARNewPasswordNativeModel* m_pEARNewPasswordNativeModel;

    unsafe public EARNewPasswordMixedModel(IEARNewPasswordNativeModel* model)
    {
        m_pEARNewPasswordNativeModel = model;
    }
}
