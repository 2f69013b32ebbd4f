/*
 * Defines the app execution DTO pair. NewAppExecution holds the creation fields and validates
 * itself, and AppExecution inherits those fields and that validation while adding Ended and
 * FailureReason. Validation runs only when IsValid is read: CheckRules clears BrokenRules, applies
 * the rules through the private validator, and copies across any broken rules.
 */
using MideZa.Core.Validation;
using System;
using System.Collections.Generic;

namespace SeldaFen.SessionRequests.Dtos.AppExecutions
{
    public partial class AppExecution : NewAppExecution
    {
        public long? Ended { get; set; }

        public string FailureReason { get; set; }
    }

    public partial class NewAppExecution
    {
        public Guid RequestId { get; set; }

        public Guid AccountId { get; set; }

        public long Started { get; set; }

        public Guid ApplicationId { get; set; }

        /// <summary>
        /// Both helpers receive this instance, and BrokenRules is non-null from construction
        /// onward, which CheckRules relies on because it calls Clear before anything else.
        /// </summary>
        public NewAppExecution()
        {
            ModelValidator = new LocalModelValidator(this);

            BrokenRules = new LocalBrokenRuleCollection(this);
        }


        /// <summary>
        /// Every read re-runs the rules, so a property changed after an earlier check is judged
        /// again. For example, Started = 0 falls outside 1..long.MaxValue, so BrokenRules gains an
        /// entry and IsValid returns false.
        /// </summary>
        public bool IsValid
        {
            get
            {
                CheckRules();

                return BrokenRules.Count == 0;
            }
        }

        private void CheckRules()
        {
            // Clearing first keeps repeated IsValid reads from stacking the same messages.
            BrokenRules.Clear();

            ModelValidator.RuleFor(x => x.RequestId).NotEmpty();
            ModelValidator.RuleFor(x => x.AccountId).NotEmpty();
            // ApplicationId has no rule, and AppExecution's Ended and FailureReason are not
            // checked here.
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
