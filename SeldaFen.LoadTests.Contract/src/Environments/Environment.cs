/*
 * Groups the settings a test run uses: an id and a name, a connector id with its connector
 * parameters, one Schedule, and lists of LauncherGroup and AccountGroup. The full constructor
 * assigns each argument to its property without checks, so nulls pass through. The empty
 * constructor leaves all references null and Id as Guid.Empty.
 */
using System;
using System.Collections.Generic;

namespace SeldaFen.LoadTests.Contract.Environments
{
    public class Environment
    {
        public Environment()
        {
        }

        public Environment(
            Guid environmentId,
            string name,
            IReadOnlyList<KeyValuePair<string, string>> connectorParameterValues,
            string connectorId,
            Schedule schedule,
            IReadOnlyList<LauncherGroup> launcherGroups,
            IReadOnlyList<AccountGroup> accountGroups)
        {
            Id = environmentId;
            Name = name;
            ConnectorParameterValues = connectorParameterValues;
            ConnectorId = connectorId;
            Schedule = schedule;
            LauncherGroups = launcherGroups;
            AccountGroups = accountGroups;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Parameters are a list of pairs rather than a dictionary, so duplicate keys and their
        /// order are kept as given.
        /// </summary>
        public IReadOnlyList<KeyValuePair<string, string>> ConnectorParameterValues { get; set; }

        public string ConnectorId { get; set; }

        public Schedule Schedule { get; set; }

        public IReadOnlyList<LauncherGroup> LauncherGroups { get; set; }

        public IReadOnlyList<AccountGroup> AccountGroups { get; set; }
    }
}
