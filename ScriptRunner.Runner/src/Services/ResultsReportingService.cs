/*
 * Records measurements, wait commands, processes, events and execution errors as small text files
 * in the configured results folder, and logs each measurement, wait command and process report.
 * Each report gets its own file, named by a shared counter and the result type, such as
 * 1.measurement.apprun followed by 2.error.apprun. Events and errors also save a JPEG screenshot
 * of all screens under a new GUID name and put its path in the file. With no results folder, no
 * files or screenshots are written.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using ScriptRunner.Logging.Interfaces;
using ScriptRunner.Runner.Settings;

namespace ScriptRunner.Runner.Services
{
    public class ResultsReportingService : IResultsReportingService
    {
        private readonly ITimeService _timeService;
        private readonly ILogger _logger;
        private readonly string _resultsPath;
        private int _fileNumber;
        /// <summary>
        /// A blank or missing ResultsFolder leaves _resultsPath null, which turns off all file and
        /// screenshot output.
        /// </summary>
        private bool MustSaveResults => !string.IsNullOrWhiteSpace(_resultsPath);
        private readonly object _lockObject = new object();

        public ResultsReportingService(ScriptSettings scriptSettings, ITimeService timeService, ILogger logger)
        {
            if (scriptSettings == null) throw new ArgumentNullException("scriptSettings");
            if (timeService == null) throw new ArgumentNullException("timeService");
            if (logger == null) throw new ArgumentNullException("logger");

            _timeService = timeService;
            _logger = logger;
            
            if (!string.IsNullOrWhiteSpace(scriptSettings.ResultsFolder))
            {
                _resultsPath = scriptSettings.ResultsFolder;
            }
        }

        public void ReportNewMeasurement(string name, long value)
        {
            // One tab-separated line: the time service's current time in round-trip O format, the
            // name and the value.
            var contents = $"{_timeService.GetCurrentTime():O}\t{name}\t{value}";
            AddResultsFile(ResultTypes.Measurement, contents);
        }

        public void ReportWaitCommand(double secondsToWait, string waitingText)
        {
            // Newlines in the text become ': ' so the entry stays on one line.
            var contents = $"{secondsToWait}\t{waitingText.Replace(Environment.NewLine, ": ")}";
            AddResultsFile(ResultTypes.WaitCommand, contents);
        }

        public void ReportNewProcess(int processId, string processName, bool forceKillOnExit)
        {
            var contents = $"{processId}\t{processName}\t{forceKillOnExit}";
            AddResultsFile(ResultTypes.Process, contents);
        }

        public void ReportNewEvent(string title, string description)
        {
            if (MustSaveResults)
            {
                var screenShotPath = TakeScreenShot();
                description = description?.Replace(Environment.NewLine, ": ");
                title = title.Replace(Environment.NewLine, ": ");
                // Event file layout is three lines: title, screenshot path, description (empty
                // when there is none).
                var contents = string.Join(Environment.NewLine, new[] {title, screenShotPath, description});
                AddResultsFile(ResultTypes.Event, contents);
            }
        }

        public void ReportExecutionError(string description)
        {
            if (MustSaveResults)
            {
                var screenShotPath = TakeScreenShot();
                description = description.Replace(Environment.NewLine, ": ");
                // Error file layout is two lines: the message, then the screenshot path.
                var contents = string.Join(Environment.NewLine, new[] { description, screenShotPath });
                AddResultsFile(ResultTypes.Error, contents);
            }
        }

        private void AddResultsFile(ResultTypes types, string contents)
        {
            _logger.Log($"REPORTING {types}: {contents}");
            if (!MustSaveResults)
                return;

            var path = GetPathFromResultType(types);
            try
            {
                // A failed write is logged and swallowed, and its file number is not reused.
                File.WriteAllText(path, contents);
            }
            catch (Exception ex)
            {
                _logger.LogError("Unable to store results file " + path + " because of error " + ex.Message);
            }
        }

        private string GetPathFromResultType(ResultTypes type)
        {
            int fileNumber;

            lock (_lockObject)
            {
                // Pre-increment under the lock gives each call a distinct number, starting at 1.
                fileNumber = ++_fileNumber;
            }
            
            return Path.Combine(_resultsPath, string.Format("{0}.{1}.apprun", fileNumber, type.ToString().ToLower()));
        }

        private string TakeScreenShot()
        {
            var imagePath = Path.Combine(_resultsPath, $"{Guid.NewGuid()}.jpg");
            TakeScreenShot(imagePath);
            return imagePath;
        }

        private static void TakeScreenShot(string imagePath)
        {
            var screenSize = Screen.AllScreens
                .Select(s => s.Bounds)
                .Aggregate(new Rectangle(0, 0, 0, 0), Join);

            var screenshot = new Bitmap(screenSize.Width, screenSize.Height, PixelFormat.Format32bppArgb);
            // Copies from the union's top-left corner, which may be negative, into the bitmap's
            // origin.
            Graphics.FromImage(screenshot).CopyFromScreen(screenSize.X, screenSize.Y, 0, 0, screenSize.Size, CopyPixelOperation.SourceCopy);
            screenshot.Save(imagePath, ImageFormat.Jpeg);
        }

        private static Rectangle Join(Rectangle a, Rectangle b)
        {
            var left = Math.Min(a.Left, b.Left);
            var top = Math.Min(a.Top, b.Top);
            var right = Math.Max(a.Right, b.Right);
            var bottom = Math.Max(a.Bottom, b.Bottom);

            // Bounding box of both rectangles. Example: (0,0,1920,1080) and (-1280,0,1280,1024)
            // give left -1280, top 0, right 1920 and bottom 1080, so the result is
            // (-1280,0,3200,1080).
            return new Rectangle(left, top, right - left, bottom - top);
        }
    }
}
