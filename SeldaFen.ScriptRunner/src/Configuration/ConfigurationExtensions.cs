/*
 * Turns command-line configuration into ScriptSettings. The script, app and parameter files come
 * from keys or are found in the current folder. The .app file supplies the executable and an
 * optional working folder, and a .prm file supplies the parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Configuration;
using ScriptRunner.Runner.Settings;

namespace SeldaFen.ScriptRunner.Configuration
{
	public static class ConfigurationExtensions
	{
		public static ScriptSettings GetScriptSettings(this IConfiguration configuration)
		{
			var appPath = configuration.GetValue("App", "");
			var scriptPath = configuration.GetValue("Script", "");
			var resultsPath = configuration.GetValue("Results", "");
			// An empty Results value stays empty instead of resolving to the current folder.
			var fullResultsPath = string.IsNullOrWhiteSpace(resultsPath) ? "" : Path.GetFullPath(resultsPath);
			var workingFolder = Path.GetFullPath(".");

			if (string.IsNullOrWhiteSpace(scriptPath))
				scriptPath = Directory.GetFiles(workingFolder, "*.cs").FirstOrDefault();

			if (string.IsNullOrWhiteSpace(appPath))
				appPath = Directory.GetFiles(workingFolder, "*.app").FirstOrDefault();

			if (string.IsNullOrWhiteSpace(scriptPath))
				throw new Exception("Script path was not specified");

			if (string.IsNullOrWhiteSpace(appPath))
				throw new Exception("Application path was not specified");

			var appExe = string.Empty;
			// Line one of the .app file is the executable and line two an optional working folder
			// that replaces the current one; blank lines leave the defaults.
			var linesOfConfigFile = File.ReadAllLines(Path.GetFullPath(appPath));
			if (linesOfConfigFile.Length >= 1)
			{
				if (!string.IsNullOrWhiteSpace(linesOfConfigFile[0]))
					appExe = linesOfConfigFile[0].Trim();
			}
			if (linesOfConfigFile.Length > 1 && !string.IsNullOrWhiteSpace(linesOfConfigFile[1]))
				workingFolder = linesOfConfigFile[1].Trim();

			var parameters = GetParameters(configuration);
			return new ScriptSettings(appExe, workingFolder, Path.GetFullPath(scriptPath), fullResultsPath, parameters);
		}

		static Dictionary<string, string> GetParameters(IConfiguration configuration)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			var parametersPath = configuration.GetValue("Parameters", "");
			if (string.IsNullOrWhiteSpace(parametersPath))
				parametersPath = Directory.GetFiles(".", "*.prm").FirstOrDefault();

			if (!string.IsNullOrWhiteSpace(parametersPath) && File.Exists(parametersPath))
				ReadParameters(parametersPath, parameters);

			// These are written after the file is read, so they override any .prm entries with the
			// same keys.
			parameters["__user__"] = configuration.GetValue("User", "");
			parameters["__password__"] = configuration.GetValue("Password", "");
			return parameters;
		}

		static void ReadParameters(string parametersPath, Dictionary<string, string> parameters)
		{
			var linesOfParameters = File.ReadAllLines(parametersPath);
			foreach (var p in linesOfParameters)
			{
				// Only the first '=' separates key from value, so " Mode = a=b" gives key "mode"
				// and value " a=b". Lines without '=', including blank ones, throw, and a repeated
				// key keeps its last value.
				var splitP = p.Split(new[] { '=' });
				if (splitP.Length < 2)
					throw new Exception("Script parameter input is invalid: " + p);
				var value = string.Join("=", splitP.Skip(1));
				parameters[splitP[0].Trim().ToLower()] = value;
			}
		}
	}
}
