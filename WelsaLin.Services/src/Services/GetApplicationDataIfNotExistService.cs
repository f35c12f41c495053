/*
 * Makes sure each kind of reference data is present locally: airports, aircraft, bases, rank
 * types, flight report questions and configuration, check sections and the crew's qualification
 * card. Each loader goes to the API only when the local read fails or comes back empty.
 * ExecuteAsync runs all ten loaders concurrently. Each loader touches only its own repository
 * field and refresher field. When the API fails or returns nothing, the loader still saves an
 * empty value. It then calls its refresher's StartCronIfNeededAndForget without awaiting it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.CabinAnnualRouteCheck.Services;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using WelsaLin.Domain.CabinCrewImprovementCheck.Services;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.Domain.FlightReport.Services;
using WelsaLin.Domain.FlightReport.ValueObject;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;
using WelsaLin.Domain.LineCheck.Services;
using WelsaLin.Domain.LineCheck.ValueObject;
using WelsaLin.Domain.Permissions.ValueObject;
using WelsaLin.Domain.QualificationCard.Services;
using WelsaLin.Services.CronServices.Refreshers;

namespace WelsaLin.Services.Services
{
    public class GetApplicationDataIfNotExistService
    {
        /// <summary>
        /// Each repository field is paired with a refresher cron service for the same data. A
        /// loader calls its refresher only after the API path produced nothing usable.
        /// </summary>
        private readonly IAirportRepository _airportRepository;
        private readonly IAircraftRepository _aircraftRepository;
        private readonly ILineCheckSectionsRepository _sectionsRepository;
        private readonly RefreshLineCheckSectionsCronService _linecheckSectionRefresher;
        private readonly IFlightReportQuestionsRepository _flightReportQuestionsRepository;
        private readonly RefreshFlightReportQuestionsCronService _flightReportQuestionsRefresher;
        private readonly IAirportBasesRepository _airportBasesRepository;
        private readonly RefreshAirportBasesCronService _airportBasesRefresher;
        private readonly IFlightReportConfigurationRepository _flightReportConfigurationRepository;
        private readonly ICabinAnnualRouteCheckSectionRepository _cabinAnnualRouteCheckSectionRepository;
        private readonly RefreshFlightReportConfigurationCronService _flightReportConfigurationRefresher;
        private readonly RefreshAirportsCronService _airportsRefresher;
        private readonly RefreshAircraftsCronService _aircraftsRefresher;
        private readonly RefreshCabinAnualRouteCheckSectionsCronService _cabinRefresher;
        private readonly IRankTypesRepository _rankRepository;
        private readonly RefreshRankTypesCronService _rankTypesRefresher;
        private readonly IQualificationCardRepository _qualificationCardRepository;
        private readonly RefreshQualificationCardCronService _qualificationCardRefresher;
        private readonly ICabinCrewImprovementCheckSectionRepository _cabinCrewImprovementCheckSectionRepository;
        private readonly RefreshCabinCrewImprovementCheckSectionsCronService _cabinImprovementRefresher;

        /// <summary>
        /// Arguments are stored without checks. A null dependency surfaces only when a loader
        /// reaches it, and for permission-gated loaders only if the permission is present.
        /// </summary>
        public GetApplicationDataIfNotExistService
        (
            IAirportRepository airportRepository,
            IAircraftRepository aircraftRepository,
            ILineCheckSectionsRepository sectionsRepository,
            IFlightReportQuestionsRepository flightReportQuestionsRepository,
            IFlightReportConfigurationRepository flightReportConfigurationRepository,
            ICabinAnnualRouteCheckSectionRepository cabinAnnualRouteCheckSectionRepository,
            RefreshLineCheckSectionsCronService linecheckSectionRefresher,
            RefreshFlightReportQuestionsCronService flightReportQuestionsRefresher,
            IAirportBasesRepository airportBasesRepository,
            RefreshAirportBasesCronService airportBasesRefresher,
            RefreshFlightReportConfigurationCronService flightReportConfigurationRefresher,
            RefreshAirportsCronService airportsRefresher,
            IRankTypesRepository rankRepository,
            RefreshRankTypesCronService rankTypesRefresher,
            RefreshQualificationCardCronService qualificationCardRefresher,
            IQualificationCardRepository qualificationCardRepository,
            RefreshAircraftsCronService aircraftsRefresher,
            RefreshCabinAnualRouteCheckSectionsCronService cabinRefresher,
            ICabinCrewImprovementCheckSectionRepository cabinCrewImprovementCheckSectionRepository,
            RefreshCabinCrewImprovementCheckSectionsCronService cabinImprovementRefresher)
        {
            _airportRepository = airportRepository;
            _airportsRefresher = airportsRefresher;
            _sectionsRepository = sectionsRepository;
            _rankRepository = rankRepository;
            _linecheckSectionRefresher = linecheckSectionRefresher;
            _flightReportQuestionsRefresher = flightReportQuestionsRefresher;
            _flightReportQuestionsRepository = flightReportQuestionsRepository;
            _airportBasesRepository = airportBasesRepository;
            _airportBasesRefresher = airportBasesRefresher;
            _flightReportConfigurationRefresher = flightReportConfigurationRefresher;
            _flightReportConfigurationRepository = flightReportConfigurationRepository;
            _cabinAnnualRouteCheckSectionRepository = cabinAnnualRouteCheckSectionRepository;
            _rankTypesRefresher = rankTypesRefresher;
            _qualificationCardRefresher = qualificationCardRefresher;
            _qualificationCardRepository = qualificationCardRepository;
            _aircraftRepository = aircraftRepository;
            _aircraftsRefresher = aircraftsRefresher;
            _cabinRefresher = cabinRefresher;
            _cabinCrewImprovementCheckSectionRepository = cabinCrewImprovementCheckSectionRepository;
            _cabinImprovementRefresher = cabinImprovementRefresher;
        }

        /// <summary>
        /// Task.WhenAll finishes only when all ten tasks have. If any faults, awaiting it rethrows
        /// after the others complete. crewId is used only by QualificationCard. Permissions gate
        /// five loaders: line-check, both flight report loaders and both cabin section loaders. A
        /// null permissions list makes those five fault.
        /// </summary>
        public async Task ExecuteAsync(int crewId, IList<Functionality> permissions)
        {
            await Task.WhenAll(
                LineCheckQuestions(permissions),
                FlightReportQuestions(permissions),
                AirportBases(),
                FlightReportConfiguration(permissions),
                Airports(),
                Aircrafts(),
                RankTypes(),
                CabinAnualRouteCheckSections(permissions),
                CabinCrewImprovementCheckSections(permissions),
                QualificationCard(crewId));
        }

        /// <summary>
        /// A successful local read with at least one aircraft ends here with no API call. Example:
        /// API succeeds with 0 aircraft, so an empty list is saved and the refresher starts. API
        /// succeeds with 5, so they are saved and no refresher starts.
        /// </summary>
        private async Task Aircrafts()
        {
            var localResult = await _aircraftRepository.GetAircraftsFromLocalAsync();
            if (!localResult.IsSuccess || localResult.Data.IsNullOrEmpty())
            {
                var apiResult = await _aircraftRepository.GetAircraftsFromApiAsync();
                if (!apiResult.IsSuccess)
                {
                    // On failure the save gets a non-null empty sequence instead of whatever Data
                    // the failed result held.
                    apiResult.Data = Enumerable.Empty<Aircraft>();
                }

                await _aircraftRepository.SaveAircraftsAsync(apiResult.Data);
                // This is checked after the save and the save's result is not inspected, so the
                // refresher starts on API failure whatever the save did.
                if (!apiResult.IsSuccess || apiResult.Data.IsNullOrEmpty())
                {
                    _aircraftsRefresher.StartCronIfNeededAndForget();
                }
            }
        }

        /// <summary>
        /// Same local-then-API flow as Aircrafts, applied to airports.
        /// </summary>
        private async Task Airports()
        {
            var localResult = await _airportRepository.GetAirportsFromLocalAsync();
            if (!localResult.IsSuccess || localResult.Data.IsNullOrEmpty())
            {
                var apiResult = await _airportRepository.GetAirportsFromApiAsync();
                if (!apiResult.IsSuccess)
                {
                    apiResult.Data = Enumerable.Empty<Airport>();
                }

                await _airportRepository.SaveAirportsAsync(apiResult.Data);
                if (!apiResult.IsSuccess || apiResult.Data.IsNullOrEmpty())
                {
                    _airportsRefresher.StartCronIfNeededAndForget();
                }
            }
        }

        /// <summary>
        /// Emptiness uses the IsEmpty property of AirportBases instead of IsNullOrEmpty.
        /// </summary>
        private async Task AirportBases()
        {
            var localResult = await _airportBasesRepository.GetBasesFromLocalAsync();
            if (!localResult.IsSuccess || localResult.Data.IsEmpty)
            {
                var apiBasesResult = await _airportBasesRepository.GetBasesFromApiAsync();
                // Unlike the other loaders, a successful API result whose Data is null or empty is
                // also replaced by AirportBases.Empty. The save therefore never receives null.
                if (!apiBasesResult.IsSuccess || apiBasesResult.Data == null || apiBasesResult.Data.IsEmpty)
                {
                    apiBasesResult.Data = Domain.Common.ValueObject.AirportBases.Empty;
                }

                await _airportBasesRepository.SaveBasesAsync(apiBasesResult.Data);

                if (!apiBasesResult.IsSuccess || apiBasesResult.Data == null || apiBasesResult.Data.IsEmpty)
                {
                    _airportBasesRefresher.StartCronIfNeededAndForget();
                }
            }
        }

        /// <summary>
        /// Runs only if some permission's Code is exactly "Flight" (ordinal, case-sensitive ==).
        /// Otherwise it touches neither local data nor the API.
        /// </summary>
        private async Task FlightReportConfiguration(IEnumerable<Functionality> permissions)
        {
            if (permissions.Any(p => p.Code == "Flight"))
            {
                var localResult = await _flightReportConfigurationRepository.GetConfigurationFromLocalAsync();
                if (!localResult.IsSuccess || localResult.Data.IsEmpty)
                {
                    var apiConfigurationResult = await _flightReportConfigurationRepository.GetConfigurationFromApiAsync();

                    if (!apiConfigurationResult.IsSuccess)
                    {
                        apiConfigurationResult.Data = Domain.FlightReport.ValueObject.FlightReportConfiguration.Empty;
                    }

                    await _flightReportConfigurationRepository.SaveConfigurationAsync(apiConfigurationResult.Data);
                    if (!apiConfigurationResult.IsSuccess || apiConfigurationResult.Data.IsEmpty)
                    {
                        _flightReportConfigurationRefresher.StartCronIfNeededAndForget();
                    }
                }
            }
        }

        /// <summary>
        /// Gated by the same "Flight" code as FlightReportConfiguration, so both flight report
        /// loaders run or skip together.
        /// </summary>
        private async Task FlightReportQuestions(IEnumerable<Functionality> permissions)
        {
            if (permissions.Any(p => p.Code == "Flight"))
            {
                var localResult = await _flightReportQuestionsRepository.GetQuestionsFromLocalAsync();
                if (!localResult.IsSuccess || localResult.Data.IsEmpty)
                {
                    var apiQuestionsResult = await _flightReportQuestionsRepository.GetQuestionsFromApiAsync();

                    if (!apiQuestionsResult.IsSuccess)
                    {
                        apiQuestionsResult.Data = Domain.FlightReport.ValueObject.Questions.FlightReportQuestions.Empty;
                    }

                    await _flightReportQuestionsRepository.SaveQuestionsAsync(apiQuestionsResult.Data);
                    if (!apiQuestionsResult.IsSuccess || apiQuestionsResult.Data.IsEmpty)
                    {
                        _flightReportQuestionsRefresher.StartCronIfNeededAndForget();
                    }
                }
            }
        }

        /// <summary>
        /// Gated by the exact code "CARCK". This loader writes through ResetLocalAsync rather than
        /// a save call, and passes an empty Section sequence when the API fails.
        /// </summary>
        private async Task CabinAnualRouteCheckSections(IEnumerable<Functionality> permissions)
        {
            if (permissions.Any(p => p.Code == "CARCK"))
            {
                var localResult = await _cabinAnnualRouteCheckSectionRepository.GetFromLocalAsync();
                if (!localResult.IsSuccess || localResult.Data.IsNullOrEmpty())
                {
                    var apiQuestionsResult = await _cabinAnnualRouteCheckSectionRepository.GetFromApiAsync();
                    if (!apiQuestionsResult.IsSuccess)
                    {
                        apiQuestionsResult.Data = Enumerable.Empty<Section>();
                    }

                    await _cabinAnnualRouteCheckSectionRepository.ResetLocalAsync(apiQuestionsResult.Data);
                    if (!apiQuestionsResult.IsSuccess || apiQuestionsResult.Data.IsNullOrEmpty())
                    {
                        _cabinRefresher.StartCronIfNeededAndForget();
                    }
                }
            }
        }

        /// <summary>
        /// Gated by the exact code "CCIC". It mirrors the annual route check loader using
        /// SectionCcic items and its own refresher.
        /// </summary>
        private async Task CabinCrewImprovementCheckSections(IEnumerable<Functionality> permissions)
        {
            if (permissions.Any(p => p.Code == "CCIC"))
            {
                var localResult = await _cabinCrewImprovementCheckSectionRepository.GetFromLocalAsync();
                if (!localResult.IsSuccess || localResult.Data.IsNullOrEmpty())
                {
                    var apiQuestionsResult = await _cabinCrewImprovementCheckSectionRepository.GetFromApiAsync();
                    if (!apiQuestionsResult.IsSuccess)
                    {
                        apiQuestionsResult.Data = Enumerable.Empty<SectionCcic>();
                    }

                    await _cabinCrewImprovementCheckSectionRepository.ResetLocalAsync(apiQuestionsResult.Data);
                    if (!apiQuestionsResult.IsSuccess || apiQuestionsResult.Data.IsNullOrEmpty())
                    {
                        _cabinImprovementRefresher.StartCronIfNeededAndForget();
                    }
                }
            }
        }

        /// <summary>
        /// Either "EBT" or "ARCK" enables this loader. Equality is exact, so a "CARCK" permission
        /// alone does not match "ARCK" and does not trigger it.
        /// </summary>
        private async Task LineCheckQuestions(IEnumerable<Functionality> permissions)
        {
            if (permissions.Any(p => p.Code == "EBT" || p.Code == "ARCK"))
            {
                var localResult = await _sectionsRepository.GetSectionsFromLocalAsync();
                if (!localResult.IsSuccess || localResult.Data.IsEmpty)
                {
                    var apiSectionsResult = await _sectionsRepository.GetSectionsFromApiAsync();
                    if (!apiSectionsResult.IsSuccess)
                    {
                        apiSectionsResult.Data = LineCheckSections.Empty;
                    }

                    await _sectionsRepository.SaveSectionsAsync(apiSectionsResult.Data);
                    if (!apiSectionsResult.IsSuccess || apiSectionsResult.Data.IsEmpty)
                    {
                        _linecheckSectionRefresher.StartCronIfNeededAndForget();
                    }
                }
            }
        }

        /// <summary>
        /// Not permission-gated: rank types are checked for every user, like airports, aircraft and
        /// bases.
        /// </summary>
        private async Task RankTypes()
        {
            var localResult = await _rankRepository.GetRankTypesFromLocalAsync();
            if (!localResult.IsSuccess || localResult.Data.IsEmpty)
            {
                var apiConfigurationResult = await _rankRepository.GetRankTypesFromApiAsync();

                if (!apiConfigurationResult.IsSuccess)
                {
                    apiConfigurationResult.Data = Domain.Common.ValueObject.RankTypes.Empty;
                }

                await _rankRepository.SaveRankTypesInLocalAsync(apiConfigurationResult.Data);
                if (!apiConfigurationResult.IsSuccess || apiConfigurationResult.Data.IsEmpty)
                {
                    _rankTypesRefresher.StartCronIfNeededAndForget();
                }
            }
        }

        /// <summary>
        /// The local read ignores crewId. A stored non-empty card is kept even if it was fetched
        /// for another crew member. An empty store yields QualificationCard.Empty, not null, so
        /// IsEmpty is safe to read here.
        /// </summary>
        private async Task QualificationCard(int crewId)
        {
            var localResult = await _qualificationCardRepository.GetQualificationCardFromLocalAsync();
            if (!localResult.IsSuccess || localResult.Data.IsEmpty)
            {
                var apiQualificationCardResult = await _qualificationCardRepository.GetQualificationCardFromApiAsync(crewId);

                if (!apiQualificationCardResult.IsSuccess)
                {
                    apiQualificationCardResult.Data = Domain.QualificationCard.ValueObject.QualificationCard.Empty;
                }

                // SaveInLocalAsync deletes stored cards before writing. On API failure it is given
                // QualificationCard.Empty to write.
                await _qualificationCardRepository.SaveInLocalAsync(apiQualificationCardResult.Data);
                if (!apiQualificationCardResult.IsSuccess || apiQualificationCardResult.Data.IsEmpty)
                {
                    _qualificationCardRefresher.StartCronIfNeededAndForget();
                }
            }
        }
    }
}
