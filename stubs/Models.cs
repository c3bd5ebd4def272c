// Stand-ins for the client's native models that the mixed models call into. Their data comes from
// whoever creates them (the example, a test); each does its job on it as the client's model would.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Veltevia;

/*
 *  FMBrowserSettingsModel: the files of the browser settings dialog, each editable or not, with its
 *  sharing state and hidden flag. The dialog changes the pending values; commitChanges makes them
 *  the committed ones, abortChanges returns to the committed ones.
 */
internal struct FMBrowserSettingsModel
{
    public struct FileSettings
    {
        public bool mIsEditable;
        public int mSharingState;
        public bool mIsHidden;

        public FileSettings(bool isEditable, int sharingState, bool isHidden)
        {
            mIsEditable = isEditable;
            mSharingState = sharingState;
            mIsHidden = isHidden;
        }
    }

    class Files
    {
        public FileSettings[] mCommitted;
        public FileSettings[] mPending;
    }

    GCHandle mFiles;

    public FMBrowserSettingsModel(params FileSettings[] files)
    {
        mFiles = GCHandle.Alloc(new Files { mCommitted = files, mPending = (FileSettings[])files.Clone() });
    }

    FileSettings[] Pending { get { return ((Files)mFiles.Target).mPending; } }

    public void commitChanges()
    {
        ((Files)mFiles.Target).mCommitted = (FileSettings[])Pending.Clone();
    }

    public void abortChanges()
    {
        Files files = (Files)mFiles.Target;
        files.mPending = (FileSettings[])files.mCommitted.Clone();
    }

    public int numberOfFiles() { return Pending.Length; }
    public bool getIsEditable(int index) { return Pending[index].mIsEditable; }
    public int getSharingState(int index) { return Pending[index].mSharingState; }
    public void setSharingState(int index, int state) { Pending[index].mSharingState = state; }
    public bool getFileHidden(int index) { return Pending[index].mIsHidden; }
    public void setFileHidden(int index, bool isHidden) { Pending[index].mIsHidden = isHidden; }
}

/*
 *  ImportSummaryModel: the outcome of an import, as the import summary dialog shows it.
 */
internal unsafe struct ImportSummaryModel
{
    unistring* mTexts; // preface, status, converted, skipped, epilogue
    bool mIsSuccess;
    bool mHasLogFile;

    public ImportSummaryModel(string preface, bool isSuccess, string status, string converted, string skipped, string epilogue, bool hasLogFile)
    {
        mTexts = Module1.NewUnistrings(preface, status, converted, skipped, epilogue);
        mIsSuccess = isSuccess;
        mHasLogFile = hasLogFile;
    }

    public unistring* getDialogPreface() { return mTexts; }
    public bool isSuccess() { return mIsSuccess; }
    public unistring* getStatusValue() { return mTexts + 1; }
    public unistring* getConvertedValue() { return mTexts + 2; }
    public unistring* getSkippedValue() { return mTexts + 3; }
    public unistring* getDialogEpilogue() { return mTexts + 4; }
    public bool hasAssociatedLogFile() { return mHasLogFile; }
}

/*
 *  DataTransferSummaryModel: the outcome of a data transfer, as its summary dialog shows it.
 */
internal unsafe struct DataTransferSummaryModel
{
    unistring* mTexts; // preface, status, transferred, skipped, epilogue
    bool mIsSuccess;
    bool mHasLogFile;

    public DataTransferSummaryModel(string preface, bool isSuccess, string status, string transferred, string skipped, string epilogue, bool hasLogFile)
    {
        mTexts = Module1.NewUnistrings(preface, status, transferred, skipped, epilogue);
        mIsSuccess = isSuccess;
        mHasLogFile = hasLogFile;
    }

    public unistring* GetDialogPreface() { return mTexts; }
    public bool IsSuccess() { return mIsSuccess; }
    public unistring* GetStatusValue() { return mTexts + 1; }
    public unistring* GetTransferredValue() { return mTexts + 2; }
    public unistring* GetSkippedValue() { return mTexts + 3; }
    public unistring* GetDialogEpilogue() { return mTexts + 4; }
    public bool HasAssociatedLogFile() { return mHasLogFile; }
}

/*
 *  IRegistryHelper: the client's persistent preferences, one value a state under the current
 *  user's registry key.
 */
internal struct IRegistryHelper
{
    const string kKeyName = @"Software\WPFCInterop";

    public enum PersistentState
    {
        PREF_LAUNCHCENTER_SELECTED,
        PREF_LAUNCHCENTER_BY_MEDIAPLAYER_SELECTED,
        PREF_LAUNCHCENTER_BY_PHOTOVIEWER_SELECTED
    }

