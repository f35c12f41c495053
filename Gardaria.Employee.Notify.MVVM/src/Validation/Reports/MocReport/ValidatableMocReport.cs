/*
 * Validates a MOC report form in which the aircraft code, description and station each get their
 * own string validator, and attachments go through a file-picker validator with a five-item limit.
 * Validate copies the current report fields into the sub-validators and runs them. The Check
 * commands re-run a single field only while it is invalid, so a field already showing an error is
 * checked again when its command fires. HasValues tells whether any text field has been filled in.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MvvmCross.Commands;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.MVVM.Validation.FilePickerValidation;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.MVVM.Models.MocModels;
using Gardaria.Employee.Notify.MVVM.Validation.Reports.MocReport.ValidationRules;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.MocReport
{
    public class ValidatableMocReport : ValidatableObject<Notify.MVVM.Models.MocModels.MocReport>
    {
        private const string FillInfoMessage = "Please, fill the info";
        private const string MaxItemsMessage = "Maximum 5 attachments permitted. Delete to upload more.";
        private const string InvalidPlateMessage = "Please, check this info";

        public ValidatableObject<string> AircraftValidation { get; set; }
        public ValidatableObject<string> DescriptionValidation { get; set; }
        public ValidatableObject<string> StationValidation { get; set; }
        public FilePickerValidatableObject MocFileValidation { get; set; }

        /// <summary>
        /// Each access builds a new MvxCommand, so these getters return a different instance every
        /// time.
        /// </summary>
        public IMvxCommand CheckAircraftCommand => new MvxCommand(CheckAircraft);
        public IMvxCommand CheckDescriptionCommand => new MvxCommand(CheckDescription);
        public IMvxCommand CheckStationCommand => new MvxCommand(CheckStation);
        public IMvxCommand CheckMocFilesCommand => new MvxCommand(CheckMocFiles);

        public ValidatableMocReport(IEnumerable<Aircraft> list)
        {
            Value = new Models.MocModels.MocReport();
            AircraftValidation = new ValidatableObject<string>();
            DescriptionValidation = new ValidatableObject<string>();
            StationValidation = new ValidatableObject<string>();
            MocFileValidation = new FilePickerValidatableObject();

            AircraftValidation.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = FillInfoMessage });
            // The aircraft code must be non-empty and must equal an AircraftRegistrationId in the
            // list passed to the constructor.
            AircraftValidation.Validations.Add(new AircraftCodeExistRule<string> { ValidationMessage = InvalidPlateMessage, MasterAircraftList = list });
            
            StationValidation.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = FillInfoMessage });
            // Station is limited to 3 characters and Description, below, to 3200, with the limit
            // inserted into the localized message.
            StationValidation.Validations.Add(new OnChangeMaxLengthRule<string>(3) { ValidationMessage =  string.Format(AppResources.Validation_Error_Max_Length, 3)});
            
            DescriptionValidation.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = FillInfoMessage });
            DescriptionValidation.Validations.Add(new OnChangeMaxLengthRule<string>(3200) { ValidationMessage =  string.Format(AppResources.Validation_Error_Max_Length, 3200)});
            
            MocFileValidation.Value = new ObservableCollection<AttachmentFile>();
            // The five-item limit is held in CanAddItemRule and is applied through
            // CheckCanAddFiles in CheckMocFiles.
            MocFileValidation.CanAddItemRule =
                new CanAddItemFilePickerOnMaxItemsRule<ObservableCollection<AttachmentFile>>
                {
                    ValidationMessage = MaxItemsMessage,
                    MaxItemsCount = 5
                };
        }

        public override bool Validate()
        {
            // The sub-validators keep their own Value, so the report fields are copied in before
            // each run. Without this step they would validate stale text.
            AircraftValidation.Value = Value.AircraftCode;
            DescriptionValidation.Value = Value.Description;
            StationValidation.Value = Value.Station;
            
            // Each result is stored first so that all three validations run and show their
            // messages even when an earlier one fails. The attachment result is not part of the
            // returned value.
            var airCraftValidation = AircraftValidation.Validate();
            var descriptionValidation = DescriptionValidation.Validate();
            var stationValidation = StationValidation.Validate();
            
            MocFileValidation.Validate();

            return airCraftValidation & descriptionValidation & stationValidation;
        }

        public bool HasValues()
        {
            // Parking counts here even though no validator checks it, while attachments are not
            // considered.
            return !string.IsNullOrEmpty(Value.AircraftCode)
                   || !string.IsNullOrEmpty(Value.Description)
                   || !string.IsNullOrEmpty(Value.Parking)
                   || !string.IsNullOrEmpty(Value.Station);
        }

        private void CheckStation()
        {
            // Only a field that is currently invalid is validated again, and a valid field is left
            // alone until the next full Validate.
            if (StationValidation.IsValid) return;
            StationValidation.Value = Value.Station;
            StationValidation.Validate();
        }

        private void CheckDescription()
        {
            if (DescriptionValidation.IsValid) return;
            DescriptionValidation.Value = Value.Description;
            DescriptionValidation.Validate();
        }

        private void CheckAircraft()
        {
            if (AircraftValidation.IsValid) return;
            AircraftValidation.Value = Value.AircraftCode;
            AircraftValidation.Validate();
        }

        private void CheckMocFiles()
        {
            // Empties the collection MocFileValidation currently holds, then appends photos
            // followed by documents to Value.MocFiles and gives that collection to the validator
            // before running its checks.
            MocFileValidation.Value.Clear();
            foreach (var photo in Value.PhotoFiles)
                Value.MocFiles.Add(photo);

            foreach (var doc in Value.DocFiles)
                Value.MocFiles.Add(doc);

            MocFileValidation.Value = Value.MocFiles;
            MocFileValidation.Validate();
            MocFileValidation.CheckCanAddFiles();
        }
    }
}
