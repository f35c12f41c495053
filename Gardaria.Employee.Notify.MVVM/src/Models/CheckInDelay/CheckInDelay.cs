/*
 * Holds a crew member's check-in report, which is either a delay with an estimated arrival and a
 * reason, or an absence with a reason. The two choice flags clear each other through their
 * setters, so at most one is true after any set. The constructor creates the three input fields
 * and gives each a required-field rule. Validate checks only the fields that belong to the current
 * choice. The ToHandoverEntity extension then turns the model into a Handover value object whose
 * title and description are built from crew details passed in by the caller.
 */
using MvvmCross.ViewModels;
using System.Collections.Generic;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Models.CheckInDelay
{
    public class CheckInDelay : MvxNotifyPropertyChanged
    {
        private bool _isDelaySelected;
        private bool _isAbsenceSelected;
        private ValidatableObject<string> _estimatedArrivalTime;
        private ValidatableObject<string> _reasonDelay;
        private ValidatableObject<string> _reasonAbsence;

        public bool IsAbsenceSelected
        {
            get => _isAbsenceSelected;
            set
            {
                // Setting true clears the delay flag, while setting false leaves it alone; the
                // nested setter receives false, so the two setters never call each other back
                // endlessly.
                SetProperty(ref _isAbsenceSelected, value);
                if (value)
                    IsDelaySelected = false;
            }
        }
        
        public bool IsDelaySelected
        {
            get => _isDelaySelected;
            set
            {
                // Mirrors IsAbsenceSelected: selecting a delay clears absence, and the recursion
                // stops after one step for the same reason.
                SetProperty(ref _isDelaySelected, value);
                if (value)
                    IsAbsenceSelected = false;
            }
        }
        
        public ValidatableObject<string> EstimatedArrivalTime
        {
            get => _estimatedArrivalTime;
            set => SetProperty(ref _estimatedArrivalTime, value);
        }
        
        public ValidatableObject<string> ReasonDelay
        {
            get => _reasonDelay;
            set => SetProperty(ref _reasonDelay, value);
        }

        public ValidatableObject<string> ReasonAbsence
        {
            get => _reasonAbsence;
            set => SetProperty(ref _reasonAbsence, value);
        }
        
        /// <summary>
        /// A new list is built on every read, so each binding gets its own instance of these
        /// display strings.
        /// </summary>
        public IEnumerable<string> TimeItemSource
        {
            get => new List<string>
            {
                "5min",
                "10min",
                "15min",
                "20min",
                "25min",
                "30min",
                "35min",
                "40min",
                "45min",
                "50min",
                "55min",
                "60min",
                "+60min"
            }; 
        }

        public CheckInDelay()
        {
            EstimatedArrivalTime = new ValidatableObject<string>();
            ReasonDelay = new ValidatableObject<string>();
            ReasonAbsence = new ValidatableObject<string>();

            EstimatedArrivalTime.Validations.Add(new ObjectIsNotNullRule<string>
            {
                ValidationMessage = AppResources.Calendar_Required_Field
            });
            ReasonDelay.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Calendar_Required_Field
            });
            ReasonAbsence.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Calendar_Required_Field
            });
        }

        public bool Validate()
        {
            // The non-short-circuit & validates both fields even when the first one fails, so both
            // can report their state at once.
            if (IsDelaySelected)
                return EstimatedArrivalTime.Validate() & ReasonDelay.Validate();
            
            // With neither option selected the result is false, so a report must choose one; for
            // an absence, only the absence reason is checked.
            return IsAbsenceSelected && ReasonAbsence.Validate();
        }
    }

    public static class CheckInDelayExtensions
    {
        /// <summary>
        /// Any state other than a selected delay, including neither flag set, produces a NO SHOW
        /// handover. Example: rank CP, check ABC, id 42, base MAD, estimate 15min, reason Traffic
        /// gives title "CHECK IN DELAY - CP ABC (42) (MAD)" and description "EST 15min - Traffic".
        /// </summary>
        public static WelsaLin.Domain.Handover.ValueObject.Handover ToHandoverEntity(this CheckInDelay origin, int crewId, string crewCheck, string crewRank, string crewBase)
        {
            if (!origin.IsDelaySelected)
                return new WelsaLin.Domain.Handover.ValueObject.Handover
                {
                    Title = $"NO SHOW - {crewRank} {crewCheck} ({crewId}) ({crewBase})",
                    Description = $"NO SHOW - {origin.ReasonAbsence.Value}",
                    CrewId = crewId
                };
            
            return new WelsaLin.Domain.Handover.ValueObject.Handover
            {
                Title = $"CHECK IN DELAY - {crewRank} {crewCheck} ({crewId}) ({crewBase})",
                Description = $"EST {origin.EstimatedArrivalTime.Value} - {origin.ReasonDelay.Value}",
                CrewId = crewId
            };
        }
    }
    
}
