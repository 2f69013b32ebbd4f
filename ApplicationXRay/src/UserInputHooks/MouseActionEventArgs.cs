using System;

namespace ApplicationXRay.UserInputHooks
{
    public class MouseActionEventArgs : EventArgs
    {
        public MouseActionEventArgs(MouseEvents mouseEvent)
        {
            MouseEvent = mouseEvent;
        }

        public MouseEvents MouseEvent { get; }

        /// <summary>
        /// Set by a handler that wants the event kept from the window under the mouse. Where the desktop only lets
        /// the hook watch the input (an X display), the window gets the event anyway.
        /// </summary>
        public bool StopCallChain { get; set; }
    }
}
