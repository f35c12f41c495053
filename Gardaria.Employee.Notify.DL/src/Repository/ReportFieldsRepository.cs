/*
 * Builds a fixed, in-memory catalogue of report form fields and returns them filtered by section.
 * Each public Get call first rebuilds the whole catalogue through CreateSectionFields and
 * GetSectionFields, stores it in the static _reportField, and then filters it by SectionId,
 * ignoring case. The catalogue covers an info banner, several vibration report sections, medical
 * notification, extension and discharge sections, a job accident section with its phone pop-up,
 * and a common illness section. List-type options, numeric limits and some defaults are stored as
 * JSON strings produced by SerializeObject. Because the list is rebuilt on every call, date
 * defaults and LastUpdateUtc values reflect the moment of the call, not process start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Resources;
using Value = Gardaria.Employee.Entities.DataModel.Value;
using Range = Gardaria.Employee.Entities.DataModel.Range;

namespace Gardaria.Employee.Notify.DL.Repository {
    /// <summary>
    /// Derives from BaseRepository&lt;ReportField&gt;, but both Get overloads read only the list
    /// that GetSectionFields builds in code. Callers therefore see the same definitions every time,
    /// apart from the time-based values.
    /// </summary>
    public class ReportFieldsRepository : BaseRepository<ReportField>, IReportFieldsRepository
    {
        private const double FloatingPontDefenition = 1.45;
        /// <summary>
        /// Static, so every instance shares one catalogue. It is null until the first Get call and
        /// is replaced wholesale on each later call; it is never edited in place.
        /// </summary>
        private static IEnumerable<ReportField> _reportField;

        /// <summary>
        /// Public so code outside the repository can find the flight control oscillation radio by a
        /// readable Id instead of a GUID. It is the Id of the VibrationObservations entry at Order
        /// 0.
        /// </summary>
        public const string IdVibrationsObservationsFlightControl = "Vibrations_Observations_FlightControl";
        /// <summary>
        /// Id of the hidden MultipleCheckBox at Order 1 in VibrationObservations. Like the constant
        /// above, it is public so outside code can address that entry directly.
        /// </summary>
        public const string IdVibrationsObservationsFlightControlOptions = "Vibrations_Observations_FlightControlOptions";

        /// <summary>
        /// Get ReportField by Section Id
        /// </summary>
        /// <param name="idSection"></param>
        /// <returns></returns>
        public async Task<IEnumerable<ReportField>> Get(string idSection)
        {
            // The rebuild must come before the filter. _reportField starts out null, so skipping
            // this step on the first call would make the Where below throw a
            // NullReferenceException.
            await CreateSectionFields();

            // Uses an ordinal, case-insensitive comparison, then sorts by Order. For example,
            // "vibrationapon" returns Thrust, Altitude, Turn and Airbrakes extension with Orders 0
            // to 3. A null idSection makes string.Equals return false for every entry, so the
            // result is empty. Every entry built here sets SectionId, so the instance Equals call
            // always has a receiver. The query is deferred and runs when the caller enumerates it.
            return _reportField.Where(c => c.SectionId.Equals(idSection, StringComparison.OrdinalIgnoreCase)).OrderBy(c => c.Order);
        }

        /// <summary>
        /// Get ReportField by IdSections
        /// </summary>
        /// <param name="idSections"></param>
        /// <returns></returns>
        public async Task<IEnumerable<ReportField>> Get(IEnumerable<string> idSections)
        {
            // Rebuilds the catalogue for the same reason as the single-section overload. Without
            // it, the first call would filter a null field.
            await CreateSectionFields();

            // No OrderBy is applied here, so entries come back in the order GetSectionFields added
            // them, not by Order. For example, asking for "JobAccident" and "SubReportPopUpPhones"
            // yields the JobAccident entries with Order 0 to 2, then the six phone entries, then
            // the JobAccident entries with Order 3 to 8. Callers that need the Order sequence must
            // sort the result themselves. The query is deferred, and idSections is scanned once
            // for each entry during enumeration.
            return _reportField.Where(c => idSections.Contains(c.SectionId, StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Converts option lists, ranges and default wrappers into the JSON strings held in
        /// OptionValues and DefaultValue. With Newtonsoft's default settings, a List&lt;string&gt;
        /// of "YES" and "NO" becomes the JSON array ["YES","NO"], and an object becomes a JSON
        /// object of its public properties. The class constraint limits T to reference types.
        /// </summary>
        private static string SerializeObject<T>(T objectToSerialize) where T : class
        {
            return JsonConvert.SerializeObject(objectToSerialize);
        }
        /// <summary>
        /// Refreshes the shared catalogue. Both Get overloads call it before reading _reportField.
        /// </summary>
        private static async Task CreateSectionFields()
        {
            // Replaces the whole reference rather than mutating the old list. A deferred query
            // already returned to a caller was bound to the earlier list when Where was called, so
            // it keeps reading that earlier list.
            _reportField = await GetSectionFields();
        }

        /// <summary>
        /// Creates a brand-new list on every call. Each entry gets a fresh DateTime.UtcNow for
        /// LastUpdateUtc, so two calls in a row produce entries with different timestamps. The
        /// method does no real asynchronous work; it wraps the finished list in a completed task at
        /// the end.
        /// </summary>
        private static async Task<List<ReportField>> GetSectionFields()
        {
            // The order of the Add calls below is the order Get(IEnumerable<string>) returns.
            // Within one section, only Get(string) re-sorts by Order.
            var result = new List<ReportField>();

            #region -- Info Section --

            // Order is int.MinValue, so OrderBy in Get(string) places this banner before any other
            // InfoSection entry, whatever Order those entries use. It is not mandatory and has no
            // options, so it only shows the resource text.
            result.Add(new ReportField
            {
                Id = Guid.Empty.ToString(),
                DataType = FieldsTypeEnum.FieldsMandatory,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = int.MinValue,
                Question = AppResources.HeadReport_FieldsMandatory,
                SectionId = "InfoSection",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            #endregion -- Info Section --

            #region -- Vibration Section General --

            // The default is the current UTC time, formatted with the format string held in
            // AppResources.DateTimeDefaultFormat. Because the catalogue is rebuilt per Get call,
            // the default is always the time of the latest call. JsonPath and Format are stored as
            // plain strings; nothing in this repository reads or interprets them.
            result.Add(new ReportField
            {
                Id = "af14007b-91ff-4fd2-8a4e-f3cc98b9466a",
                DataType = FieldsTypeEnum.Date,
                DefaultValue = DateTime.UtcNow.ToString(AppResources.DateTimeDefaultFormat),
                IsMandatory = true,
                HasHelp = false,
                Order = 0,
                Question = "Date",
                SectionId = "VibrationGeneral",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "OperationDate",
                Format = "VDate(XXXX)V"
            });

            // The range runs from 0 to 2147483647, which is int.MaxValue, so any non-negative
            // 32-bit integer is allowed. The Range object is serialized to JSON and stored in
            // OptionValues rather than in typed properties.
            result.Add(new ReportField
            {
                Id = "19b07050-d782-4c28-841b-258cfd83434c",
                DataType = FieldsTypeEnum.Integer,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 1,
                Question = "CP ID",
                SectionId = "VibrationGeneral",
                OptionValues = SerializeObject(new Range
                {
                    MinValue = 0,
                    MaxValue = 2147483647
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "CaptainCrewId",
                Format = "int"
            });

            // Uses the same settings as the CP ID entry, with its own Id, Order, Question and
            // JsonPath. Both are mandatory integers in the range 0 to int.MaxValue.
            result.Add(new ReportField
            {
                Id = "885ff7a2-5b28-46a8-a5e4-f3315239646d",
                DataType = FieldsTypeEnum.Integer,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 2,
                Question = "FO ID",
                SectionId = "VibrationGeneral",
                OptionValues = SerializeObject(new Range
                {
                    MinValue = 0,
                    MaxValue = 2147483647
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "FirstOfficerCrewId",
                Format = "int"

            });

            // The range caps the value at 9999, so at most four digits. Unlike the other integer
            // entries in this section, Format is "string", so the value is labelled as text even
            // though the DataType is Integer.
            result.Add(new ReportField
            {
                Id = "d8fa5b58-c585-4035-953c-35d81dd89f39",
                DataType = FieldsTypeEnum.Integer,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 3,
                Question = "FLT Nº",
                SectionId = "VibrationGeneral",
                OptionValues = SerializeObject(new Range
                {
                    MinValue = 0,
                    MaxValue = 9999
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "FlightNumber",
                Format = "string"

            });

            // The length limit of 10 appears twice: in MaxLength and in the "MaxLength" key of
            // Parameters. Changing one without the other leaves the two values different.
            // Parameters is typed dynamic, so each value keeps its own runtime type: booleans, a
            // string, an EntryType and an int.
            result.Add(new ReportField
            {
                Id = "6947d7c6-437d-46d7-88a5-f6e56c7a603b",
                DataType = FieldsTypeEnum.Alphanumeric,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 4,
                Question = "A/C ID",
                SectionId = "VibrationGeneral",
                OptionValues = string.Empty,
                MaxLength = 10,
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "AircraftRegistration",
                Format = "string",
                Parameters = new Dictionary<string, dynamic>()
                {
                    { "IsNextIconVisible", false },
                    { "IsCheckIconVisible", false },
                    { "PlaceholderText", "A/C ID" },
                    { "EntryTypeValue", EntryType.Text },
                    { "MaxLength", 10 }
                },
            });

            // First entry of VibrationFlightConditions. Order restarts at 0 for each section,
            // because Order only ranks entries within a section when Get(string) sorts them.
            result.Add(new ReportField
            {
                Id = "e0035482-bc77-4d6f-8f40-df9aaca29be5",
                DataType = FieldsTypeEnum.Integer,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 0,
                Question = "Gross weight",
                SectionId = "VibrationFlightConditions",
                OptionValues = SerializeObject(new Range
                {
                    MinValue = 0,
                    MaxValue = 2147483647
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "GrossWeight",
                Format = "int"
            });

            // Optional, like gross weight, with the same range from 0 to int.MaxValue. Only the
            // speed entry that follows is mandatory among these three numeric flight condition
            // entries.
            result.Add(new ReportField
            {
                Id = "d5292a41-5191-48a9-9720-87f39a6dd7f6",
                DataType = FieldsTypeEnum.Integer,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 1,
                Question = "ALT",
                SectionId = "VibrationFlightConditions",
                OptionValues = SerializeObject(new Range
                {
                    MinValue = 0,
                    MaxValue = 2147483647
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Alt",
                Format = "int"

            });

            // The only mandatory numeric entry in VibrationFlightConditions. It uses the same
            // unbounded non-negative range as the two entries before it.
            result.Add(new ReportField
            {
                Id = "330257e6-8099-4692-8dbd-c30f7aee908f",
                DataType = FieldsTypeEnum.Integer,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 2,
                Question = "Speed (IAS) (kts)",
                SectionId = "VibrationFlightConditions",
                OptionValues = SerializeObject(new Range
                {
                    MinValue = 0,
                    MaxValue = 2147483647
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Speed",
                Format = "int"

            });

            // A Title entry has no JsonPath or Format, so it carries no answer. It only supplies a
            // centered heading between the speed entry and the four engine parameter entries.
            result.Add(new ReportField
            {
                Id = "c5842a14-eb85-4c15-8c8f-6de499b937b4",
                DataType = FieldsTypeEnum.Title,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 3,
                Question = "Eng. Vibration parameters",
                SectionId = "VibrationFlightConditions",
                Aligment = Aligment.Center,
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow

            });

            // DataType is Integer, yet Format is "float", and the range bounds in the serialized
            // Range are fractional. DecimalValidation is passed on as an opaque string. The four
            // engine entries, #1.1 through #2.2, share all of these settings and differ only in
            // Id, Order, Question and JsonPath, so keeping them consistent means editing all four.
            result.Add(new ReportField
            {
                Id = "c9275fb2-336d-4088-ad46-219bdb40d79a",
                DataType = FieldsTypeEnum.Integer,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 4,
                Question = "#1.1",
                SectionId = "VibrationFlightConditions",
                DecimalValidation = "9,1",
                OptionValues = SerializeObject(new Range
                {
                    MinValue = -2147483646.55,
                    MaxValue = 2147483645.55
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Engine1VibrationParameter1",
                Format = "float"
            });

            // Second parameter of the first engine. Its settings are the same as #1.1.
            result.Add(new ReportField
            {
                Id = "e116ac9d-00d9-4533-8987-8b9ab43b82e5",
                DataType = FieldsTypeEnum.Integer,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 5,
                Question = "#1.2",
                SectionId = "VibrationFlightConditions",
                DecimalValidation = "9,1",
                OptionValues = SerializeObject(new Range
                {
                    MinValue = -2147483646.55,
                    MaxValue = 2147483645.55
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Engine1VibrationParameter2",
                Format = "float"
            });

            // First parameter of the second engine. Its settings are the same as the first
            // engine's entries.
            result.Add(new ReportField
            {
                Id = "6947faef-8361-4aba-9c45-d7f5ebe05c44",
                DataType = FieldsTypeEnum.Integer,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 6,
                Question = "#2.1",
                SectionId = "VibrationFlightConditions",
                DecimalValidation = "9,1",
                OptionValues = SerializeObject(new Range
                {
                    MinValue = -2147483646.55,
                    MaxValue = 2147483645.55
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Engine2VibrationParameter1",
                Format = "float"
            });

            // Last of the four engine entries. It ends the group at Order 7, just before the
            // flight phase list.
            result.Add(new ReportField
            {
                Id = "8e1d7d59-42ee-4eab-9ff1-85ccdc46733f",
                DataType = FieldsTypeEnum.Integer,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 7,
                Question = "#2.2",
                SectionId = "VibrationFlightConditions",
                DecimalValidation = "9,1",
                OptionValues = SerializeObject(new Range
                {
                    MinValue = -2147483646.55,
                    MaxValue = 2147483645.55
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Engine2VibrationParameter2",
                Format = "float"
            });

            // A PopupList entry whose choices are a four-element JSON array in OptionValues. It is
            // mandatory with an empty default, so nothing is preselected.
            result.Add(new ReportField
            {
                Id = "af300ef9-cb75-43d5-9446-ec26e70ae7d1",
                DataType = FieldsTypeEnum.PopupList,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 8,
                Question = "Flight Phase",
                SectionId = "VibrationFlightConditions",
                OptionValues = SerializeObject(new List<string>()
                {
                    "Climb",
                    "Cruise",
                    "Descent",
                    "Approach"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "FlightPhase",
                Format = "List<string>"

            });

            // The two choices are stored as the JSON array ["YES","NO"], while Format says "bool".
            // Converting the choice to a boolean is left to whatever consumes Format.
            result.Add(new ReportField
            {
                Id = "c3ca97e1-f7bc-4e0c-a42d-3ca48b5b4a22",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 9,
                Question = "Air turbulence",
                SectionId = "VibrationFlightConditions",
                OptionValues = SerializeObject(new List<string>()
                {
                    "YES",
                    "NO"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "AirTurbulence",
                Format ="bool"
            });

            // Same shape as the air turbulence entry, but its two options are "UP" and "DOWN"
            // instead of "YES" and "NO", still with Format "bool".
            result.Add(new ReportField
            {
                Id = "66221dab-d0cd-4ac5-ae83-a8c3de884459",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 10,
                Question = "L/G",
                SectionId = "VibrationFlightConditions",
                OptionValues = SerializeObject(new List<string>()
                {
                    "UP",
                    "DOWN"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Lg",
                Format = "bool"

            });

            // A mandatory radio with five literal options, and Format "string", so the chosen
            // label itself is the value. It is the last entry of VibrationFlightConditions, at
            // Order 11.
            result.Add(new ReportField
            {
                Id = "fcf58c54-d234-4c1d-994d-e7c34bea1aa5",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 11,
                Question = "SLAT / FLAP position",
                SectionId = "VibrationFlightConditions",
                OptionValues = SerializeObject(new List<string>()
                {
                    "0",
                    "1",
                    "2",
                    "3",
                    "FULL"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "SlatFlapPosition",
                Format = "string"

            });

            // Takes its Id from the public constant. Its question and its Yes/No options come from
            // AppResources, so they follow the resource culture. The other YES/NO radios in the
            // vibration sections use fixed English literals instead.
            result.Add(new ReportField
            {
                Id = IdVibrationsObservationsFlightControl,
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 0,
                Question = AppResources.Vibration_Observations_FlightControlQuestion,
                SectionId = "VibrationObservations",
                OptionValues = SerializeObject(new List<string>()
                {
                    AppResources.Yes,
                    AppResources.No
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "FlightControlOscillation",
                Format = "bool"

            });

            // The only entry in the catalogue that sets IsVisible, here to false. Its Id is the
            // public options constant, so outside code can locate it directly. The default text
            // comes from AppResources.Choose_Eng, and the five control surface options are also
            // resource strings.
            result.Add(new ReportField
            {
                Id = IdVibrationsObservationsFlightControlOptions,
                DataType = FieldsTypeEnum.MultipleCheckBox,
                DefaultValue = AppResources.Choose_Eng,
                IsMandatory = false,
                IsVisible = false,
                HasHelp = false,
                Order = 1,
                Question = AppResources.Vibration_Observations_FlightControlOptionsQuestion,
                SectionId = "VibrationObservations",
                OptionValues = SerializeObject(new List<string>()
                {
                    AppResources.Vibration_Observations_FlightControlOptionsRudder,
                    AppResources.Vibration_Observations_FlightControlOptionsAileronRH,
                    AppResources.Vibration_Observations_FlightControlOptionsAileronLH,
                    AppResources.Vibration_Observations_FlightControlOptionsElevatorRH,
                    AppResources.Vibration_Observations_FlightControlOptionsElevatorLH
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "FlightControlOscillationOn",
                Format = "List<string>"

            });

            // A mandatory MultipleCheckBox whose four area names are serialized as a JSON array.
            // Format "List<string>" matches that array shape.
            result.Add(new ReportField
            {
                Id = "d8de70f3-7cb0-4037-ac02-50a214726452",
                DataType = FieldsTypeEnum.MultipleCheckBox,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 2,
                Question = "Affected area",
                SectionId = "VibrationObservations",
                OptionValues = SerializeObject(new List<string>()
                {
                    "Cockpit",
                    "FWD Cabin",
                    "MID Cabin",
                    "AFT Cabin"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "AffectedArea",
                Format = "List<string>"

            });

            // Follows the same pattern as the A/C ID entry, with the limit of 50 repeated in
            // MaxLength and in Parameters. The placeholder text repeats the question.
            result.Add(new ReportField
            {
                Id = "d588317f-2833-4af3-853e-5d0ce44980d8",
                DataType = FieldsTypeEnum.Alphanumeric,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 3,
                Question = "Specific location",
                SectionId = "VibrationObservations",
                OptionValues = string.Empty,
                MaxLength = 50,
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "AffectedAreaSpecificLocation",
                Format = "string",
                Parameters = new Dictionary<string, dynamic>()
                {
                    { "IsNextIconVisible", false },
                    { "IsCheckIconVisible", false },
                    { "PlaceholderText", "Specific location" },
                    { "EntryTypeValue", EntryType.Text },
                    { "MaxLength", 50 }
                },
            });

            // The only literal YES/NO radio here with a non-empty default; it is the string
            // "False" rather than one of the two option labels. It is also mandatory, unlike the
            // rumbling noise entry that follows.
            result.Add(new ReportField
            {
                Id = "5f316280-8cc1-4dad-a4d5-3fedd2137c1d",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = "False",
                IsMandatory = true,
                HasHelp = false,
                Order = 4,
                Question = "Noise (But not rumbling)",
                SectionId = "VibrationObservations",
                OptionValues = SerializeObject(new List<string>()
                {
                    "YES",
                    "NO"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Noise",
                Format = "bool"

            });

            // An optional YES/NO radio with an empty default. Apart from that, its settings mirror
            // the noise entry above.
            result.Add(new ReportField
            {
                Id = "aae4cd41-f4fa-4f16-af2e-008767bd6d9c",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 5,
                Question = "Rumbling noise",
                SectionId = "VibrationObservations",
                OptionValues = SerializeObject(new List<string>()
                {
                    "YES",
                    "NO"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "RumblingNoise",
                Format = "bool"

            });

            // A mandatory three-choice radio with Format "string", so the chosen label is the
            // value.
            result.Add(new ReportField
            {
                Id = "6097ba7d-1c12-4483-81cc-eb5776865775",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 6,
                Question = "Vibration intensity",
                SectionId = "VibrationObservations",
                OptionValues = SerializeObject(new List<string>()
                {
                    "Light",
                    "Moderate",
                    "Strong"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "VibrationIntensity",
                Format = "string"

            });

            // The last VibrationObservations entry, at Order 7. It is mandatory, with three
            // literal choices.
            result.Add(new ReportField
            {
                Id = "e17f0ac9-0887-4ff3-8f50-d68640ba8324",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 7,
                Question = "Vibration felt",
                SectionId = "VibrationObservations",
                OptionValues = SerializeObject(new List<string>()
                {
                    "Laterally",
                    "Vertically",
                    "Unknown"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "VibrationFelt",
                Format = "string"

            });

            // First of four optional YES/NO radios in VibrationAPOn, at Orders 0 to 3. They share
            // every setting except Id, Order, Question and JsonPath.
            result.Add(new ReportField
            {
                Id = "c4905f92-09a7-469a-bb80-4d3d74926163",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 0,
                Question = "Thrust",
                SectionId = "VibrationAPOn",
                OptionValues = SerializeObject(new List<string>()
                {
                    "YES",
                    "NO"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Thrust",
                Format = "bool"

            });

            // Second VibrationAPOn radio. Its settings are the same as the thrust entry.
            result.Add(new ReportField
            {
                Id = "6b978762-46a8-4fe0-bdca-854ed51d3b6d",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 1,
                Question = "Altitude",
                SectionId = "VibrationAPOn",
                OptionValues = SerializeObject(new List<string>()
                {
                    "YES",
                    "NO"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Altitude",
                Format = "bool"

            });

            // Third VibrationAPOn radio. Its settings are the same as the thrust entry.
            result.Add(new ReportField
            {
                Id = "4db27daf-e66b-4f19-95a5-3b61559767c2",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 2,
                Question = "Turn",
                SectionId = "VibrationAPOn",
                OptionValues = SerializeObject(new List<string>()
                {
                    "YES",
                    "NO"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Turn",
                Format = "bool"

            });

            // Last VibrationAPOn radio, at Order 3.
            result.Add(new ReportField
            {
                Id = "fb5ed5ee-4c78-47ef-9f64-1e002bef104f",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 3,
                Question = "Airbrakes extension",
                SectionId = "VibrationAPOn",
                OptionValues = SerializeObject(new List<string>()
                {
                    "YES",
                    "NO"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "AirbrakesExtension",
                Format = "bool"

            });

            // VibrationAPOff opens with three Title entries at Orders 0 to 2. They carry
            // instructional text only, and no JsonPath. The answerable radios follow at Orders 3
            // to 5.
            result.Add(new ReportField
            {
                Id = "52b0913e-84e2-405e-aa8b-b1b3b66fd89d",
                DataType = FieldsTypeEnum.Title,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 0,
                Question = "Parameters change (AO OFF, FD’s ON) that has an affect on vibrations and/or noise.",
                SectionId = "VibrationAPOff",
                Aligment = Aligment.Center,
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // Second instructional Title. Its long Question string is shown as a centered heading
            // and holds no answer.
            result.Add(new ReportField
            {
                Id = "52b0913e-84e2-405e-aa8b-ccccb66fd89d",
                DataType = FieldsTypeEnum.Title,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 1,
                Question = "If permited by time and flight control inputs (with AP OFF, which is not permitted in RVSM airspace during level flight or during altitude capture of the cleared FL.) to identify the source of vibrations. The flight control inputs must be small and smooth and applied on:",
                SectionId = "VibrationAPOff",
                Aligment = Aligment.Center,
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // The Question contains an embedded "\n", so the text has two lines, each starting
            // with a middle dot.
            result.Add(new ReportField
            {
                Id = "52b0913e-84e2-405e-aa8b-aaaab66fd89d",
                DataType = FieldsTypeEnum.Title,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 2,
                Question = "· The sidestock for pitch and roll to obey FD orders.\n· The rudder trim(+/ -1.5º MAX) for yaw.Do not use the rudders pedals.",
                SectionId = "VibrationAPOff",
                Aligment = Aligment.Center,
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // First answerable VibrationAPOff entry, at Order 3. It is an optional YES/NO radio
            // with Format "bool".
            result.Add(new ReportField
            {
                Id = "74d7fcbf-f57d-40ec-8d8b-5148d42c9541",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 3,
                Question = "Pitch",
                SectionId = "VibrationAPOff",
                OptionValues = SerializeObject(new List<string>()
                {
                    "YES",
                    "NO"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Pitch",
                Format = "bool"
            });

            // Same settings as the pitch entry, at Order 4.
            result.Add(new ReportField
            {
                Id = "094346da-d225-4b3c-b48c-c047de1f8026",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 4,
                Question = "Yaw",
                SectionId = "VibrationAPOff",
                OptionValues = SerializeObject(new List<string>()
                {
                    "YES",
                    "NO"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Yaw",
                Format = "bool"

            });

            // Same settings as the pitch entry. It is the last VibrationAPOff entry, at Order 5.
            result.Add(new ReportField
            {
                Id = "a2b9c8ac-3c87-4648-ab33-c79a3eea5058",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 5,
                Question = "Roll",
                SectionId = "VibrationAPOff",
                OptionValues = SerializeObject(new List<string>()
                {
                    "YES",
                    "NO"
                }),
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Roll",
                Format = "bool"

            });

            // HasHelp is true while HasButtonHelp is false, and HelpDescription holds readable
            // example text. The JobAccident entries further down set HasButtonHelp to true and
            // store an image file name in HelpDescription instead. The limit of 200 appears in
            // both MaxLength and Parameters.
            result.Add(new ReportField
            {
                Id = "e7fb916d-02c9-49d6-8b5f-3c4c31dd8de2",
                DataType = FieldsTypeEnum.Alphanumeric,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = true,
                HasButtonHelp = false,
                HelpDescription = "E.g: frequency, source, noise, speed change effect, vibrations stop at end of climb, vibrations start at start of descent, AP Status...",
                Order = 0,
                Question = "General crew comments",
                SectionId = "VibrationLastSection",
                OptionValues = string.Empty,
                MaxLength = 200,
                LastUpdateUtc = DateTime.UtcNow,
                JsonPath = "Comments",
                Format = "string",
                Parameters = new Dictionary<string, dynamic>()
                {
                    { "IsNextIconVisible", false },
                    { "IsCheckIconVisible", false },
                    { "PlaceholderText", "General crew comments" },
                    { "EntryTypeValue", EntryType.Text },
                    { "MaxLength", 200 }
                },
            });

            #endregion -- Vibration Section --

            #region -- AllFieldsMantatoryMedicalNotification --

            // The only entry of AllFieldsMantatoryMedicalNotification. It is a FieldsMandatory
            // banner whose text comes from AppResources, like the InfoSection entry.
            result.Add(new ReportField
            {
                Id = "1a751d3a-4a4c-4ad8-9024-3246b5bbfbaf",
                DataType = FieldsTypeEnum.FieldsMandatory,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 0,
                Question = AppResources.AllFieldsAreMandatory,
                SectionId = "AllFieldsMantatoryMedicalNotification",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            #endregion --AllFieldsMantatoryMedicalNotification Section --

            #region -- MedicalNotification Section --

            // Mandatory date entry, defaulting to the current UTC time in the resource format.
            // Unlike the vibration date entry, it has no JsonPath or Format.
            result.Add(new ReportField
            {
                Id = "24610dac-4923-49cb-b93d-e28fca9ce151",
                DataType = FieldsTypeEnum.Date,
                DefaultValue = DateTime.UtcNow.ToString(AppResources.DateTimeDefaultFormat),
                IsMandatory = true,
                HasHelp = false,
                Order = 0,
                Question = AppResources.DateStartDown,
                SectionId = "MedicalNotification",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // The default is AppResources.Yes, the same string as the first option, so the
            // preselected value matches one of the choices. Format is "int", although the options
            // are text labels.
            result.Add(new ReportField
            {
                Id = "450dc707-75a3-42b3-a395-9b5d23387562",
                DataType = FieldsTypeEnum.Radio,
                DefaultValue = AppResources.Yes,
                IsMandatory = true,
                HasHelp = false,
                Order = 1,
                Question = AppResources.Is24HDown,
                SectionId = "MedicalNotification",
                OptionValues = SerializeObject(new List<string>()
                {
                    AppResources.Yes,
                    AppResources.No
                }),
                LastUpdateUtc = DateTime.UtcNow,
                Format = "int"
            });

            // DefaultValue is not a plain string. It is the JSON of a Value object whose
            // DefaultValue is 1, which falls inside the serialized range of 1 to 365. Blocked is
            // set only here among the medical entries.
            result.Add(new ReportField
            {
                Id = "ebc35346-7d47-486d-88f7-ca3bc3850472",
                DataType = FieldsTypeEnum.Integer,
                DefaultValue = SerializeObject(new Value
                {
                    DefaultValue = 1
                }),
                IsMandatory = true,
                HasHelp = false,
                Order = 2,
                Question = AppResources.DaysOfDownExpected,
                SectionId = "MedicalNotification",
                OptionValues = SerializeObject(new Range
                {
                    MinValue = 1,
                    MaxValue = 365
                }),
                LastUpdateUtc = DateTime.UtcNow,
                Blocked = true,
                Format = "int"
            });

            // A Title entry that heads the summary. Its two Label entries follow at Orders 4 and
            // 5.
            result.Add(new ReportField
            {
                Id = "2e490184-6714-4bc9-adfd-5420fb8c05f5",
                DataType = FieldsTypeEnum.Title,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 3,
                Question = AppResources.Resum,
                SectionId = "MedicalNotification",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // A Label whose Question reuses the DateStartDown resource already used as the
            // question of the date entry at Order 0.
            result.Add(new ReportField
            {
                Id = "f6ba956e-1a2f-4dda-becf-7f0db16bc96b",
                DataType = FieldsTypeEnum.Label,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 4,
                Question = AppResources.DateStartDown,
                SectionId = "MedicalNotification",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // The second summary Label. It pairs with the previous one to show the start date and
            // the expected recovery date.
            result.Add(new ReportField
            {
                Id = "49661a35-ce46-4f49-9123-48097601a67c",
                DataType = FieldsTypeEnum.Label,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 5,
                Question = AppResources.ExpectedRecuperationDate,
                SectionId = "MedicalNotification",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            #endregion -- MedicalNotification Section --

            #region -- MedicalExtension Section --

            // MedicalExtension holds two summary blocks, each a right-aligned Title followed by
            // two Labels. The only input sits between them, at Order 3.
            result.Add(new ReportField
            {
                Id = "bac5a64f-85c8-4da2-9cb0-28d535cb0924",
                DataType = FieldsTypeEnum.Title,
                Aligment = Aligment.Right,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 0,
                Question = AppResources.ResumActualDown,
                SectionId = "MedicalExtension",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // First Label of the current summary block. It reuses the DateStartDown resource.
            result.Add(new ReportField
            {
                Id = "ec79f8c5-1fd3-4afd-862e-c4b139e9c70b",
                DataType = FieldsTypeEnum.Label,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 1,
                Question = AppResources.DateStartDown,
                SectionId = "MedicalExtension",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // Second Label of the current summary block. It reuses the ExpectedRecuperationDate
            // resource.
            result.Add(new ReportField
            {
                Id = "a53334f4-7609-4a6d-9d6a-a459bd346675",
                DataType = FieldsTypeEnum.Label,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 2,
                Question = AppResources.ExpectedRecuperationDate,
                SectionId = "MedicalExtension",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // Asks the same resource question as the MedicalNotification day count and uses the
            // same serialized range of 1 to 365. Here the wrapped default is 0 and Blocked is not
            // set.
            result.Add(new ReportField
            {
                Id = "23bb8696-28fc-40ec-a783-15e4b88c3d26",
                DataType = FieldsTypeEnum.Integer,
                DefaultValue = SerializeObject(new Value
                {
                    DefaultValue = 0
                }),
                IsMandatory = true,
                HasHelp = false,
                Order = 3,
                Question = AppResources.DaysOfDownExpected,
                SectionId = "MedicalExtension",
                OptionValues = SerializeObject(new Range
                {
                    MinValue = 1,
                    MaxValue = 365
                }),
                LastUpdateUtc = DateTime.UtcNow,
                Format = "int"
            });

            // Heading of the second summary block, right-aligned like the first, with its own
            // resource text.
            result.Add(new ReportField
            {
                Id = "57e78a79-54eb-4b7b-95c1-37e430b5bcfd",
                DataType = FieldsTypeEnum.Title,
                Aligment = Aligment.Right,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 4,
                Question = AppResources.ResumModifiedDown,
                SectionId = "MedicalExtension",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // Same resource as the first block's start date Label, under the second heading.
            result.Add(new ReportField
            {
                Id = "38a98943-d52c-4a1b-8aa3-efb0594b64fa",
                DataType = FieldsTypeEnum.Label,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 5,
                Question = AppResources.DateStartDown,
                SectionId = "MedicalExtension",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // Closes MedicalExtension at Order 6, mirroring the first block's recovery date Label.
            result.Add(new ReportField
            {
                Id = "f4a221f4-439d-47dc-aff4-362da276506c",
                DataType = FieldsTypeEnum.Label,
                DefaultValue = string.Empty,
                IsMandatory = false,
                HasHelp = false,
                Order = 6,
                Question = AppResources.ExpectedRecuperationDate,
                SectionId = "MedicalExtension",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            #endregion -- MedicalExtension Section --

            #region -- MedicalDischargeNotification Section --

            // MedicalDischargeNotification runs a summary block, a date input, then a second
            // summary block. Every entry in it is marked mandatory, including the Titles and
            // Labels.
            result.Add(new ReportField
            {
                Id = "b7a7ecf7-a0dc-44e1-8ace-c6efc02acaa7",
                DataType = FieldsTypeEnum.Title,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 0,
                Question = AppResources.ResumActualDown,
                SectionId = "MedicalDischargeNotification",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // Label under the first heading, reusing the DateStartDown resource.
            result.Add(new ReportField
            {
                Id = "245ee930-be94-4c7d-828c-38ef15eafe58",
                DataType = FieldsTypeEnum.Label,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 1,
                Question = AppResources.DateStartDown,
                SectionId = "MedicalDischargeNotification",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // Label showing the expected recovery date text under the first heading.
            result.Add(new ReportField
            {
                Id = "229e6559-7dee-4afd-b61a-a256bcdaf958",
                DataType = FieldsTypeEnum.Label,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 2,
                Question = AppResources.ExpectedRecuperationDate,
                SectionId = "MedicalDischargeNotification",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // The only input in this section. Unlike the other date entries in the catalogue, its
            // default is empty rather than the current time, so no date is prefilled.
            result.Add(new ReportField
            {
                Id = "564eb9ab-20f3-4c26-9522-0f3e713a4b91",
                DataType = FieldsTypeEnum.Date,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 3,
                Question = AppResources.ExpectedRecuperationDate,
                SectionId = "MedicalDischargeNotification",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });


            // Heading of the second summary block in this section.
            result.Add(new ReportField
            {
                Id = "9b9ac281-d1c1-42c7-850c-7bf8731d25c6",
                DataType = FieldsTypeEnum.Title,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 4,
                Question = AppResources.Resum,
                SectionId = "MedicalDischargeNotification",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // Start date Label in the second block, reusing DateStartDown.
            result.Add(new ReportField
            {
                Id = "7421cb7e-fcf6-40fd-9177-a361f43b75c1",
                DataType = FieldsTypeEnum.Label,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 5,
                Question = AppResources.DateStartDown,
                SectionId = "MedicalDischargeNotification",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // Uses the DefinitiveDateRecuperation resource instead of ExpectedRecuperationDate, so
            // the final Label differs from the first block.
            result.Add(new ReportField
            {
                Id = "c11225b4-201a-44c8-a74e-9bb1246a1178",
                DataType = FieldsTypeEnum.Label,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 6,
                Question = AppResources.DefinitiveDateRecuperation,
                SectionId = "MedicalDischargeNotification",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            #endregion -- MedicalDischargeNotification Section --

            #region -- SubReportPopUpWork height --

            // First JobAccident entry, a centered FieldsMandatory banner with resource text.
            result.Add(new ReportField
            {
                Id = "91f3e06c-3a5e-4207-be5e-83b824cf398f",
                DataType = FieldsTypeEnum.FieldsMandatory,
                Aligment = Aligment.Center,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 0,
                Question = AppResources.OnlySpanishContract,
                SectionId = "JobAccident",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // HasHelp and HasButtonHelp are both true here, and HelpDescription holds an image
            // file name rather than help text.
            result.Add(new ReportField
            {
                Id = "cd5cc706-e83c-4846-8c87-248431d77593",
                DataType = FieldsTypeEnum.Title,
                Aligment = Aligment.Center,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = true,
                HasButtonHelp = true,
                HelpDescription = "AccidenteLaboral.jpg",
                Order = 1,
                Question = AppResources.JobAccidentInWorkTime,
                SectionId = "JobAccident",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // A SubReportPopUp whose OptionValues is "SubReportPopUpPhones", the SectionId of the
            // six entries added next. The two are linked only by this string, so renaming either
            // side means changing the other as well.
            result.Add(new ReportField
            {
                Id = "27d5f8bf-22c8-42da-9666-41cfeba14395",
                DataType = FieldsTypeEnum.SubReportPopUp,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 2,
                Question = AppResources.CallPRL,
                SectionId = "JobAccident",
                OptionValues = "SubReportPopUpPhones",
                LastUpdateUtc = DateTime.UtcNow
            });


            // SubReportPopUpPhones alternates a centered Title with a HeadReport entry, at Orders
            // 1 to 6. The Title entries do not set OptionValues, so that property keeps whatever
            // default ReportField gives it.
            result.Add(new ReportField
            {
                Id = "5650b72d-d8ae-4508-a1a2-b1a347e7fdfb",
                DataType = FieldsTypeEnum.Title,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Aligment = Aligment.Center,
                Order = 1,
                Question = "Tel. PRL opción 1",
                SectionId = "SubReportPopUpPhones",
                LastUpdateUtc = DateTime.UtcNow
            });

            // A HeadReport entry whose OptionValues is the key "NumPrivateClinic". The JobAccident
            // entry at Order 4 further down uses the same key.
            result.Add(new ReportField
            {
                Id = "5650b72d-d8ae-4508-a1a2-b1a347e7fdfb",
                DataType = FieldsTypeEnum.HeadReport,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 2,
                Question = "Llamar: ",
                SectionId = "SubReportPopUpPhones",
                OptionValues = "NumPrivateClinic",
                LastUpdateUtc = DateTime.UtcNow
            });

            // Second option heading in the phone pop-up, at Order 3.
            result.Add(new ReportField
            {
                Id = "5650b72d-d8ae-4508-a1a2-b1a347e7fdfb",
                DataType = FieldsTypeEnum.Title,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Aligment = Aligment.Center,
                Order = 3,
                Question = "Tel. PRL opción 2",
                SectionId = "SubReportPopUpPhones",
                LastUpdateUtc = DateTime.UtcNow
            });

            // Uses the key "NumPRL2" in OptionValues, following the second option heading.
            result.Add(new ReportField
            {
                Id = "5650b72d-d8ae-4508-a1a2-b1a347e7fdfb111111122222",
                DataType = FieldsTypeEnum.HeadReport,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 4,
                Question = "Llamar: ",
                SectionId = "SubReportPopUpPhones",
                OptionValues = "NumPRL2",
                LastUpdateUtc = DateTime.UtcNow
            });

            // Third option heading in the phone pop-up, at Order 5.
            result.Add(new ReportField
            {
                Id = "5650b72d-d8ae-4508-a1a2-b1a347e7fdfb",
                DataType = FieldsTypeEnum.Title,
                Aligment = Aligment.Center,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 5,
                Question = "Tel. PRL opción 3",
                SectionId = "SubReportPopUpPhones",
                LastUpdateUtc = DateTime.UtcNow
            });

            // Uses the key "NumPRL3" and ends the phone pop-up at Order 6.
            result.Add(new ReportField
            {
                Id = "5650b72d-d8ae-4508-a1a2-b1a347e7fdf33333333b",
                DataType = FieldsTypeEnum.HeadReport,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 6,
                Question = "Llamar: ",
                SectionId = "SubReportPopUpPhones",
                OptionValues = "NumPRL3",
                LastUpdateUtc = DateTime.UtcNow
            });


            // JobAccident continues at Order 3. It is added after the pop-up entries, so
            // Get(string) puts it right after the pop-up trigger, while Get(IEnumerable<string>)
            // returns it after all six phone entries. It shows its own image help file, like the
            // in-work-time Title.
            result.Add(new ReportField
            {
                Id = "aa2e874e-9af4-473f-96ed-63015b891b42",
                DataType = FieldsTypeEnum.Title,
                DefaultValue = string.Empty,
                Aligment = Aligment.Center,
                IsMandatory = true,
                HasHelp = true,
                HasButtonHelp = true,
                HelpDescription = "AccidenteFueraLaboral.jpg",
                Order = 3,
                Question = AppResources.JobAccidentOutOfWorkTime,
                SectionId = "JobAccident",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // A HeadReport entry carrying the "NumPrivateClinic" key, the same key as the first
            // phone option in the pop-up.
            result.Add(new ReportField
            {
                Id = "5650b72d-d8ae-4508-a1a2-b1a347e7fdfb",
                DataType = FieldsTypeEnum.HeadReport,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 4,
                Question = AppResources.CallPrivateClinic,
                SectionId = "JobAccident",
                OptionValues = "NumPrivateClinic",
                LastUpdateUtc = DateTime.UtcNow
            });

            // A centered Title that introduces the three country-specific HeadReport entries at
            // Orders 6 to 8.
            result.Add(new ReportField
            {
                Id = "8b4931fb-1e85-4e67-845a-ea820b829dcb",
                DataType = FieldsTypeEnum.Title,
                Aligment = Aligment.Center,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 5,
                Question = AppResources.RequestReportAssistanceToCrewControl,
                SectionId = "JobAccident",
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // First of three HeadReport entries that differ only in Id, Order, resource question
            // and OptionValues key.
            result.Add(new ReportField
            {
                Id = "1fd75ba0-e641-4cd6-a26a-14e1eb63c163",
                DataType = FieldsTypeEnum.HeadReport,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 6,
                Question = AppResources.CallFromSpain,
                SectionId = "JobAccident",
                OptionValues = "NumFromSpain",
                LastUpdateUtc = DateTime.UtcNow
            });

            // Second country entry, with the key "NumFromFrance".
            result.Add(new ReportField
            {
                Id = "6f55fea9-d4bd-489a-813a-603c6faf466c",
                DataType = FieldsTypeEnum.HeadReport,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 7,
                Question = AppResources.CallFromFrance,
                SectionId = "JobAccident",
                OptionValues = "NumFromFrance",
                LastUpdateUtc = DateTime.UtcNow
            });

            // Last JobAccident entry, at Order 8, with the key "NumFromItaly".
            result.Add(new ReportField
            {
                Id = "3eb1e05f-ff72-473b-898a-914d829d40b1",
                DataType = FieldsTypeEnum.HeadReport,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 8,
                Question = AppResources.CallFromItaly,
                SectionId = "JobAccident",
                OptionValues = "NumFromItaly",
                LastUpdateUtc = DateTime.UtcNow
            });

            #endregion -- SubReportPopUpWork --


            // CommonIllSection uses readable string Ids instead of GUID strings. It is also the
            // only FieldsMandatory banner marked mandatory with image button help.
            result.Add(new ReportField()
            {
                Id = "CommonIllCallMicroLabel",
                DataType = FieldsTypeEnum.FieldsMandatory,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = true,
                HasButtonHelp = true,
                HelpDescription = "CommonDisease.jpg",
                Order = 0,
                Question = AppResources.CommonIllDescription,
                SectionId = "CommonIllSection",
                Aligment = Aligment.Center,
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // A centered Title whose Spanish text is a literal, not an AppResources lookup. It
            // does not change with the resource culture.
            result.Add(new ReportField()
            {
                Id = "CommonIllCallLabel",
                DataType = FieldsTypeEnum.Title,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 1,
                Question = "Si tienes alguna duda en relación a la baja médica, puedes llamar a:",
                SectionId = "CommonIllSection",
                Aligment = Aligment.Center,
                OptionValues = string.Empty,
                LastUpdateUtc = DateTime.UtcNow
            });

            // The last catalogue entry. Its HeadReport key is "NumQueriesPRL", and its question
            // reuses the CallPRL resource from the JobAccident pop-up trigger.
            result.Add(new ReportField()
            {
                Id = "CommonIllCallButton",
                DataType = FieldsTypeEnum.HeadReport,
                DefaultValue = string.Empty,
                IsMandatory = true,
                HasHelp = false,
                Order = 2,
                Question = AppResources.CallPRL,
                SectionId = "CommonIllSection",
                OptionValues = "NumQueriesPRL",
                LastUpdateUtc = DateTime.UtcNow
            });

            // Task.FromResult returns an already completed task, so the await finishes at once and
            // CreateSectionFields gets the list synchronously.
            return await Task.FromResult(result);
        }
    }
}
