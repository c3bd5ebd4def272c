/*
 * Gives managed code access to a native import summary model by forwarding each call through a
 * stored pointer. Only the capitalisation of the method names changes on the way through. String
 * results go through TypeConverter.ConvertFromUnistring, and boolean results are marshalled as one
 * byte. Nothing is cached, so each call reflects the native model's current state.
 */
using System.Windows.Threading;
using System.Runtime.InteropServices;

using WPFC;

using WindowsUI;
using WindowsUI.DataImport;

/*
 *  ImportSummaryMixedModel is the adapter between the managed and unmanaged worlds
 *  for the ImportSummaryMixed dialog box.
 *  ImportSummaryMixedModel.cs
 *  ImportSummaryModel.h
 *  ImportSummaryManagedModel.cs
 */
class ImportSummaryMixedModel : IImportSummaryManagedModel
{
    unsafe ImportSummaryModel* mNativeModel;

    unsafe public ImportSummaryMixedModel(ImportSummaryModel* model)
    {
        mNativeModel = model;
    }

    public virtual unsafe string GetDialogPreface()
    {
        return TypeConverter.ConvertFromUnistring(mNativeModel->getDialogPreface());
    }

    /// <summary>
    /// The U1 marshalling makes the bool cross as a single byte rather than as a four-byte Win32
    /// BOOL.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsSuccess()
    {
        return mNativeModel->isSuccess();
    }

    public virtual unsafe string GetStatusValue()
    {
        return TypeConverter.ConvertFromUnistring(mNativeModel->getStatusValue());
    }

    /// <summary>
    /// Like the other getters, this result is not null-checked here.
    /// </summary>
    public virtual unsafe string GetConvertedValue()
    {
        return TypeConverter.ConvertFromUnistring(mNativeModel->getConvertedValue());
    }

    public virtual unsafe string GetSkippedValue()
    {
        return TypeConverter.ConvertFromUnistring(mNativeModel->getSkippedValue());
    }

    public virtual unsafe string GetDialogEpilogue()
    {
        return TypeConverter.ConvertFromUnistring(mNativeModel->getDialogEpilogue());
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool HasAssociatedLogFile()
    {
        return mNativeModel->hasAssociatedLogFile();
    }
}// class ImportSummaryMixedModel
