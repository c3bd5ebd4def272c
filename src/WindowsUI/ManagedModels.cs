/*
 * Declares the interfaces through which WPF dialogs reach their mixed models, grouped by namespace
 * for data import, field picking, license agreement and scripting. Several of them mirror a thunk
 * in Module1 member for member, minus the native model pointer: the managed side passes plain
 * strings and delegates, and the thunk does the conversion. Interfaces with no members let a
 * dialog hold its model without calling anything on it.
 */
using System;

/*
 *  The interfaces of the client's WindowsUI library through which its WPF dialogs
 *  call the mixed models. Each holds the members that its model here implements.
 */
namespace WindowsUI
{
    public interface AppServices
    {
        bool IsClosingDialog();
    }

    public interface IAddAccountManagedModelWrapper { }
    public interface IAppsManagedModelWrapper { }
    public interface IAutoImportManagedModelWrapper { }
    public interface ICalcModel { }
    public interface IClearTagSetter { }
    public interface IColorPickerManagedModel { }

    public interface ICommonUploadModel
    {
        bool UploadStarted();
    }

    public interface IContainerDataTransferManagedModelWrapper
    {
        void DoTransfer();
    }

    public interface ICustomAppsManagedModelWrapper { }
    public interface ICustomDeviceGuideSizeManagedModelWrapper { }
    public interface ICustomFontSizeManagedModelWrapper { }

    public interface IDataTransferSummaryManagedModel
    {
        string GetDialogPreface();
        bool IsSuccess();
        string GetStatusValue();
        string GetTransferredValue();
        string GetSkippedValue();
        string GetDialogEpilogue();
        bool HasAssociatedLogFile();
    }

    public interface IDiskFullExtInfoManagedModelWrapper { }
    public interface IEARNewPasswordManagedModel { }
    public interface IEAROpenManagedModel { }
    public interface IEditBaseDirectoryManagedModelWrapper { }

    public interface IEditWorkspaceManagedModel
    {
        void ClosingWindow(IntPtr hwnd, IntPtr hwndToFocus);
    }

    /// <summary>
    /// Shares its name with the global struct IError among the native types; inside WindowsUI the
    /// simple name IError means this interface. The scripting interfaces below share names with
    /// native structs in the same way.
    /// </summary>
    public interface IError { }
    public interface IFavoriteHostsModelWrapper { }
    public interface IFMAddEditHostManagedModel { }

    /// <summary>
    /// Files are addressed by index from 0 to numberOfFiles() minus 1. The example Program sets
    /// every file's sharing state, hides the last file, and calls commitChanges before reading the
    /// states back.
    /// </summary>
    public interface IFMBrowserSettingsManagedModel
    {
        void commitChanges();
        void abortChanges();
        int numberOfFiles();
        bool getIsEditable(int index);
        int getSharingState(int index);
        void setSharingState(int index, int state);
        bool getFileHidden(int index);
        void setFileHidden(int index, bool isHidden);
    }

    public interface IFMIDLoginManagedModel { }
    public interface IGenericListMessageBoxManagedModelWrapper { }
    public interface IIFOFilterManagedModelWrapper { }
    public interface IInsertFileOptionsManagedModelWrapper { }
    public interface IInsertFromIndexManagedModel { }

    public interface ILaunchCenterManagedModel
    {
        /// <summary>
        /// The returned helper's two members have the same signatures as the last two of
        /// IServerPickerManagedModel, which does not derive from it, so neither type can stand in
        /// for the other.
        /// </summary>
        IRegistryHelperManagedModel_xx GetRegistryHelperManagedModel();
    }

    public interface IManagedEventHandler { }
    public interface IManagedHUDContext { }

    public interface IOpenRemoteManagedModel
    {
        /// <summary>
        /// Same parameters as Module1._InitializeHostFiles without its model pointer; the two
        /// strings become native copies only for the length of that call.
        /// </summary>
        void InitializeHostFiles(string hostIPAddress, string hostDisplayName, bool temporarilyTrustHost, Action<int> callback);
    }

    public interface IRecentsManagedModelWrapper { }

    public interface IRegistryHelperManagedModel_xx
    {
        int ReadPersistentInformation(int state, int initialValue);
        void WriterPersistentInformation(int state, int value);
    }

    public interface IServerPickerManagedModel
    {
        /// <summary>
        /// SetSearchString and the two callback setters match Module1's thunks on
        /// IServerPickerModel; the delegates reach the native model unconverted.
        /// </summary>
        void SetSearchString(string searchString, Action<bool> callback);
        void SignIn(Action<bool> callback);
        void SetAddNodeCallBack(Action<string, string, string, string, bool, uint> callback);
        void SetEditNodeCallBack(Action<string, string, string> callback);
        int ReadPersistentInformation(int state, int initialValue);
        void WriterPersistentInformation(int state, int value);
    }

    public interface ISignInManagedModelWrapper
    {
        /// <summary>
        /// Each setter matches one of Module1's sign-in thunks, which pass the delegate on as it
        /// is.
        /// </summary>
        void SetSignOutCallback(Action<bool> callback);
        void SetSignInCallback(Action<bool> callback);
        void SetLoadFilesCallback(Action<uint> callback);
    }

    public interface IWindow { }
    public interface IWPFDeviceOptionsModelWrapper { }
    public interface IWPFDotControlSetupModelWrapper { }
}

namespace WindowsUI.DataImport
{
    public interface IImportMappingManagedModel { }

    /// <summary>
    /// Has the same members as IDataTransferSummaryManagedModel, except GetConvertedValue in place
    /// of GetTransferredValue; the two are unrelated types.
    /// </summary>
    public interface IImportSummaryManagedModel
    {
        string GetDialogPreface();
        bool IsSuccess();
        string GetStatusValue();
        string GetConvertedValue();
        string GetSkippedValue();
        string GetDialogEpilogue();
        bool HasAssociatedLogFile();
    }
}

namespace WindowsUI.FieldPicker
{
    public interface IFieldPickerManagedModel { }
}

namespace WindowsUI.LicenseAgreement
{
    public interface ILicenseAgreementManagedModel { }
}

namespace WindowsUI.Scripting
{
    public interface IScript { }
    public interface IScriptNode { }
    public interface IScriptStep { }
    public interface IScriptStepParameter { }
    public interface IScriptView { }
    public interface ISearchResult { }
    public interface ITextRun { }

    public interface IScripting
    {
        bool ValidatePin(int pin);
    }
}
