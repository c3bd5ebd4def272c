using System.Windows.Threading;

using WPFC;

using WindowsUI;
using WindowsUI.DataImport;

/*
 *  ImportMappingMixedModel is the adapter between the managed and unmanaged worlds
 *  for the WPFImportMapping.
 *  - The user makes choices and presses buttons in ImportMapping.xaml
 *  - The event handlers in this class receive the user's input and store the result in the main program's ImportMappingModel
 *  - The main program detects the updated ImportMappingModel and acts accordingly
 */
class ImportMappingMixedModel :  IImportMappingManagedModel
{
    /// <summary>
    /// The native model must stay valid for as long as the dialog can reach it through this
    /// adapter.
    /// </summary>
    unsafe ImportMappingModel* mNativeModel;

    unsafe public ImportMappingMixedModel(ImportMappingModel* model)
    {
        mNativeModel = model;
    }

}// class ImportMappingMixedModel
