/*
 * Gives managed code access to a native data-transfer summary model by forwarding each query
 * through a stored pointer. Text results go through TypeConverter.ConvertFromUnistring to become
 * managed strings. Boolean results are marshalled as single bytes. The class keeps no state beyond
 * the pointer, so each call reads the native model's current values. The native object must
 * therefore outlive this wrapper.
 */
using System.Windows.Threading;
using System.Runtime.InteropServices;

using WPFC;

using WindowsUI;


/*
 *  DataTransferSummaryMixedModel is the adapter between the managed and unmanaged worlds
 *  for the DataTransferSummaryMixed dialog box.
 */
class DataTransferSummaryMixedModel : IDataTransferSummaryManagedModel
{
    unsafe DataTransferSummaryModel* m_pDataTransferSummaryNativeModel;

    unsafe public DataTransferSummaryMixedModel(DataTransferSummaryModel* model)
    {
        m_pDataTransferSummaryNativeModel  = model;
    }

    public virtual unsafe string GetDialogPreface()
    {
        return TypeConverter.ConvertFromUnistring(m_pDataTransferSummaryNativeModel->GetDialogPreface());
    }

    /// <summary>
    /// The U1 attribute makes the result cross to native callers as a one-byte boolean.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsSuccess()
    {
        return m_pDataTransferSummaryNativeModel->IsSuccess();
    }

    public virtual unsafe string GetStatusValue()
    {
        return TypeConverter.ConvertFromUnistring(m_pDataTransferSummaryNativeModel->GetStatusValue());
    }

    public virtual unsafe string GetTransferredValue()
    {
        return TypeConverter.ConvertFromUnistring(m_pDataTransferSummaryNativeModel->GetTransferredValue());
    }

    public virtual unsafe string GetSkippedValue()
    {
        return TypeConverter.ConvertFromUnistring(m_pDataTransferSummaryNativeModel->GetSkippedValue());
    }

    public virtual unsafe string GetDialogEpilogue()
    {
        return TypeConverter.ConvertFromUnistring(m_pDataTransferSummaryNativeModel->GetDialogEpilogue());
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool HasAssociatedLogFile()
    {
        return m_pDataTransferSummaryNativeModel->HasAssociatedLogFile();
    }
}
