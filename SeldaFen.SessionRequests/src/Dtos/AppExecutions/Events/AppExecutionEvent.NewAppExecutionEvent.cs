/*
 * Defines the app execution event DTO pair. NewAppExecutionEvent holds the creation fields and
 * validates itself on each IsValid read, and AppExecutionEvent inherits them and adds
 * FailureReason. The validation flow matches NewAppExecution: clear BrokenRules, apply the rules,
 * then copy any errors from the private validator.
 */
using MideZa.Core;
using MideZa.Core.Validation;
using System;
using System.Collections.Generic;

namespace SeldaFen.SessionRequests.Dtos.AppExecutions.Events
{
    public partial class AppExecutionEvent : NewAppExecutionEvent
    {
        public string FailureReason { get; set; }
    }

    public partial class NewAppExecutionEvent
    {
        public Guid AppExecutionId { get; set; }

        public AppExecutionEvents EventType { get; set; }

        public long Started { get; set; }

        /// <summary>
        /// The constructor creates the validator and the rule list, so BrokenRules is non-null
        /// before CheckRules calls Clear on it.
        /// </summary>
        public NewAppExecutionEvent()
        {
            ModelValidator = new LocalModelValidator(this);

            BrokenRules = new LocalBrokenRuleCollection(this);
        }


        public bool IsValid
        {
            get
            {
                // With AppExecutionId = Guid.Empty and Started = 5, the NotEmpty rule fails while
                // the range passes, so one broken rule is copied and IsValid is false.
                CheckRules();

                return BrokenRules.Count == 0;
            }
        }

        private void CheckRules()
        {
            // Clearing first keeps repeated IsValid reads from stacking the same messages.
            BrokenRules.Clear();

            ModelValidator.RuleFor(x => x.AppExecutionId).NotEmpty();
            // Only these two rules apply; EventType and FailureReason are not checked.
            ModelValidator.RuleFor(x => x.Started).InclusiveBetween(1, long.MaxValue);

            if (ModelValidator.HasError)
            {
                BrokenRules.AddRange(ModelValidator.BrokenRules);
            }
        }

        public List<string> BrokenRules { get; set; }

        private LocalModelValidator ModelValidator { get; set; }
    }
}