    // The stored value, else initialValue
    public int ReadPersistentInformation(PersistentState state, int initialValue)
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(kKeyName))
        {
            object value = key == null ? null : key.GetValue(state.ToString());
            return value is int ? (int)value : initialValue;
        }
    }

    public void WriterPersistentInformation(PersistentState state, int value)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(kKeyName))
        {
            key.SetValue(state.ToString(), value, RegistryValueKind.DWord);
        }
    }
}

/*
 *  IServerPickerModel: the hosts the server picker knows. A search reports each host whose name or
 *  address holds the search string to the add-node callback, then completes; an edited host is
 *  reported to the edit-node callback. Signing into FENVENOR is a sign-in service: this stand-in
 *  refuses it.
 */
internal unsafe struct IServerPickerModel
{
    public class Host
    {
        public string mName;
        public string mAddress;
        public string mVersion;
        public string mGroup;
        public bool mIsSecure;
        public uint mFileCount;
    }

    class Picker
    {
        public List<Host> mHosts;
        public Action<string, string, string, string, bool, uint> mAddNode;
        public Action<string, string, string> mEditNode;
    }

    GCHandle mPicker;

    public IServerPickerModel(params Host[] hosts)
    {
        mPicker = GCHandle.Alloc(new Picker { mHosts = new List<Host>(hosts) });
    }

    Picker State { get { return (Picker)mPicker.Target; } }

    public void SetSearchString(ushort* searchString, Action<bool> callback)
    {
        string search = new string((char*)searchString);
        Picker picker = State;
        foreach (Host host in picker.mHosts)
        {
            if (picker.mAddNode != null &&
                (host.mName.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0 || host.mAddress.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0))
                picker.mAddNode(host.mName, host.mAddress, host.mVersion, host.mGroup, host.mIsSecure, host.mFileCount);
        }
        callback(true);
    }

    public void SignIntoFENVENOR(Action<bool> callback)
    {
        callback(false);
    }

    public void SetAddNodeCallBack(Action<string, string, string, string, bool, uint> callback)
    {
        State.mAddNode = callback;
    }

    public void SetEditNodeCallBack(Action<string, string, string> callback)
    {
        State.mEditNode = callback;
    }

    // The host at address is renamed and moved to newAddress
    public void EditHost(string address, string name, string newAddress)
    {
        Host host = State.mHosts.Find(h => h.mAddress == address);
        host.mName = name;
        host.mAddress = newAddress;
        if (State.mEditNode != null)
            State.mEditNode(address, name, newAddress);
    }
}

/*
 *  IOpenRemoteModel: the hosts it can open, by address, with their files. Initializing a host's
 *  files reports how many it has, or kHostNotFound for an address it does not know.
 */
internal unsafe struct IOpenRemoteModel
{
    public const int kHostNotFound = -1;

    GCHandle mHostFiles;

    public IOpenRemoteModel(Dictionary<string, string[]> hostFiles)
    {
        mHostFiles = GCHandle.Alloc(hostFiles);
    }

    public void InitializeHostFiles(ushort* hostIPAddress, ushort* hostDisplayName, bool temporarilyTrustHost, Action<int> callback)
    {
        string[] files;
        if (((Dictionary<string, string[]>)mHostFiles.Target).TryGetValue(new string((char*)hostIPAddress), out files))
            callback(files.Length);
        else
            callback(kHostNotFound);
    }
}

/*
 *  NativeSignInModel: keeps the sign-in, sign-out and files-loaded callbacks and calls them as the
 *  host reports each. Sign-in is a sign-in service: this stand-in refuses it.
 */
internal struct NativeSignInModel
{
    class Callbacks
    {
        public Action<bool> mSignIn;
        public Action<bool> mSignOut;
        public Action<uint> mLoadFiles;
    }

    GCHandle mCallbacks;

    public NativeSignInModel()
    {
        mCallbacks = GCHandle.Alloc(new Callbacks());
    }

    Callbacks State { get { return (Callbacks)mCallbacks.Target; } }

    public void SetSignInCallback(Action<bool> callback) { State.mSignIn = callback; }
    public void SetSignOutCallback(Action<bool> callback) { State.mSignOut = callback; }
    public void SetLoadFilesCallback(Action<uint> callback) { State.mLoadFiles = callback; }

    public void SignIn() { State.mSignIn(false); }
    public void SignOut() { State.mSignOut(true); }
    public void LoadFiles(uint count) { State.mLoadFiles(count); }
}

/*
 *  IScriptingModel: the scripting model; it checks a PIN against the one it was given.
 */
internal struct IScriptingModel
{
    int mPin;

    public IScriptingModel(int pin)
    {
        mPin = pin;
    }

    public bool ValidatePin(int pin)
    {
        return pin == mPin;
    }
}

/*
 *  IContainerDataTransferModelWrapper: counts the container data transfers it is asked for.
 */
internal struct IContainerDataTransferModelWrapper
{
    public int mTransfers;

    public void DoTransfer()
    {
        mTransfers++;
    }
}
