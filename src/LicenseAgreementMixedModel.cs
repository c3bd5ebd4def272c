/*
 * Keeps a pointer to the native license agreement model for the managed interface; no member here
 * dereferences it.
 */
using System.Windows.Threading;

using WPFC;

using WindowsUI;
using WindowsUI.LicenseAgreement;

class LicenseAgreementMixedModel : ILicenseAgreementManagedModel
{
    unsafe LicenseAgreementModel *m_pLicenseAgreementModel;

    unsafe public LicenseAgreementMixedModel(LicenseAgreementModel* mModel)
    {
        m_pLicenseAgreementModel = mModel;
    }
}// class LicenseAgreementMixedModel
