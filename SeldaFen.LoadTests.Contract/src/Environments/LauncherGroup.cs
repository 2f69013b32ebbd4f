/*
 * Holds a Guid identifier and a name; the two-argument constructor sets both, and the empty one
 * leaves the defaults.
 */
using System;

namespace SeldaFen.LoadTests.Contract.Environments
{
    public class LauncherGroup
    {
        public LauncherGroup()
        {
        }

        public LauncherGroup(Guid groupId, string name)
        {
            Id = groupId;
            Name = name;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
