using Engine.ScriptSandbox.Factories;
using Engine.ScriptSandbox.Services;
using SeldaFen.Automation.Win32.Helpers;
using SeldaFen.Engine.ScriptBase.Components;
using Microsoft.Extensions.Logging;
using ScriptRunner.OS.Win32.FileSystemWrapper;
using ScriptRunner.OS.Win32.Process;
using ScriptRunner.OS.Win32.RegistryWrapper;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;

namespace Engine.ScriptSandbox.ScriptComponents
{
    /// <summary>
    /// Commands for Launching Processes and managing the Script Executing System
    /// </summary>
        public partial class OperatingSystem : IOperatingSystem
    {
        private readonly IComponentFactory _componentFactory;
        private readonly IFileSystemWrapper _fileSystemWrapper;
        private readonly IResultsReportingService _resultsReportingService;
        private readonly ILogger _logger;
        private readonly IProcessFactory _processFactory;
        private readonly IRegistryWrapper _registryWrapper;
        private readonly IWindowHelper _windowHelper;

        public OperatingSystem(IProcessFactory processFactory, IWindowHelper windowHelper,
            ILogger logger, IFileSystemWrapper fileSystemWrapper, IResultsReportingService resultsReportingService, IRegistryWrapper registryWrapper, IComponentFactory componentFactory)
        {
            _processFactory = processFactory ?? throw new ArgumentNullException(nameof(processFactory));
            _windowHelper = windowHelper ?? throw new ArgumentNullException(nameof(windowHelper));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _fileSystemWrapper = fileSystemWrapper ?? throw new ArgumentNullException(nameof(fileSystemWrapper));
            _resultsReportingService = resultsReportingService ?? throw new ArgumentNullException(nameof(resultsReportingService));
            _registryWrapper = registryWrapper ?? throw new ArgumentNullException(nameof(registryWrapper));
            _componentFactory = componentFactory ?? throw new ArgumentNullException(nameof(componentFactory));
        }

        /// <summary>
        /// <para>OperatingSystem.ShellExecute OPTION_CommandLine OPTION_WorkingFolder OPTION_WaitForProcessEnd OPTION_TimeOut OPTION_ContinueOnError</para>
        /// 
        /// Start a process (EXE, BAT, CMD) using the command shell. This is different from Application.Start because the spawned process is not associated with a window. 
        /// This is more compatible for certain applications, especially those that use COM+. This command is almost identical to the Win32 API method Shell32.dll CreateProcess.
        /// 
        /// <para>OPTION_CommandLine: Required. Command Line: END. Use this parameter to define the command line you want to use. The END parameter specifies that you want to execute a DOS shell command. Examples: C:\WINDOWS\SYSTEM32\CMD.exe /C DIR or C:\WINDOWS\SYSTEM32\CMD.exe /C START ECHO.</para>
        /// 
        /// <para>OPTION_WorkingFolder: Optional. Working Folder. Use this optional parameter to specify a 'starting' folder, sometimes used for scripts and applications</para>
        /// 
        /// <para>OPTION_WaitForProcessEnd: Optional. Default. Wait for Process End. Set this option to True or False. Default is False, which means that the Engine does not wait until the process is completed and only continues if the process has ended</para>
        /// 
        /// <para>OPTION_TimeOut: Optional. The maximum time in seconds that the Engine waits for the process to end. If the process does not end during this time the script is stopped. A zero (0) means to wait forever</para>
        /// 
        /// <para>OPTION_ContinueOnError: Optional. Default False. When True, the Engine continues if the process is not found</para>
        /// 
        /// <para>OPTION_ForceKillOnExit: Optional. Default true. When true, the engine will close the app when the script is finished.</para>
        /// </summary>
        public IProcess ShellExecute(string commandLine, string workingFolder, bool waitForProcessEnd, int timeout, bool continueOnError, bool forceKillOnExit = true)
        {
            _logger.LogInformation($"OperatingSystem.ShellExecute(commandLine={commandLine}, workingFolder={workingFolder}, waitForProcessEnd={waitForProcessEnd}, timeout={timeout}, continueOnError={continueOnError}, forceKillOnExit={forceKillOnExit})");

            commandLine = Environment.ExpandEnvironmentVariables(commandLine);
            workingFolder = Environment.ExpandEnvironmentVariables(workingFolder);
            var processWrapper = _processFactory.Create(commandLine, workingFolder);
            processWrapper.StartProcess(null, true, forceKillOnExit);

            if (waitForProcessEnd)
            {
                WaitUntilProcessExited(timeout, processWrapper, continueOnError);
            }

            return _componentFactory.CreateProcess(processWrapper);
        }

