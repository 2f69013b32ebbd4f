using System.Windows.Forms;

namespace ApplicationXRay.UserInputHooks
{
    /// <summary>
    /// A global hook on the keyboard: reports each key that goes down or up anywhere on the desktop, on the thread
    /// that started the hook. Shift, Ctrl and Alt come as their left or right key, as a low-level hook gives them.
    /// </summary>
    public static class KeyboardHook
    {
        private static readonly KeyStateWatcher Watcher = new KeyStateWatcher(IsKey, OnKeyChanged);

        public static event KeyEventHandler KeyDown;

        public static event KeyEventHandler KeyUp;

        public static void Start()
        {
            Watcher.Start();
        }

        public static void Stop()
        {
            Watcher.Stop();
        }

        private static bool IsKey(int virtualKey)
        {
            var key = (Keys)virtualKey;
            return key >= Keys.Back && key != Keys.ShiftKey && key != Keys.ControlKey && key != Keys.Menu;
        }

        private static void OnKeyChanged(int virtualKey, bool down)
        {
            var e = new KeyEventArgs((Keys)virtualKey);
            (down ? KeyDown : KeyUp)?.Invoke(null, e);
        }
    }
}
