namespace ScriptRunner.OS.Win32.ComponentHelpers
{
    public class TokenHelper : ITokenHelper
    {
    }
}
