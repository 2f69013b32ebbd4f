using System.IO;
using SeldaFen.Engine.ScriptBase;

// A sample application script: starts the dialog of Sample.app, works with files and processes,
// clicks and types into dialogs, and reports timers, events, a wait and (on purpose) an error.
public class SampleScript : ScriptBase
{
    void Execute()
    {
        Log("Running the sample for user '" + ApplicationUser + "'");

        // The application of the .app file; its start time is measured until the main window shows.
        START("Sample dialog", "Xmessage", null, 30);
        CreateEvent("Dialog started", "The sample dialog is on the screen");
        var dialogProcess = MainWindow.GetProcess();

        // File keywords, in a folder named by the parameters (.prm); without it the folder would be the temp folder itself.
        if (GetParameterValue("work_folder") == "")
        {
            ABORT("Sample.prm names the work folder (work_folder=...)");
        }

        var folder = Path.Combine(Path.GetTempPath(), GetParameterValue("work_folder"));
        StartTimer("files");
        RemoveFolder(folder, true);
        UnzipFile(GetParameterValue("zip_file"), Path.Combine(folder, "unzipped"));
        CopyFile(Path.Combine(folder, "unzipped", "readme.txt"), Path.Combine(folder, "copy.txt"));
        CopyFolder(Path.Combine(folder, "unzipped"), Path.Combine(folder, "copied"));
        RemoveFile(Path.Combine(folder, "copy.txt"));
        StopTimer("files");
        Log("copied folder exists: " + DirectoryExists(Path.Combine(folder, "copied")) +
            ", removed file exists: " + FileExists(Path.Combine(folder, "copy.txt")));

        // A program that ends by itself, and a second dialog that waits for a click.
        StartTimer("shell");
        var listing = ShellExecute("ls -R " + folder, folder, true, 10);
        StopTimer("shell");
        Log("ls ended with exit code " + listing.ProcessExitCode);
        RemoveFolder(folder);
        var second = ShellExecute("xmessage -title \"Second dialog\" -buttons OK:3 \"Click OK\"", "", false);

        Wait(GetNumericParameterValue("wait_seconds"), true, "Waiting before the clicks");

        // Click the OK button at the bottom left of the second dialog.
        var secondWindow = FindWindow("Second dialog", "Xmessage", null, 10);
        secondWindow.GetBounds().LeftBottom.Move(12, -12).Click();
        Wait(1);
        Log("second dialog ended with exit code " + second.ProcessExitCode);

        // Return presses the sample dialog's default button.
        MainWindow.Type("{ENTER}");
        Wait(1);
        Log("sample dialog ended: " + dialogProcess.ProcessHasExited);

        CreateEvent("Sample done");
        var abortMessage = GetParameterValue("abort_message");
        if (abortMessage != "")
        {
            ABORT(abortMessage);
        }
    }
}
