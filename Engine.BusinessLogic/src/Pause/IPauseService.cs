/*
 * Contract for pausing and resuming work. It shows or hides a pause button, handles pause and
 * resume for a session, shows a timed wait window, and provides blocking waits.
 */
using Engine.BusinessLogic.Values;

namespace Engine.BusinessLogic.Pause  
{
    public interface IPauseService
    {
        void ShowPauseButton();

        void HidePauseButton();

        void OnPause(IDiscoveredSession session);

        void OnResume(IDiscoveredSession session);

        void ShowPauseWindow(double waitTime, string waitText);

        void CheckIfPausedAndWait();

        void WaitIndefinitely(string waitAction, string waitCaptionInPopup);
    }
}
