using System;
using System.Windows.Forms;

namespace ApplicationXRay.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the thread that owns the control and waits for it; a control that is already
        /// disposed is left alone.
        /// </summary>
        public static void RunOnControlThread(this Control control, Action action)
        {
            if (control.IsDisposed)
            {
                return;
            }

            if (control.InvokeRequired)
            {
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
