using System;
using System.Collections.Generic;
using WindowsUI;
using WindowsUI.DataImport;
using Xunit;

// Each mixed model as a WPF dialog calls it, through its WindowsUI interface, over the native stand-in.
public unsafe class MixedModelTests
{
    [Fact]
    public void BrowserSettingsChangesAreCommittedOrAborted()
    {
        // The second file starts non-editable, with sharing state 1 and hidden, so the abort below
        // can be seen to leave it as it was.
        var native = new FMBrowserSettingsModel(new FMBrowserSettingsModel.FileSettings(true, 0, false),
                                                new FMBrowserSettingsModel.FileSettings(false, 1, true));
        IFMBrowserSettingsManagedModel model = new FMBrowserSettingsMixedModel(&native);

        Assert.Equal(2, model.numberOfFiles());
        Assert.True(model.getIsEditable(0));
        Assert.False(model.getIsEditable(1));

        // Changes go to the pending copy; commitChanges copies pending into committed, so sharing
        // 2 and hidden become what a later abort returns to.
        model.setSharingState(0, 2);
        model.setFileHidden(0, true);
        model.commitChanges();
        Assert.Equal(2, model.getSharingState(0));
        Assert.True(model.getFileHidden(0));

        // These edits stay uncommitted: the pending 0 is read back before the abort, the committed
        // 2 after it, and file 1 is hidden again with its state 1 unchanged.
        model.setSharingState(0, 0);
        model.setFileHidden(1, false);
        Assert.Equal(0, model.getSharingState(0));
        model.abortChanges();
        Assert.Equal(2, model.getSharingState(0));
        Assert.True(model.getFileHidden(1));
        Assert.Equal(1, model.getSharingState(1));
    }

    [Fact]
    public void ImportSummaryShowsTheNativeOutcome()
    {
        // The skipped text is null, so its native block holds no characters, and the managed
        // getter is expected to give null for it.
        var native = new ImportSummaryModel("Import done.", true, "Complete", "12", null, "See the log.", false);
        IImportSummaryManagedModel model = new ImportSummaryMixedModel(&native);

        Assert.Equal("Import done.", model.GetDialogPreface());
        Assert.True(model.IsSuccess());
        Assert.Equal("Complete", model.GetStatusValue());
        Assert.Equal("12", model.GetConvertedValue());
        Assert.Null(model.GetSkippedValue());
        Assert.Equal("See the log.", model.GetDialogEpilogue());
        Assert.False(model.HasAssociatedLogFile());
    }

    [Fact]
    public void DataTransferSummaryShowsTheNativeOutcome()
    {
        // Here the transferred text is null and the epilogue is empty; the getters must keep the
        // two apart, giving null for one and an empty string for the other.
        var native = new DataTransferSummaryModel("Transfer stopped.", false, "Failed", null, "3", "", true);
        IDataTransferSummaryManagedModel model = new DataTransferSummaryMixedModel(&native);

        Assert.Equal("Transfer stopped.", model.GetDialogPreface());
        Assert.False(model.IsSuccess());
        Assert.Equal("Failed", model.GetStatusValue());
        Assert.Null(model.GetTransferredValue());
        Assert.Equal("3", model.GetSkippedValue());
        Assert.Equal("", model.GetDialogEpilogue());
        Assert.True(model.HasAssociatedLogFile());
    }

    /// <summary>
    /// Every host gets the same version, group and secure flag; only the name, address and file
    /// count vary, and those are what the search events record.
    /// </summary>
    static IServerPickerModel.Host Host(string name, string address, uint files)
    {
        return new IServerPickerModel.Host { mName = name, mAddress = address, mVersion = "19", mGroup = "Local", mIsSecure = true, mFileCount = files };
    }

    [Fact]
    public void ServerPickerSearchesSignsInEditsAndKeepsPreferences()
    {
        var native = new IServerPickerModel(Host("Sales", "127.0.0.1", 4), Host("Stock", "127.0.0.2", 1), Host("Archive", "127.0.0.3", 9));
        var registry = new IRegistryHelper();
        IServerPickerManagedModel model = new ServerPickerManagedModelWrapper(&native, &registry);

        var events = new List<string>();
        // The add-node callback is set before the search, because the native search reports a host
        // only when that callback is set.
        model.SetAddNodeCallBack((name, address, version, group, secure, files) => events.Add(name + "@" + address + ":" + files));
        // "S" matches the name or address case-insensitively: Sales and Stock match, Archive does
        // not, and the completion callback comes last with true.
        model.SetSearchString("S", done => events.Add("done " + done));
        Assert.Equal(new[] { "Sales@127.0.0.1:4", "Stock@127.0.0.2:1", "done True" }, events);

        bool? signedIn = null;
        model.SignIn(result => signedIn = result);
        Assert.False(signedIn);

        string edited = null;
        model.SetEditNodeCallBack((address, name, newAddress) => edited = address + " " + name + " " + newAddress);
        // The edit starts on the native side and must reach the managed callback with the old
        // address, the new name and the new address in that order.
        native.EditHost("127.0.0.2", "Stores", "127.0.0.4");
        Assert.Equal("127.0.0.2 Stores 127.0.0.4", edited);

        // A value taken from the tick count keeps a value left in the registry by an earlier run
        // from passing the check.
        int value = Environment.TickCount & 0xFFFF;
        model.WriterPersistentInformation(3, value);
        Assert.Equal(value, model.ReadPersistentInformation(3, -1));

        // A wrapper without a registry helper is expected to drop the write and read 0 instead of
        // the default -1, while the first wrapper's value stays as written.
        IServerPickerManagedModel withoutRegistry = new ServerPickerManagedModelWrapper(&native, null);
        withoutRegistry.WriterPersistentInformation(3, value + 1);
        Assert.Equal(0, withoutRegistry.ReadPersistentInformation(3, -1));
        Assert.Equal(value, model.ReadPersistentInformation(3, -1));
    }

