// Stand-in for WMI on the Windows host: answers a "SELECT properties FROM class [WHERE property = value]"
// query from the data file's "wmi" object, which holds the instances of each class; 003's WmiQueryService
// turns them into numbers as it does on Windows.
namespace WindowsHost
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Engine.OS.Win32.WMI;

    using Microsoft.Extensions.Logging;

    using Newtonsoft.Json.Linq;

    public class WmiQueryServiceStandIn : WmiQueryService
    {
        private static readonly Regex QueryPattern = new Regex(
            @"^\s*select\s+(?<properties>.+?)\s+from\s+(?<class>\w+)(\s+where\s+(?<property>\w+)\s*=\s*('(?<value>[^']*)'|(?<value>\S+)))?\s*$",
            RegexOptions.IgnoreCase);

        private readonly HostData _hostData;

        public WmiQueryServiceStandIn(HostData hostData, string wmiNamespace, string wmiQuery, ILogger logger)
            : base(null, wmiNamespace, wmiQuery, logger)
        {
            _hostData = hostData;
        }

        protected override IEnumerable<IDictionary<string, object>> ReadRows()
        {
            var match = QueryPattern.Match(WmiQuery);
            if (!match.Success)
            {
                throw new InvalidOperationException($"Invalid query: {WmiQuery}");
            }

            var className = match.Groups["class"].Value;
            if (!(_hostData.Read()["wmi"] is JObject classes) || !(classes.GetValue(className, StringComparison.OrdinalIgnoreCase) is JArray instances))
            {
                throw new InvalidOperationException($"Invalid class: {className}");
            }

            var selected = match.Groups["properties"].Value.Split(',').Select(p => p.Trim()).ToArray();

            return instances
                .OfType<JObject>()
                .Where(instance => !match.Groups["property"].Success || Matches(instance, match.Groups["property"].Value, match.Groups["value"].Value))
                .Select(instance => Project(instance, selected))
                .ToList();
        }

        private static bool Matches(JObject instance, string property, string value)
        {
            return string.Equals(ValueOf(instance, property)?.ToString(), value, StringComparison.OrdinalIgnoreCase);
        }

        private static IDictionary<string, object> Project(JObject instance, string[] selected)
        {
            return selected.Length == 1 && selected[0] == "*"
                ? instance.Properties().ToDictionary(p => p.Name, p => ValueOf(instance, p.Name))
                : selected.ToDictionary(p => p, p => ValueOf(instance, p));
        }

        private static object ValueOf(JObject instance, string property)
        {
            var value = instance.GetValue(property, StringComparison.OrdinalIgnoreCase) as JValue;
            return value?.Value is IFormattable formattable ? formattable.ToString(null, CultureInfo.InvariantCulture) : value?.Value;
        }
    }
}
