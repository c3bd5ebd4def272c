/*
 * Registers managed sign-out, sign-in and file-load callbacks with the native sign-in model by
 * handing the stored pointer and the delegate to the matching Module1 functions.
 */
using System;
using WindowsUI;

class SignInModelWrapper : ISignInManagedModelWrapper
{
    public unsafe SignInModelWrapper(NativeSignInModel* signInModel)
    {
        mCPPModel = signInModel;
    }

    /// <summary>
    /// Stays null until the constructor overwrites it.
    /// </summary>
    private unsafe NativeSignInModel* mCPPModel = null;

    public virtual unsafe void SetSignOutCallback(System.Action<bool> callback)
    {
        Module1._SetSignOutCallback(mCPPModel, callback);
    }

    public virtual unsafe void SetSignInCallback(System.Action<bool> callback)
    {
        Module1._SetSignInCallback(mCPPModel, callback);
    }

    public virtual unsafe void SetLoadFilesCallback(System.Action<uint> callback)
    {
        Module1._SetLoadFilesCallback(mCPPModel, callback);
    }
}