    [Fact]
    public void LaunchCenterStoresEachStateUnderItsPreference()
    {
        var registry = new IRegistryHelper();
        // The first argument is null; the preferences are reached through
        // GetRegistryHelperManagedModel over the given registry helper.
        IRegistryHelperManagedModel_xx preferences = new LaunchCenterMixedModel(null, &registry).GetRegistryHelperManagedModel();
        int value = Environment.TickCount & 0xFFFF;

        // States 0, 1 and 2 are expected to map to the three PersistentState values in enum order,
        // which the asserts read back directly from the native helper.
        preferences.WriterPersistentInformation(0, value);
        preferences.WriterPersistentInformation(1, value + 1);
        preferences.WriterPersistentInformation(2, value + 2);
        Assert.Equal(value, registry.ReadPersistentInformation(IRegistryHelper.PersistentState.PREF_LAUNCHCENTER_SELECTED, -1));
        Assert.Equal(value + 1, registry.ReadPersistentInformation(IRegistryHelper.PersistentState.PREF_LAUNCHCENTER_BY_MEDIAPLAYER_SELECTED, -1));
        Assert.Equal(value + 2, registry.ReadPersistentInformation(IRegistryHelper.PersistentState.PREF_LAUNCHCENTER_BY_PHOTOVIEWER_SELECTED, -1));
        Assert.Equal(value + 2, preferences.ReadPersistentInformation(2, -1));

        // An out-of-range state, 7 when writing and -1 when reading, is expected to fall back to
        // PREF_LAUNCHCENTER_SELECTED, so it overwrites state 0's value.
        preferences.WriterPersistentInformation(7, value + 3);
        Assert.Equal(value + 3, registry.ReadPersistentInformation(IRegistryHelper.PersistentState.PREF_LAUNCHCENTER_SELECTED, -1));
        Assert.Equal(value + 3, preferences.ReadPersistentInformation(-1, -1));
    }

    [Fact]
    public void OpenRemoteReportsTheHostsFiles()
    {
        var native = new IOpenRemoteModel(new Dictionary<string, string[]> { { "127.0.0.1", new[] { "Sales.fmp12", "Stock.fmp12" } } });
        IOpenRemoteManagedModel model = new OpenRemoteMixedModel(&native, null);

        int files = 0;
        // A known address reports its file count, 2; an unknown one reports kHostNotFound through
        // the same callback, overwriting files.
        model.InitializeHostFiles("127.0.0.1", "Local", false, count => files = count);
        Assert.Equal(2, files);
        model.InitializeHostFiles("127.0.0.9", "Unknown", true, count => files = count);
        Assert.Equal(IOpenRemoteModel.kHostNotFound, files);
    }

    [Fact]
    public void SignInCallbacksAreReachedAsTheHostReports()
    {
        var native = new NativeSignInModel();
        ISignInManagedModelWrapper model = new SignInModelWrapper(&native);
        var events = new List<string>();
        model.SetSignInCallback(ok => events.Add("in " + ok));
        model.SetSignOutCallback(ok => events.Add("out " + ok));
        model.SetLoadFilesCallback(count => events.Add("files " + count));

        native.SignIn();
        native.LoadFiles(3);
        native.SignOut();
        Assert.Equal(new[] { "in False", "files 3", "out True" }, events);
    }

    [Fact]
    public void ContainerDataTransferReachesTheNativeModel()
    {
        var native = new IContainerDataTransferModelWrapper();
        IContainerDataTransferManagedModelWrapper model = new ContainerDataTransferModelInterop(&native);
        // One managed call must raise the native counter exactly once.
        model.DoTransfer();
        Assert.Equal(1, native.mTransfers);
    }

    [Fact]
    public void ScriptingChecksThePinWithTheNativeModel()
    {
        // The PIN is checked by the native model, so only 4711 passes.
        var native = new IScriptingModel(4711);
        WindowsUI.Scripting.IScripting model = new ScriptingManagedModel(&native);
        Assert.True(model.ValidatePin(4711));
        Assert.False(model.ValidatePin(1174));
    }
}
