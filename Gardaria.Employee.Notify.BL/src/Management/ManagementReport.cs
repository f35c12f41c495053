/*
 * Serves airports, reports, sub-reports, sections, field definitions and saved report data by
 * passing each call to a repository taken from the MvvmCross container. It also builds field
 * results for a report. GetReportFieldResults flattens the fields of every section and turns each
 * one into a FieldResult through CheckTypeValue. It can then write those values back into the
 * report's own fields through AssignDefaultValueToFields. A numeric text default may be stored as
 * a plain number or as a JSON-serialized Value, and both helpers read either form.
 */
namespace Gardaria.Employee.Notify.BL.Management
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using WelsaLin.CrossCutting.ComponentModel;
    using Gardaria.Employee.Notify.BL.IManagement;
    using MvvmCross;
    using MvvmCross.Logging;
    using Newtonsoft.Json;
    using Gardaria.Employee.Entities.DataModel;
    using Gardaria.Employee.Notify.DL.Filters;
    using Gardaria.Employee.Notify.DL.IRepository;
    using WelsaLin.Domain.Common.Services;
    using WelsaLin.Domain.Common.ValueObject;

    /// <summary>
    /// The Report management.
    /// </summary>
    public class ManagementReport : ManagementNotifyBase, IManagementReport
    {
        /// <summary>
        /// A role list equal to this value, like a blank one, lets CanBeAddedReportAsOptions accept
        /// any set of roles.
        /// </summary>
        private const string specialCase = "*";
        private const char seperatorOfRoles = ',';
        private readonly IMvxLog _log;
        private readonly IReportRepository _reportRepository;
        private readonly IAirportRepository _airportsRepository;
        private readonly IReportSectionRepository _reportSectionsRepository;
        private readonly IReportFieldsRepository _reportDefinitionRepository;
        private readonly IReportDataRepository _reportDataRepository;
        
        /// <summary>
        /// Every repository and the log are resolved once, here, so they must be registered in the
        /// container before an instance is created.
        /// </summary>
        public ManagementReport()
        {
            _log = Mvx.IoCProvider.Resolve<IMvxLog>();
            _reportRepository = Mvx.IoCProvider.Resolve<IReportRepository>();
            _airportsRepository = Mvx.IoCProvider.Resolve<IAirportRepository>();
            _reportDefinitionRepository = Mvx.IoCProvider.Resolve<IReportFieldsRepository>();
            _reportDataRepository = Mvx.IoCProvider.Resolve<IReportDataRepository>();
            _reportSectionsRepository = Mvx.IoCProvider.Resolve<IReportSectionRepository>();
        }

        /// <summary>
        /// The get airports.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<IEnumerable<Airport>> GetAirports()
        {
            OperationResult<IEnumerable<Airport>> result = await _airportsRepository.GetAirportsFromLocalAsync();

            // A failed local read gives an empty sequence instead of an exception, so callers
            // cannot tell a failure from having no airports.
            if (!result.IsSuccess)
            {
                return Enumerable.Empty<Airport>();
            }

            return result.Data;
        }        

        /// <summary>
        /// The get by id.
        /// </summary>
        /// <param name="id">
        /// The id to be searched.
        /// </param>
        /// <returns>
        /// The <see cref="Report"/>.
        /// </returns>
        public async Task<Report> GetById(string id)
        {
            // Only null or empty ids are rejected; an id made only of spaces is passed on to the
            // repository.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("Id is mandatory", nameof(id));
            }

            return await this._reportRepository.GetById(id);
        }

        /// <summary>
        /// The get.
        /// </summary>
        /// 
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<IEnumerable<Report>> Get(string userName = null, bool withFilter = true)
        {
            var reportOptions = this.GetReportOptions();
            reportOptions.IncludeSections = false;

            // With withFilter false the repository gets null instead of the Vibration filter,
            // which had sections turned off.
            return await this._reportRepository.Get(withFilter? reportOptions : null);
        }

        /// <summary>
        /// The get sections for Report.
        /// </summary>
        /// <param name="report">
        /// The report.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown when <paramref name="report"/> is null.
        /// </exception>
        public async Task<IEnumerable<FieldResult>> GetReportFieldResults(Report report, string parentId, bool setDefaults = true)
        {
            if (report is null)
            {
                throw new ArgumentNullException(nameof(report));
            }

            // The try covers building the query and the default-value pass only; later enumeration
            // by the caller runs outside it.
            return await Task.Run(async () =>
                {
                    try
                    {
                        // The query is deferred, so each enumeration, including the one in
                        // AssignDefaultValueToFields, runs CheckTypeValue again and makes new Guid
                        // ids.
                        var reportFields = report.Sections.SelectMany(c => c.Fields).Select(c => CheckTypeValue(c, parentId));

                        if (setDefaults)
                        {
                            AssignDefaultValueToFields(report, reportFields);
                        }

                        return reportFields;
                    }
                    catch (Exception e)
                    {
                        // After ProcessException handles the error, the caller receives null
                        // rather than an exception.
                        await ProcessException(e);
                        return null;
                    }
                    
                });           
        }


        /// <summary>
        /// The get sub reports.
        /// </summary>
        /// <param name="reportId">
        /// The report id.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<IEnumerable<Report>> GetSubReports(string reportId, bool isMedicalReport, bool includeSections = true)             
        {

            return await this._reportRepository.GetSubReports(reportId, isMedicalReport, includeSections);
        }


        /// <summary>
        /// The get report definition.
        /// </summary>
        /// <param name="reportId">
        /// The report id.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<IEnumerable<ReportField>> GetReportDefinition(string reportId)
        {
            return await this._reportDefinitionRepository.Get(reportId);
        }

        public Task Save(ReportData report)
        {
            return this._reportDataRepository.Save(report);
        }

        public async Task<IEnumerable<ReportSection>> GetSections(string reportId)
        {
            return await this._reportSectionsRepository.Get(reportId);
        }


		public async Task<IEnumerable<ReportSection>> GetSectionsByMatch(string reportId)
		{
            return await this._reportSectionsRepository.GetSimilars(reportId);
		}

		/// <summary>
		/// The get report options.
		/// </summary>
		/// <returns>The <see cref="ReportFilter"/>.</returns>
		public ReportFilter GetReportOptions()
        {
            // The collection initializer adds to the filter's existing ReportsAbleToGet
            // collection, and a new filter is built on each call.
            return new ReportFilter()
            {
                ReportsAbleToGet = { "Vibration" }
            };
        }

        private bool CanBeAddedReportAsOptions(IEnumerable<string> roleAndQualifications, string reportToCheck)
        {
            if (string.IsNullOrWhiteSpace(reportToCheck) || reportToCheck.Equals(specialCase))
            {
                return true;
            }

            // The entries are not trimmed, so for "Pilot, Crew" the second entry is " Crew" and a
            // role of "crew" does not match it, while "Pilot,Crew" does match.
            var reports = reportToCheck.Split(seperatorOfRoles);
            var intersect = reports.Intersect(roleAndQualifications, StringComparer.OrdinalIgnoreCase);

            if (intersect.Any())
            {
                return true;
            }

            return false;
        }

        private FieldResult CheckTypeValue(ReportField reportField, string id)
        {
            if (reportField is null)
            {
                _log.Warn("FieldResult CheckTypeValue(ReportField reportField): Param reportField is Null");
                return null;
            }

            var field = new FieldResult
            {
                Id = Guid.NewGuid().ToString(),
                IdField = reportField.Id,
                ResultId = id,
                Format = reportField.Format,
                JsonPath = reportField.JsonPath,
                IncidentTypeId = reportField.IncidentTypeId,
                DataType = reportField.DataType
            };

            // Numeric text defaults are turned from either stored form into a plain number string,
            // while other types copy DefaultValue unchanged.
            if (reportField.DataType.Equals(ReportFieldDataType.NumericText))
            {
                //Compatibility previous version
                Value value = null;

                try
                {
                    // A plain number such as "12" is not a JSON object, so deserializing it throws
                    // and the catch block handles it.
                    value = JsonConvert.DeserializeObject<Value>(reportField.DefaultValue);
                }
                catch (Exception e)
                {
                    if (double.TryParse(reportField.DefaultValue, out double numero))
                    {
                        // A non-zero number is rewritten into the report field as a serialized
                        // Value, so later reads take the JSON path; zero clears the stored default
                        // instead.
                        if(numero != 0)
                        {
                            value = new Value() { DefaultValue = numero };
                            reportField.DefaultValue = JsonConvert.SerializeObject(value);
                        }
                        else
                        {
                            reportField.DefaultValue = string.Empty;
                        }
                    }
                }

                // Value is null when the text is neither JSON nor a number, and also when it is
                // zero, so in those cases field.Value stays unset.
                if (value != null)
                {
                    field.Value = value.DefaultValue.ToString();
                }
            }
            else
            {
                field.Value = reportField.DefaultValue;
            }
         

            return field;
        }

        private static void AssignDefaultValueToFields(Report report, IEnumerable<FieldResult> fields)
        {
            // Fields are matched by Id, and when two share an Id, only the first one found is
            // updated.
            var allfields = report.Sections.SelectMany(s => s.Fields);

            foreach (var inputField in fields)
            {
                var field = allfields.FirstOrDefault(s => s.Id.Equals(inputField.IdField));

                if (field != null)
                {
                    // Subsection fields hold no value of their own and are skipped.
                    if(field.DataType != ReportFieldDataType.Subsection)
                    {
						if (field.DataType == ReportFieldDataType.NumericText)
						{
							bool validnumber = double.TryParse(inputField.Value, out double sameValue);

							var value = new Value();

							// Text that does not parse as a number is read as a serialized Value;
							// for null or empty text, TryParse fails and leaves sameValue at 0, so
							// the default becomes "0".
							if (!validnumber && !string.IsNullOrEmpty(inputField.Value))
							{
								// Compatibility with previous version
								value = JsonConvert.DeserializeObject<Value>(inputField.Value);
							}
							else
							{
								// A plain number is stored as its double string, for example
								// "12.5" stays "12.5" and "7" stays "7".
								value.DefaultValue=sameValue;
							}

							if (value != null)
							{
								field.DefaultValue = value.DefaultValue.ToString();
							}
						}
						else
						{
							field.DefaultValue = inputField.Value;
						}
					}

                }
            }
        }
    }
}
