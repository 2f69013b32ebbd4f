using System;

namespace ApplicationXRay.UserInputHooks
{
    /// <summary>
    /// A global hook on the mouse buttons: reports each press and release of the left and right button anywhere on
    /// the desktop, on the thread that started the hook.
    /// </summary>
    public static class MouseHook
    {
        private const int LeftButton = 0x01;
        private const int RightButton = 0x02;

        private static readonly KeyStateWatcher Watcher = new KeyStateWatcher(
            key => key == LeftButton || key == RightButton, OnButtonChanged);

        public static event EventHandler<MouseActionEventArgs> MouseAction;

        public static void Start()
        {
            Watcher.Start();
        }

        public static void Stop()
        {
            Watcher.Stop();
        }

        private static void OnButtonChanged(int button, bool down)
        {
            var mouseEvent = button == LeftButton
                ? down ? MouseEvents.LeftMouseDown : MouseEvents.LeftMouseUp
                : down ? MouseEvents.RightMouseDown : MouseEvents.RightMouseUp;
            MouseAction?.Invoke(null, new MouseActionEventArgs(mouseEvent));
        }
    }
}
