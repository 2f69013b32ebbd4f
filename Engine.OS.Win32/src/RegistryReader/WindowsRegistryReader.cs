/*
 * Reads values from the Windows registry: a string value, or a duration computed from four DWORD
 * values that hold start and end timestamps as split 64-bit FILETIME words. The public methods
 * open a subkey and delegate to private helpers that throw on a missing key or value. Most
 * failures become a trace log and a null result; only InvalidLoginTimeResultException, raised when
 * the end precedes the start, reaches the caller. The key's last write time is also queried
 * through advapi32, only for logging.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using FILETIME = System.Runtime.InteropServices.ComTypes.FILETIME;
using System.Text;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using Engine.Resources;
using Engine.OS.Win32.Exceptions;

namespace Engine.OS.Win32.RegistryReader
{
    public class WindowsRegistryReader : IWindowsRegistryReader
    {
        #region Members
        /// <summary>
        /// Names of the registry values holding the low and high 32-bit halves of the start and end
        /// FILETIMEs.
        /// </summary>
        private const string StartTimeLoName = "StartTimeLo";
        private const string StartTimeHiName = "StartTimeHi";
        private const string EndTimeLoName = "EndTimeLo";
        private const string EndTimeHiName = "EndTimeHi";
        private readonly ILogger<WindowsRegistryReader> _logger;
        #endregion

        #region Constructor
        public WindowsRegistryReader(ILogger<WindowsRegistryReader> logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _logger = logger;
        }
        #endregion

        #region public Members
        /// <summary>
        /// Returns end minus start for the subkey at path, or null when the key is missing, a value
        /// is absent or not a DWORD, or any other step fails. A start earlier than
        /// minimumTimeStampUtc is only warned about; the duration is still returned.
        /// </summary>
        public TimeSpan? GetDurationFromEventWithFileSystemStartEndTimes(RegistryKey registryKey, string path, DateTime minimumTimeStampUtc)
        {
            TimeSpan? durationFromEventWithFilesystemStartEndTimes = null;
            try
            {
                using (RegistryKey eventKey = registryKey.OpenSubKey(path))
                {
                    durationFromEventWithFilesystemStartEndTimes = GetDurationFromKeyWithStartEndTime(eventKey, minimumTimeStampUtc);
                }
            }
            catch (InvalidLoginTimeResultException)
            {
                // Rethrown so an inverted interval reaches the caller instead of being reduced to
                // null like the other failures.
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogTrace(TextResources.RegistryReader.UnableToReadSystemTime(path, registryKey.Name, ex.Message));
            }
            return durationFromEventWithFilesystemStartEndTimes;
        }

        /// <summary>
        /// Returns the value converted with ToString, or null when the subkey or the value is
        /// missing; a found value is also logged at information level.
        /// </summary>
        public string GetRegistryStringValue(RegistryKey registryKey, string path, string name)
        {
            string value = null;
            try
            {
                using (RegistryKey key = registryKey.OpenSubKey(path))
                {
                    value = GetRegistryStringValue(key, name);
                    _logger.LogInformation(TextResources.RegistryReader.LogValueOfKeyInPath(name, value, path));
                }
            }
            catch (Exception ex)
            {
                _logger.LogTrace(TextResources.RegistryReader.UnableToReadValueOfKeyInPath(name, path, ex.Message));
            }

            return value;
        }
        #endregion

        #region Private Members
        private static DateTime GetDateTimeFromSystemTimeWords(int lo, int hi)
        {
            // The low word is cast to uint so a negative int does not sign-extend over the high
            // word. Example: hi = 1, lo = -1 gives (1 << 32) | 4294967295 = 8589934591, read as
            // 100-nanosecond intervals since 1601 UTC.
            return DateTime.FromFileTimeUtc(((long)hi << 32) | (uint)lo);
        }

        private TimeSpan GetDurationFromKeyWithStartEndTime(RegistryKey key, DateTime minimumTimeStampUtc)
        {
            if (key == null)
            {
                throw new ArgumentException("Key not found");
            }

            var (startTime, endTime) = GetStartAndEndTime(key);
            _logger.LogTrace(TextResources.RegistryReader.LogTimeStamp("GPO start", startTime));
            _logger.LogInformation(TextResources.RegistryReader.LogTimeStamp("GPO end", endTime));
            if (startTime < minimumTimeStampUtc)
            {
                _logger.LogWarning(TextResources.RegistryReader.ReportedStartTimeTooSmall(startTime, minimumTimeStampUtc));
            }

            // Equal times pass this check and give TimeSpan.Zero.
            if (startTime > endTime)
            {
                throw new InvalidLoginTimeResultException($"End time was smaller than start time");
            }

            return endTime - startTime;
        }

        private Tuple<DateTime, DateTime> GetStartAndEndTime(RegistryKey key)
        {
            // Unboxing to int throws when a value is missing or is not a DWORD; the public caller
            // catches that and returns null.
            var startTimeLo = (int)key.GetValue(StartTimeLoName);
            var startTimeHi = (int)key.GetValue(StartTimeHiName);
            var endTimeLo = (int)key.GetValue(EndTimeLoName);
            var endTimeHi = (int)key.GetValue(EndTimeHiName);
            var start = GetDateTimeFromSystemTimeWords(startTimeLo, startTimeHi);
            var end = GetDateTimeFromSystemTimeWords(endTimeLo, endTimeHi);

            _logger.LogTrace($"Filesystem Start timestamp hi={startTimeHi}, lo={startTimeLo}, result={start:o}");
            _logger.LogTrace($"Filesystem End timestamp hi={endTimeHi}, lo={endTimeLo}, result={end:o}");

            // The last write time only feeds the trace log; a null result changes nothing but this
            // warning.
            if (GetLastWriteTime(key) == null)
            {
                _logger.LogWarning($"Could not read last write time");
            }

            return new Tuple<DateTime, DateTime>(start, end);
        }

        private string GetRegistryStringValue(RegistryKey key, string name)
        {
            if (key == null)
            {
                throw new ArgumentException(TextResources.RegistryReader.KeyNotFound());
            }

            var value = key.GetValue(name)?.ToString();
            if (value == null)
            {
                throw new ArgumentException(TextResources.RegistryReader.ValueIsEmpty());
            }

            return value;
        }

        private DateTime? GetLastWriteTime(RegistryKey key)
        {
            var lastWrite = new FILETIME();
            uint nCount = 0;
            IntPtr intPtr =  IntPtr.Zero;
            StringBuilder stringBuilder;

            try
            {
                // The key's native handle is passed as hKey; a nonzero return is a Win32 error
                // code and yields null. Only the last write time output is used.
                if (RegQueryInfoKey((UIntPtr)(ulong)key.Handle.DangerousGetHandle().ToInt64(), out stringBuilder, ref nCount, intPtr, out _, out _, out _, out _, out _, out _, out _, ref lastWrite) != 0)
                {
                    return null;
                }
            }
            catch (NotImplementedException)
            {
                // Mono's file-backed registry has no key handles.
                return null;
            }

            var (result, filetime) = ToDateTime(lastWrite);
            _logger.LogTrace($"Last write time FileTime={filetime}, result={result:o}");
            return result;
        }

        /// <summary>
        /// Copies the FILETIME into unmanaged memory and reads the same 8 bytes back as one long,
        /// which on a little-endian machine joins dwLowDateTime and dwHighDateTime into the 64-bit
        /// tick count. The raw number is returned alongside the date for logging, and the buffer is
        /// freed in finally even when a step throws.
        /// </summary>
        private static Tuple<DateTime, long> ToDateTime(FILETIME ft)
        {
            var pointerToManagedStructure = IntPtr.Zero;
            try
            {
                var longs = new long[1];
                pointerToManagedStructure = Marshal.AllocHGlobal(Marshal.SizeOf(ft));
                Marshal.StructureToPtr(ft, pointerToManagedStructure, false);
                Marshal.Copy(pointerToManagedStructure, longs, 0, 1);

                return new Tuple<DateTime, long>(DateTime.FromFileTimeUtc(longs[0]), longs[0]);
            }
            finally
            {
                if (pointerToManagedStructure != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pointerToManagedStructure);
                }
            }
        }

        /// <summary>
        /// Returns 0 on success or a Win32 error code.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int RegQueryInfoKey(UIntPtr hKey, out StringBuilder lpClass, ref uint lpcchClass, IntPtr lpReserved, out uint lpcSubkey, out uint lpcchMaxSubkeyLen, out uint lpcchMaxClassLen, out uint lpcValues, out uint lpcchMaxValueNameLen, out uint lpcbMaxValueLen, out uint lpSecurityDescriptor, ref FILETIME lpftLastWriteTime);
        #endregion
    }
}
