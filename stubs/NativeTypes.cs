// Stand-ins for the client's native C++ types that the module only points at and never calls
// into: each is an empty struct, a pointer target only.

internal struct IAddAccountModelWrapper { }
internal struct IAutoImportModelWrapper { }
internal struct ICalculationModel { }
internal struct IClearTagNativeSetter { }
internal struct IColorPickerNativeModelWrapper { }
internal struct ICustomAppsModel { }
internal struct ICustomDeviceGuideSizeModelWrapper { }
internal struct ICustomFontSizeModelWrapper { }
internal struct IDeviceOptionsNativeModelWrapper { }
internal struct IDiskFullExtInfoModelWrapper { }
internal struct IDotControlSetupNativeModelWrapper { }
internal struct IEARNewPasswordNativeModel { }
internal struct IEAROpenNativeModel { }
internal struct IEditBaseDirectoryModelWrapper { }
internal struct IEditWorkspaceModel { }
internal struct IError { }
internal struct IFieldPickerMixedModel { }
internal struct IFileRepresentationModel { }
internal struct IFMAddEditHostModel { }
internal struct IFMIDLoginModel { }
internal struct IGenericListMessageBoxModelWrapper { }
internal struct IHostRepresentationModel { }
internal struct IIFOEditFilterModelWrapper { }
internal struct IInsertFileOptionsModelWrapper { }
internal struct ILaunchCenterModel { }
internal struct ImportMappingModel { }
internal struct INativeEventHandler { }
internal struct InsertFromIndexModel { }
internal struct IScript { }
internal struct IScriptNode { }
internal struct IScriptStep { }
internal struct IScriptStepParameter { }
internal struct IScriptView { }
internal struct ISearchResult { }
internal struct ITextRun { }
internal struct IUploadNativeModel { }
internal struct IWindowModel { }
internal struct CAppServices { }
internal struct LicenseAgreementModel { }
/// <summary>
/// Windows headers declare HICON__, HBITMAP__ and HWND__ with one unused int field; these stubs are
/// empty, which makes no difference while they serve only as pointer targets.
/// </summary>
internal struct HICON__ { }
internal struct HBITMAP__ { }
internal struct NativeBoolArray { }
internal struct NativeHandle { }
internal struct NativeLambdaBlock { }
internal struct WPFCComboBoxCtl { }

namespace ClientUI_ButtonBar
{
    internal struct HUDContext { }
}

namespace Interop
{
    public struct HWND__ { }
}
