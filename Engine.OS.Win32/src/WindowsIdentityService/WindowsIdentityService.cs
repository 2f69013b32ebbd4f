namespace Engine.OS.Win32.WindowsIdentityService
{
    using System.Security.Principal;

    public static class WindowsIdentityService
    {
        private static SecurityIdentifier _userSid;

        /// <summary>
        /// The security identifier of the user the engine runs as. A host without Windows identities sets it.
        /// </summary>
        public static SecurityIdentifier UserSid
        {
            get => _userSid ?? (_userSid = WindowsIdentity.GetCurrent().User);
            set => _userSid = value;
        }
    }
}
