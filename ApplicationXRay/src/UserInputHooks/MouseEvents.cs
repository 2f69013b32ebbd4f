namespace ApplicationXRay.UserInputHooks
{
    public enum MouseEvents
    {
        LeftMouseDown,
        LeftMouseUp,
        RightMouseDown,
        RightMouseUp
    }
}
