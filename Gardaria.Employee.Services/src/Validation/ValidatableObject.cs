/*
 * Holds a bindable value together with its validation rules, error list and validity flag. Setting
 * Value runs only the rules marked IOnChangeValidation. Validate, also reachable through
 * ValidateCommand, runs every rule and then every predicate in ValidationsFunc. Both paths rebuild
 * Errors and set IsValid, each raising change notifications for binding. Clone produces a copy
 * with its own command and cloned rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Gardaria.Employee.Services.Validation
{
    [Serializable]
    public class ValidatableObject<T> : ExtendedBindableObject, IValidity<T>, ICloneable
    {
        List<IValidationRule<T>> _validations;
        List<KeyValuePair<Func<T, bool>, string>> _validationsFunc;
        List<string> _errors;
        T _value;
        bool _isValid;
        Command _validateCommand;

        public List<IValidationRule<T>> Validations
        {
            get { return _validations; }
            set
            {
                _validations = value;
                RaisePropertyChanged(() => Validations);
            }
        }

        public List<KeyValuePair<Func<T, bool>, string>> ValidationsFunc
        {
            get { return _validationsFunc; }
            set
            {
                _validationsFunc = value;
                RaisePropertyChanged(() => ValidationsFunc);
            }
        }

        public Command ValidateCommand
        {
            get { return _validateCommand; }
            set
            {
                _validateCommand = value;
                RaisePropertyChanged(() => ValidateCommand);
            }
        }

        public List<string> Errors
        {
            get { return _errors; }
            set
            {
                _errors = value;
                OnPropertyChanged(nameof(Errors));
            }
        }

        public T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                RaisePropertyChanged(() => Value);
                ValidateOnChangeValidations();
            }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                _isValid = value;
                OnPropertyChanged(nameof(IsValid));
            }
        }

        public ValidatableObject()
        {
            // Starts valid with no errors until a validation runs.
            _isValid = true;
            _errors = new List<string>();
            _validations = new List<IValidationRule<T>>();
            _validationsFunc = new List<KeyValuePair<Func<T, bool>, string>>();
            ValidateCommand = new Command(ValidateParameter);
        }

        void ValidateParameter()
        {
            Validate();
        }

        public virtual bool Validate()
        {
            // Empties the current list before a new one replaces it, so any holder of the old list
            // sees it cleared.
            Errors.Clear();
            // Rule messages come first, then predicate messages, each in list order. For example,
            // a failing rule "Required" and a failing predicate "Too short" give ["Required", "Too
            // short"] and IsValid false.
            IEnumerable<string> errors = _validations.Where(v => !v.Check(Value))
                .Select(v => v.ValidationMessage)
                .Concat(_validationsFunc.Where(k => !k.Key(Value)).Select(f => f.Value));

            Errors = errors.ToList();

            IsValid = !Errors.Any();

            return IsValid;
        }

        void ValidateOnChangeValidations()
        {
            // Checks the interface on each rule's runtime type; predicates in ValidationsFunc are
            // not run here.
            var errors = _validations
                .Where(v => v.GetType().GetInterfaces().Any(t => t == typeof(IOnChangeValidation<T>))).ToList()
                .Where(v => !v.Check(Value))
                .Select(v => v.ValidationMessage);

            // Errors is replaced even when no rule applies, leaving it empty and IsValid true.
            Errors = errors.ToList();

            IsValid = !Errors.Any();
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// The copy shares the predicate list and error list with the source and gets its own command; only rule
        /// objects that implement ICloneable are carried over, the rest are dropped.
        /// </summary>
        public virtual ValidatableObject<T> Clone()
        {
            var copy = (ValidatableObject<T>)this.MemberwiseClone();
            // The copy starts out sharing the source's Value. A cloneable value is replaced by its
            // clone, and setting it runs the on-change rules through the rule list the copy still
            // shares.
            if (Value is ICloneable cloneableValue)
            {
                copy.Value = (T)cloneableValue.Clone();
            }

            copy.Validations = new List<IValidationRule<T>>();
            copy.Validations.AddRange(Validations.Where(v => v is ICloneable).Select(c => (IValidationRule<T>)(c as ICloneable).Clone()).ToList());
            // A new command is bound to the copy, since the copied one would validate the source.
            copy.ValidateCommand = new Command(copy.ValidateParameter);
            return copy;
        }
    }
}
