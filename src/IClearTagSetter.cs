/*
 * Keeps a native clear-tag setter pointer behind the managed interface; no member here
 * dereferences it.
 */
using System.Windows.Threading;

using WPFC;

using WindowsUI;


/*
 *  IClearTagSetter 
 */
class IClearTagManagedSetter : IClearTagSetter
{
    unsafe IClearTagNativeSetter* m_pUploadNativeSetter;

    unsafe public IClearTagManagedSetter(IClearTagNativeSetter* setter)
    {
        m_pUploadNativeSetter = setter;
    }
}
