namespace ScriptRunner.OS.Win32.RegistryWrapper
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Microsoft.Win32;

    /// <summary>
    /// Imports .reg files (the format that regedit exports) through the registry API: string, dword, qword
    /// (hex(b)) and binary (hex) values, the default value (@), and deletion of keys ([-key]) and values (=-).
    /// </summary>
    public class RegistryWrapper : IRegistryWrapper
    {
        private static readonly Regex ValueLine = new Regex("^(@|\"(?<name>(?:[^\"\\\\]|\\\\.)*)\")=(?<data>.*)$");

        private static readonly Dictionary<string, RegistryKey> RootKeys = new Dictionary<string, RegistryKey>(StringComparer.OrdinalIgnoreCase)
        {
            { "HKEY_CURRENT_USER", Registry.CurrentUser }, { "HKCU", Registry.CurrentUser },
            { "HKEY_LOCAL_MACHINE", Registry.LocalMachine }, { "HKLM", Registry.LocalMachine },
            { "HKEY_CLASSES_ROOT", Registry.ClassesRoot }, { "HKEY_USERS", Registry.Users },
            { "HKEY_CURRENT_CONFIG", Registry.CurrentConfig }
        };

        public void RegImport(string registryFile)
        {
            RegistryKey currentKey = null;
            try
            {
                foreach (var line in ReadLogicalLines(registryFile).Skip(1).Where(l => l.Length > 0 && !l.StartsWith(";")))
                {
                    if (line.StartsWith("[-") && line.EndsWith("]"))
                    {
                        currentKey?.Dispose();
                        currentKey = null;
                        var (root, path) = SplitKey(line.Substring(2, line.Length - 3));
                        root.DeleteSubKeyTree(path, false);
                    }
                    else if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        currentKey?.Dispose();
                        var (root, path) = SplitKey(line.Substring(1, line.Length - 2));
                        currentKey = root.CreateSubKey(path);
                    }
                    else
                    {
                        SetValue(currentKey ?? throw new FormatException($"Value outside a key in {registryFile}: {line}"), line);
                    }
                }
            }
            finally
            {
                currentKey?.Dispose();
            }
        }

        /// <summary>
        /// The file's lines, with lines that end in a backslash joined to the next (long hex values).
        /// </summary>
        private static IEnumerable<string> ReadLogicalLines(string registryFile)
        {
            var pending = "";
            foreach (var rawLine in File.ReadAllLines(registryFile))
            {
                var line = pending + rawLine.Trim();
                if (line.EndsWith("\\"))
                {
                    pending = line.Substring(0, line.Length - 1);
                    continue;
                }

                pending = "";
                yield return line;
            }
        }

        private static (RegistryKey, string) SplitKey(string fullKey)
        {
            var separator = fullKey.IndexOf('\\');
            var rootName = separator < 0 ? fullKey : fullKey.Substring(0, separator);
            if (!RootKeys.TryGetValue(rootName, out var root))
            {
                throw new FormatException($"Unknown registry root {rootName}");
            }

            return (root, separator < 0 ? "" : fullKey.Substring(separator + 1));
        }

        private static void SetValue(RegistryKey key, string line)
        {
            var match = ValueLine.Match(line);
            if (!match.Success)
            {
                throw new FormatException($"Invalid registry value line: {line}");
            }

            var name = match.Groups["name"].Success ? Unescape(match.Groups["name"].Value) : "";
            var data = match.Groups["data"].Value;

            if (data == "-")
                key.DeleteValue(name, false);
            else if (data.StartsWith("\"") && data.EndsWith("\""))
                key.SetValue(name, Unescape(data.Substring(1, data.Length - 2)), RegistryValueKind.String);
            else if (data.StartsWith("dword:", StringComparison.OrdinalIgnoreCase))
                key.SetValue(name, unchecked((int)uint.Parse(data.Substring(6), NumberStyles.HexNumber)), RegistryValueKind.DWord);
            else if (data.StartsWith("hex(b):", StringComparison.OrdinalIgnoreCase))
                key.SetValue(name, BitConverter.ToInt64(HexBytes(data.Substring(7)), 0), RegistryValueKind.QWord);
            else if (data.StartsWith("hex:", StringComparison.OrdinalIgnoreCase))
                key.SetValue(name, HexBytes(data.Substring(4)), RegistryValueKind.Binary);
            else
                throw new FormatException($"Unsupported registry value: {line}");
        }

        private static byte[] HexBytes(string hex)
        {
            return hex.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(b => byte.Parse(b.Trim(), NumberStyles.HexNumber))
                .ToArray();
        }

        private static string Unescape(string value) => Regex.Replace(value, "\\\\(.)", "$1");
    }
}
