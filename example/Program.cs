using System;
using WindowsUI;

/*
 *  Plays the host for the browser settings dialog: the native model holds the files named on the
 *  command line, the dialog's model shares them all and hides the last, the user presses OK, and
 *  each file's state is printed.
 */
static unsafe class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: mono WPFCInteropExample.exe FILE...");
            return 2;
        }

        var files = new FMBrowserSettingsModel.FileSettings[args.Length];
        for (int i = 0; i < files.Length; i++)
            files[i] = new FMBrowserSettingsModel.FileSettings(true, 0, false);
        var native = new FMBrowserSettingsModel(files);
        IFMBrowserSettingsManagedModel model = new FMBrowserSettingsMixedModel(&native);

        for (int i = 0; i < model.numberOfFiles(); i++)
            model.setSharingState(i, 1);
        model.setFileHidden(model.numberOfFiles() - 1, true);
        model.commitChanges();

        for (int i = 0; i < model.numberOfFiles(); i++)
            Console.WriteLine("{0}: sharing state {1}, {2}", args[i], model.getSharingState(i), model.getFileHidden(i) ? "hidden" : "shown");
        return 0;
    }
}
