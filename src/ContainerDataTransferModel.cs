/*
 * Forwards the transfer request from the managed dialog to a native model that it holds as a raw
 * pointer.
 */
using WPFC;

using WindowsUI;


/*
 *  ContainerDataTransferModel is the model for the ContainerDataTransfer dialog window
 */
class ContainerDataTransferModelInterop : IContainerDataTransferManagedModelWrapper
{
    unsafe IContainerDataTransferModelWrapper* mNativeModel;

    unsafe public ContainerDataTransferModelInterop(IContainerDataTransferModelWrapper * model)
    {
        mNativeModel = model;
    }

    public virtual unsafe void DoTransfer()
    {
        // There is no null check here, so the pointer passed to the constructor must still be live
        // when this is called.
        mNativeModel->DoTransfer();
    }
}
