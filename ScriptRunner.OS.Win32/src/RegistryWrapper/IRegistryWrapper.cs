namespace ScriptRunner.OS.Win32.RegistryWrapper
{
    public interface IRegistryWrapper
    {
        /// <summary>
        /// Adds the keys and values of a .reg file to the registry, and removes those the file marks with a minus.
        /// </summary>
        void RegImport(string registryFile);
    }
}
