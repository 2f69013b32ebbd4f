using System;
using System.Collections.Generic;

namespace MideZa.Core.Validation
{
    /// <summary>
    /// Checks the rules of a model; the rules stated since its errors were last read make up one check.
    /// </summary>
    public class LocalModelValidator
    {
        private readonly object _model;
        private readonly List<string> _brokenRules = new List<string>();
        private bool _checkEnded;

        public LocalModelValidator(object model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public bool HasError
        {
            get
            {
                _checkEnded = true;
                return _brokenRules.Count > 0;
            }
        }

        public List<string> BrokenRules
        {
            get
            {
                _checkEnded = true;
                return _brokenRules;
            }
        }

        /// <summary>
        /// States a rule for the value that <paramref name="property"/> reads from the model.
        /// </summary>
        public Rule RuleFor(Func<dynamic, object> property)
        {
            if (_checkEnded)
            {
                _brokenRules.Clear();
                _checkEnded = false;
            }

            return new Rule(property(_model), _brokenRules);
        }

        public class Rule
        {
            private readonly object _value;
            private readonly List<string> _brokenRules;

            internal Rule(object value, List<string> brokenRules)
            {
                _value = value;
                _brokenRules = brokenRules;
            }

            public Rule NotEmpty()
            {
                var empty = _value == null
                            || _value is string text && string.IsNullOrWhiteSpace(text)
                            || _value is Guid guid && guid == Guid.Empty;
                if (empty)
                    _brokenRules.Add($"{Describe()} must not be empty.");

                return this;
            }

            public Rule InclusiveBetween(long from, long to)
            {
                var number = Convert.ToInt64(_value);
                if (number < from || number > to)
                    _brokenRules.Add($"{Describe()} must be between {from} and {to}.");

                return this;
            }

            private string Describe() => _value == null ? "A value" : $"The value '{_value}'";
        }
    }

    /// <summary>
    /// The broken rules of a model.
    /// </summary>
    public class LocalBrokenRuleCollection : List<string>
    {
        public LocalBrokenRuleCollection(object model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));
        }
    }
}
