// Stand-in for the library's notice of a process that a browser start created (driver or browser).
using System;

namespace SeldaFen.Automation.Win32.Web
{
    public class CreatedProcess : EventArgs
    {
        public CreatedProcess(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; }

        public string Name { get; }
    }
}