        /// <summary>
        /// <para>OperatingSystem.GetEnvironmentVariable OPTION_VariableName</para>
        /// 
        /// Find the value of an Environment Variable.
        /// 
        /// <para>OPTION_VariableName: Required. Variable Name</para>
        /// 
        /// <para>OPTION_ContinueOnError: Optional. By default, the Engine does not fail when the variable is invalid. The engine just logs an error. If you want to make the Engine stop, use this optional parameter. False or not provided means that you want to the Engine to terminate. True means continue.</para>
        /// </summary>
        public string GetEnvironmentVariable(string variableName, bool continueOnError = false)
        {
            if (string.IsNullOrWhiteSpace(variableName))
            {
                throw new InvalidOperationException("The argument variableName cannot be null or empty in GetEnvironmentVariable.");
            }

            try
            {
                return Environment.GetEnvironmentVariable(variableName);
            }
            catch (SecurityException e)
            {
                throw new InvalidOperationException("No permission to read the " + variableName + " variable: " + e.Message);
            }
        }

        /// <summary>
        /// <para>OperatingSystem.CopyFile OPTION_SourcePath OPTION_DestinationPath OPTION_ContinueOnError</para>
        /// 
        /// Copies a file
        /// 
        /// <para>OPTION_SourcePath: Required. Source path. Full path to the source file to copy.</para>
        /// <para>OPTION_DestinationPath: Required. Destination path. Full path to the destination directory for the files.</para>
        /// 
        /// <para>OPTION_ContinueOnError: Optional. By default, the Engine does not fail when a source file is not found or may not be copied. The engine just logs a warning. If you want to make the Engine stop, use this optional parameter. False or not provided means that you want to the Engine to terminate. True means continue.</para>
        /// 
        /// <para>OPTION_Overwrite: Optional. If set to true an existing file with the same name will be overwritten, if set to false an exception is thrown.</para>
        /// </summary>
        public void CopyFile(string sourcePath, string destinationPath, bool continueOnError = false, bool overwrite = true)
        {
            const string mFilesSourcePrefix = "urn:mideza:static_content:scriptcontent:";

            try
            {
                destinationPath = Environment.ExpandEnvironmentVariables(destinationPath);

                if (sourcePath.StartsWith(mFilesSourcePrefix))
                {
                    var name = sourcePath.Substring(mFilesSourcePrefix.Length);
                    _logger.LogInformation($"OperatingSystem.CopyFile(sourcePath=KnownFile({name}), destinationPath={destinationPath})");

                    var result = _resultsReportingService.DownloadKnownFile(sourcePath.Substring(mFilesSourcePrefix.Length), destinationPath, overwrite);
                    if (!result.Result)
                    {
                        throw new Exception(result.ErrorMessage);
                    }
                }
                else
                {
                    _logger.LogInformation($"OperatingSystem.CopyFile(sourcePath={sourcePath}, destinationPath={destinationPath})");

                    sourcePath = Environment.ExpandEnvironmentVariables(sourcePath);
                    _fileSystemWrapper.CopyFile(sourcePath, destinationPath, overwrite);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning("Error in CopyFile " + ex.Message);
                if (!continueOnError)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <para>OperatingSystem.CopyFolder OPTION_SourcePath OPTION_DestinationPath</para>
        /// 
        /// Copies a folder recursively including its subfolders.
        /// 
        /// <para>OPTION_SourcePath: Required. The folder name that needs to be copied.</para>
        /// <para>OPTION_DestinationPath: The destination folder path i.e. the folder to which contents will be copied.</para>
        /// 
        /// <para>OPTION_ContinueOnError: Optional. By default, the Engine does not fail when the folder is not found or may not be copied. The engine just logs a warning. If you want to make the Engine stop, use this optional parameter. False or not provided means that you want to the Engine to terminate. True means continue.</para>
        /// 
        /// <para>OPTION_Overwrite: Optional: overwrite (true/false). If true option specified, existing folders and files will be overwritten.</para>
        /// </summary>
        public void CopyFolder(string sourcePath, string destinationPath, bool continueOnError = false, bool overwrite = true)
        {
            _logger.LogInformation($"OperatingSystem.CopyFolder(sourcePath={sourcePath}, destinationPath={destinationPath})");

            try
            {
                sourcePath = Environment.ExpandEnvironmentVariables(sourcePath);
                destinationPath = Environment.ExpandEnvironmentVariables(destinationPath);
                _fileSystemWrapper.CopyFolder(sourcePath, destinationPath, overwrite);
            }
            catch (Exception ex)
            {
                _logger.LogWarning("Error in CopyFolder " + ex.Message);
                if (!continueOnError)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <para>OperatingSystem.RemoveFile OPTION_Path</para>
        /// 
        /// Removes given file directory.
        /// 
        /// <para>OPTION_Path: Required. The file that needs to be deleted.</para>
        /// 
        /// <para>OPTION_ContinueOnError: Optional. By default, the Engine does not fail when the folder is not found or may not be copied. The engine just logs a warning. If you want to make the Engine stop, use this optional parameter. False or not provided means that you want to the Engine to terminate. True means continue.</para>
        /// </summary>
        public void RemoveFile(string path, bool continueOnError)
        {
            _logger.LogInformation($"OperatingSystem.RemoveFile(path={path})");

            try
            {
                path = Environment.ExpandEnvironmentVariables(path);
                _fileSystemWrapper.RemoveFile(path);
            }
            catch (Exception ex)
            {
                _logger.LogWarning("Error in RemoveFile " + ex.Message);
                if (!continueOnError)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <para>OperatingSystem.RemoveFolder OPTION_Path</para>
        /// 
        /// Removes given folder directory.
        /// 
        /// <para>OPTION_Path: Required. The folder name that needs to be deleted.</para>
        /// 
        /// <para>OPTION_ContinueOnError: Optional. By default, the Engine does not fail when the folder is not found or may not be copied. The engine just logs a warning. If you want to make the Engine stop, use this optional parameter. False or not provided means that you want to the Engine to terminate. True means continue.</para>
        /// </summary>
        public void RemoveFolder(string path, bool continueOnError)
        {
            _logger.LogInformation($"OperatingSystem.RemoveFolder(path={path})");

            try
            {
                path = Environment.ExpandEnvironmentVariables(path);
                _fileSystemWrapper.RemoveFolder(path);
            }
            catch (Exception ex)
            {
                _logger.LogWarning("Error in RemoveFolder " + ex.Message);
                if (!continueOnError)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <para>OperatingSystem.RegImport OPTION_RegistryFile OPTION_ContinueOnError</para>
        /// 
        /// Import registry from specified file. All registry keys and values in the file will set be added to the Windows registry.
        /// 
        /// <para>OPTION_RegistryFile: Required. The registry script file.</para>
        /// <para>OPTION_ContinueOnError: Optional. True or False value. If True, the script will continue in case if registry script file path was not found.</para>
        /// </summary>   
        public void RegImport(string registryFile, bool continueOnError)
        {
            _logger.LogInformation($"OperatingSystem.RegImport(registryFile={registryFile})");

            try
            {
                registryFile = Environment.ExpandEnvironmentVariables(registryFile);
                _registryWrapper.RegImport(registryFile);
            }
            catch (Exception ex)
            {
                _logger.LogWarning("Error in RegImport " + ex.Message);
                if (!continueOnError)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// <para>OperatingSystem.FileExists OPTION_path</para>
        /// 
        /// Determines whether or not a file exists.
        /// 
        /// <para>OPTION_Path: Required. The path of the file that which need to be checked.</para>
        /// </summary>
        public bool FileExists(string path)
        {
            try
            {
                path = Environment.ExpandEnvironmentVariables(path);
                Path.GetFullPath(path);
            }
            catch
            {
                throw new ArgumentException("The given path is not valid");
            }

            return File.Exists(path);
        }

        /// <summary>
        /// <para>OperatingSystem.DirectoryExists Parameter_Path</para>
        /// 
        /// Determines whether or not a folder (directory) exists.
        /// 
        /// <para>Parameter_Path: Required. The path of the folder that which need to be checked.</para>
        /// </summary>
        public bool DirectoryExists(string path)
        {
            try
            {
                path = Environment.ExpandEnvironmentVariables(path);
                Path.GetFullPath(path);
            }
            catch
            {
                throw new ArgumentException("The given path is not valid");
            }

            return Directory.Exists(path);
        }

        /// <summary>
        /// <para>OperatingSystem.UnzipFile OPTION_SourcePath OPTION_DestinationFolder OPTION_ContinueOnError</para>
        /// 
        /// Extracts zip file to specified folder. 
        /// 
        /// <para>OPTION_SourcePath: Required. Zip folder path from where we can pick the file for extraction.</para>
        /// <para>OPTION_DestinationFolder: Required. The folder where to extract the zip.</para>
        /// <para>OPTION_ContinueOnError: Optional. True or False value. If True, Script will continue after the specified points.</para>
        /// <para>OPTION_OverWriteDestination: Optiona: Overwrite files in destination (true/false). False by default, true actively overwrites files.</para>
        /// </summary>
        public void UnzipFile(string sourcePath, string destinationFolder, bool continueOnError = false, bool overWrite = false)
        {
            sourcePath = Environment.ExpandEnvironmentVariables(sourcePath);
            destinationFolder = Environment.ExpandEnvironmentVariables(destinationFolder);

            try
            {
                //Reject to overwrite existing directories if not explicitly told to do so.
                if (!overWrite && _fileSystemWrapper.DirectoryExists(destinationFolder))
                {
                    throw new Exception($"Directory {destinationFolder} already exists");
                }

                _fileSystemWrapper.ExtractZip(sourcePath, destinationFolder, overWrite);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while extracting zip file: " + ex.Message);
                if (!continueOnError)
                {
                    throw;
                }
            }
        }
    }
}
