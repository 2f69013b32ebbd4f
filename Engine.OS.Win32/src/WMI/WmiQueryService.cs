namespace Engine.OS.Win32.WMI
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Management;

    using Engine.OS.Win32.Management;
    using Engine.Resources;

    using Microsoft.Extensions.Logging;

    public class WmiQueryService : IWmiQueryService
    {
        private const int MaximumFailures = 5;

        private readonly IManagementObjectSearcherWrapper _searcher;
        private readonly string _wmiNamespace;
        private readonly string _wmiQuery;
        private readonly ILogger _logger;

        private int _failures;

        public WmiQueryService(IManagementObjectSearcherWrapper searcher, string wmiNamespace, string wmiQuery, ILogger logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _searcher = searcher;
            _wmiNamespace = wmiNamespace;
            _wmiQuery = wmiQuery;
            _logger = logger;
        }

        protected string WmiNamespace => _wmiNamespace;

        protected string WmiQuery => _wmiQuery;

        public Dictionary<string, double>[] GetWmiResults(bool logResults)
        {
            if (_failures >= MaximumFailures)
            {
                return new Dictionary<string, double>[0];
            }

            try
            {
                var results = ReadRows().Select(ToNumbers).ToArray();
                _failures = 0;

                if (logResults)
                {
                    LogResults(results);
                }

                return results;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(TextResources.Wmi.ErrorWhileReadingQueryFromNamespace(_wmiQuery, _wmiNamespace, ex.Message));

                if (++_failures == MaximumFailures)
                {
                    _logger.LogError(TextResources.Wmi.MeasuringMetricFailure(MaximumFailures));
                }

                return new Dictionary<string, double>[0];
            }
        }

        /// <summary>
        /// Reads the objects the query answers, each as its properties by name.
        /// </summary>
        protected virtual IEnumerable<IDictionary<string, object>> ReadRows()
        {
            using (var managementObjects = _searcher.Get())
            {
                return managementObjects
                    .Cast<ManagementBaseObject>()
                    .Select(managementObject => (IDictionary<string, object>)managementObject.Properties
                        .Cast<PropertyData>()
                        .ToDictionary(property => property.Name, property => property.Value))
                    .ToList();
            }
        }

        private Dictionary<string, double> ToNumbers(IDictionary<string, object> row)
        {
            var result = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);

            foreach (var property in row)
            {
                if (double.TryParse(Convert.ToString(property.Value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                {
                    result[property.Key] = value;
                }
                else
                {
                    _logger.LogWarning(TextResources.Wmi.ErrorReadingPropertyNotValidNumber(property.Key, property.Value));
                }
            }

            return result;
        }

        private void LogResults(Dictionary<string, double>[] results)
        {
            _logger.LogInformation(TextResources.Wmi.WmiQueryResultForQuery(_wmiQuery));

            foreach (var property in results.SelectMany(row => row))
            {
                _logger.LogInformation($"{property.Key}: {property.Value}");
            }
        }

        public void Dispose()
        {
            _searcher?.Dispose();
        }
    }
}
