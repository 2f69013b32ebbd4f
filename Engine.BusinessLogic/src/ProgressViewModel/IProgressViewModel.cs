/*
 * Contract for progress state shown to the user. It holds action and repeat counters, wait time
 * and display text, environment and account names, and the paused flag. It also holds settable
 * callbacks for errors, property changes and pause-button visibility.
 */
using System;

namespace Engine.BusinessLogic.ProgressViewModel
{
    public interface IProgressViewModel
    {
        Action<string> OnError { get; set; }
        Action<string> OnPropertyChanged { get; set; }
        Action<bool> ShowPauseButton { get; set; }

        string CurrentAction { get; set; }

        int TotalActions { get; set; }

        string WaitDisplay { get; set; }

        int ActionNumber { get; set; }

        int TotalRepeats { get; set; }

        int RepeatNumber { get; set; }

        TimeSpan WaitTime { get; set; }

        string EnvironmentName { get; set; }

        string AccountName { get; set; }

        bool IsPaused { get; set; }

        void SetError(string error);
    }
}
