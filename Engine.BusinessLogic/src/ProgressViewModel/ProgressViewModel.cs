using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;

namespace Engine.BusinessLogic.ProgressViewModel
{
    /// <summary>
    /// The engine's progress for a console: each property change and each error is shown through the log.
    /// A host that shows a pause button sets <see cref="ShowPauseButton"/> and turns <see cref="IsPaused"/> on and off.
    /// </summary>
    public class ProgressViewModel : IProgressViewModel
    {
        private readonly ILogger<ProgressViewModel> _logger;

        private string _currentAction;
        private int _totalActions;
        private string _waitDisplay;
        private int _actionNumber;
        private int _totalRepeats;
        private int _repeatNumber;
        private TimeSpan _waitTime;
        private string _environmentName;
        private string _accountName;
        private bool _isPaused;

        public ProgressViewModel(ILogger<ProgressViewModel> logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));

            OnPropertyChanged = ShowPropertyChange;
            OnError = error => _logger.LogError(error);
        }

        public Action<string> OnError { get; set; }

        public Action<string> OnPropertyChanged { get; set; }

        public Action<bool> ShowPauseButton { get; set; }

        public string CurrentAction { get => _currentAction; set => Set(ref _currentAction, value); }

        public int TotalActions { get => _totalActions; set => Set(ref _totalActions, value); }

        public string WaitDisplay { get => _waitDisplay; set => Set(ref _waitDisplay, value); }

        public int ActionNumber { get => _actionNumber; set => Set(ref _actionNumber, value); }

        public int TotalRepeats { get => _totalRepeats; set => Set(ref _totalRepeats, value); }

        public int RepeatNumber { get => _repeatNumber; set => Set(ref _repeatNumber, value); }

        public TimeSpan WaitTime { get => _waitTime; set => Set(ref _waitTime, value); }

        public string EnvironmentName { get => _environmentName; set => Set(ref _environmentName, value); }

        public string AccountName { get => _accountName; set => Set(ref _accountName, value); }

        public bool IsPaused { get => _isPaused; set => Set(ref _isPaused, value); }

        public void SetError(string error)
        {
            OnError?.Invoke(error);
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            OnPropertyChanged?.Invoke(propertyName);
        }

        private void ShowPropertyChange(string propertyName)
        {
            _logger.LogInformation($"{propertyName}: {GetType().GetProperty(propertyName)?.GetValue(this)}");
        }
    }
}
