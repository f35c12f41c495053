/*
 * Maps flight data between API response objects and the domain models, mostly in the API-to-domain
 * direction, with one reverse mapping back to ResponseFlightExtended. Old-style flight rows become
 * FlightExtended objects with ready-made "HH:mm" display strings, while extended flights first get
 * a subtype chosen by the runtime type of the response and then have the shared fields copied onto
 * it. Crew lists, a flight's crew sheet and trip rotations are mapped separately; trip rotations
 * have their time fields rewritten into display text on the response objects before being copied
 * out. Date-time strings are parsed through two helpers that accept one fixed
 * "yyyy-MM-ddTHH:mm:ss" layout.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight.Base;
using Gardaria.Employee.Notify.Api.Entities.Response.ResponseAirport.v2;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Entities;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.DataModel.Airport.v2;
using Gardaria.Employee.Notify.Entities.DataModel.Flight;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;
using Gardaria.Employee.Notify.Entities.DataModel.Old;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base.Aircraft;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler;
using Gardaria.Employee.Notify.Entities.Enums;

namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    /// <summary>
    /// Holds no state, so one instance can serve any number of calls; each method builds fresh
    /// result objects, and only TripDetailConverterObj also writes into the objects it is given.
    /// </summary>
    class FlightListConverter : IFlightConverter{
        /// <summary>
        /// Convert a DTO sent by an api FromAPI to a domain Flight
        /// </summary>
        /// <param name="flights">DTO FromAPI</param>
        /// <returns>Dome Flight</returns>
        public List<FlightExtended> GetFlightsFromFilterDto(ResponseOldFlight[] flights)
        {
            // No filtering happens here; the result is exactly what GetFlightsFromDto produces for
            // the same array.
            return GetFlightsFromDto(flights);
        }

        /// <summary>
        /// Convert a DTO sent by an api FromAPI to a domain Flight
        /// </summary>
        /// <param name="flights">DTO FromAPI</param>
        /// <returns>Dome Flight</returns>
        public List<FlightExtended> GetFlightsFromDto(ResponseOldFlight[] flights)
        {
            // Each element maps to one FlightExtended in the same order; because ToList runs the
            // projection at once, an exception from any single row (for example a bad number)
            // aborts the whole list.
            return flights.Select(item => new FlightExtended
            {
                Aircraft = new Aircraft
                {
                    Type = new AircraftType
                    {
                        IataCode = item.AircraftType
                    },
                    AircraftRegistrationId = item.RegistrationId
                },
                Arrival = item.Arrival,
                ScheduledTimeOfArrival = item.ArrivalScheduledTime,
                Departure = item.Departure,
                ScheduledTimeOfDeparture = item.DepartureScheduledTime,
                LegCode = item.LegCode,
                CarrierIndex = Convert.ToInt16(item.Carrier),
                FlightNumber = Convert.ToInt16(item.FlightNumber),
                LastUpdateUtc = DateTime.UtcNow,
                Paxs = new Paxs { Expected =  string.IsNullOrEmpty(item.ExpectedPax) ? 0 : Convert.ToInt32(item.ExpectedPax) },
                OperationDate = item.FlightDate,
                STD =  $"{item.DepartureScheduledTime:HH:mm}Z - {item.DepartureScheduledTimeLocal:HH:mm} LT",
                STA = $"{item.ArrivalScheduledTime:HH:mm}Z - {item.ArrivalScheduledTimeLocal:HH:mm} LT",
                ETDATD =  string.IsNullOrEmpty(item.DepartureTimeType) ? 
                    $"{item.DepartureTime:HH:mm} - {item.DepartureTimeLocal:HH:mm}" : 
                    $"{item.DepartureTime:HH:mm}({item.DepartureTimeType}) - {item.DepartureTimeLocal:HH:mm}({item.DepartureTimeType})",
                ETAATA =  string.IsNullOrEmpty(item.ArrivalTimeType) ?
                    $"{item.ArrivalTime:HH:mm} - {item.ArrivalTimeLocal:HH:mm}":
                    $"{item.ArrivalTime:HH:mm}({item.ArrivalTimeType}) - {item.ArrivalTimeLocal:HH:mm}({item.ArrivalTimeType})",
            }).ToList();
              
        }

        /// <summary>
        /// Convert a DTO sent by an api FromAPI to a domain Flight Extended
        /// </summary>
        /// <param name="responseFlight">DTO FromAPI</param>
        /// <returns>Dome Flight Extended</returns>
        public List<FlightExtended> GetExtendedFlightsFromDto(ResponseFlightExtended[] responseFlight)
        {
            return responseFlight.Select(GetExtendedFlightFromDto).ToList();
        }

        /// <summary>
        /// Convert a DTO sent by an api FromAPI to a domain Flight Extended
        /// </summary>
        /// <param name="responseFlight">DTO FromAPI</param>
        /// <returns>Dome Flight Extended</returns>
        public FlightExtended GetExtendedFlightFromDto(ResponseFlightExtended responseFlight)
        {
            // The subtype object must be built first, because the shared fields below are then set
            // on whichever instance was chosen.
            FlightExtended flight = null;

            // The cabin type is tested before the technical one; a response of neither type yields
            // a plain FlightExtended with no subtype-specific fields.
            if (responseFlight is ResponseFlightExtendedCabin flightCabin){
                flight = GetFlightCabin(flightCabin);
            }else if (responseFlight is ResponseFlightExtendedTechnical flightTechnical){
                flight = GetFlightTechnical(flightTechnical);
            }else{
                flight = new FlightExtended();
            }

            // An Aircraft and its AircraftType are always created, even when the response has no
            // aircraft; their members are then null rather than the objects themselves.
            flight.Aircraft = new Aircraft() 
            {                    
                Type = new AircraftType()
                {
                    IataCode = responseFlight.Aircraft?.Type?.IataCode
                }, 
                AircraftRegistrationId = responseFlight.Aircraft?.AircraftRegistrationId
            };
            // A null language list stays null instead of becoming an empty list, so callers must
            // check for null.
            flight.Languages = responseFlight.Languages?.Select(l => new Language{Description = l.Description, Code = l.Code}).ToList();
            flight.IsArrivalSchengen = responseFlight.IsArrivalSchengen;
            flight.ArrivalStand = responseFlight.ArrivalStand;
            flight.IsDepartureSchengen = responseFlight.IsDepartureSchengen;
            flight.LandingCards = responseFlight.LandingCards;
            flight.Comments = responseFlight.Comments;
            flight.TurnarroundTime = responseFlight.TurnarroundTime;
            flight.Arrival = responseFlight.Arrival;
            flight.Departure = responseFlight.Departure;
            flight.ScheduledTimeOfArrival = responseFlight.ScheduledTimeOfArrival;
            flight.EstimatedTimeOfArrival = responseFlight.EstimatedTimeOfArrival;
            flight.ActualTimeOfArrival = responseFlight.ActualTimeOfArrival;
            flight.ScheduledTimeOfDeparture = responseFlight.ScheduledTimeOfDeparture;
            flight.EstimatedTimeOfDeparture = responseFlight.EstimatedTimeOfDeparture;
            flight.ActualTimeOfDeparture = responseFlight.ActualTimeOfDeparture;
            flight.LegCode = responseFlight.LegCode;
            flight.CarrierIndex = responseFlight.CarrierIndex;
            flight.FlightNumber = responseFlight.FlightNumber;
            flight.LastUpdateUtc =DateTime.UtcNow;

            // A missing Paxs block, or any missing count inside it, becomes 0 through
            // NullableIntToInt, so a flight with no passenger data reads as all zeros.
            flight.Paxs = new Paxs
            {
                Expected = NullableIntToInt(responseFlight.Paxs?.Expected), 
                Baby = NullableIntToInt(responseFlight.Paxs?.Baby), 
                Children = NullableIntToInt(responseFlight.Paxs?.Children), 
                Men = NullableIntToInt(responseFlight.Paxs?.Men),
                OtherPassengers = NullableIntToInt(responseFlight.Paxs?.OtherPassengers), 
                StandBy = NullableIntToInt(responseFlight.Paxs?.StandBy), 
                TotalPassengers = NullableIntToInt(responseFlight.Paxs?.TotalPassengers), 
                Women = NullableIntToInt(responseFlight.Paxs?.Women)
            };
            flight.OperationDate = responseFlight.OperationDate;
            flight.ArrivalStand = responseFlight.ArrivalStand;
            flight.IsArrivalSchengen = responseFlight.IsArrivalSchengen;
            flight.IsDepartureSchengen = responseFlight.IsDepartureSchengen;
            // Airport and Country objects are always created; the country Id is turned into text,
            // so an Id of 34 becomes "34" and a missing country gives a null Id.
            flight.ArrivalAirport = new Entities.DataModel.Airport.v2.Airport()
            {
                IataCode = responseFlight.ArrivalAirport?.IataCode,
                Name = responseFlight.ArrivalAirport?.Name, 
                Country = new Country()
                { 
                    Id = responseFlight.ArrivalAirport?.Country?.Id.ToString(), 
                    CountryCode = responseFlight.ArrivalAirport?.Country?.CountryCode,
                    Name = responseFlight.ArrivalAirport?.Country?.Name
                }
            };
            flight.DepartureAirport = new Entities.DataModel.Airport.v2.Airport()
            {
                IataCode = responseFlight.DepartureAirport?.IataCode,
                Name = responseFlight.DepartureAirport?.Name, 
                Country = new Country()
                { 
                    Id = responseFlight.DepartureAirport?.Country?.Id.ToString(), 
                    CountryCode = responseFlight.DepartureAirport?.Country?.CountryCode,
                    Name = responseFlight.DepartureAirport?.Country?.Name
                }
            };
            // A missing carrier gives CarrierId 0 and null codes and name, never a null Carrier.
            flight.Carrier = new Carrier()
            {
                CarrierId = responseFlight.Carrier?.CarrierId ?? 0,
                Code = responseFlight.Carrier?.Code,
                AlternateCode = responseFlight.Carrier?.AlternateCode,
                CarrierName = responseFlight.Carrier?.CarrierName
            };

            return flight;
        }

        /// <summary>
        /// A missing TrafficControlTime still yields a FlightTrafficControlTime, with Tsat and Ctot
        /// null, because GetFlightTrafficControlTime reads it through null-conditional access.
        /// </summary>
        private static FlightExtendedTechnical GetFlightTechnical(ResponseFlightExtendedTechnical flightTechnical)
        {
            return new FlightExtendedTechnical
            {
                TrafficControlTime = GetFlightTrafficControlTime(flightTechnical.TrafficControlTime)
            };
        }

        /// <summary>
        /// Only ServiceType and the commission targets are carried over; a missing Commission still
        /// produces a Commission object whose targets are null.
        /// </summary>
        private static FlightExtendedCabin GetFlightCabin(ResponseFlightExtendedCabin flightCabin)
        {
            return new Entities.DataModel.Flight.FlightExtendedCabin
            {
                ServiceType = flightCabin.ServiceType,
                Commission = new Entities.DataModel.Flight.Commission()
                {
                    SuperTarget = flightCabin.Commission?.SuperTarget,
                    Target = flightCabin.Commission?.Target
                }
            };
        }

        /// <summary>
        /// Accepts null input and returns an object whose two times are null in that case.
        /// </summary>
        private static FlightTrafficControlTime GetFlightTrafficControlTime(ResponseFlightTrafficControlTime responseTrafficTime)
        {
            return new FlightTrafficControlTime
            {
                Tsat = responseTrafficTime?.Tsat,
                Ctot = responseTrafficTime?.Ctot
            };
        }

        /// <summary>
        /// Convert a DTO sent by an api FromAPI to a domain Crew
        /// </summary>
        /// <param name="responseCrewDetailDtoCrewsInformation">DTO FromAPI</param>
        /// <returns>Dome Crew</returns>
        public List<Crew> GetCrewDetailsDto(ResponseCrewDetailDto responseCrewDetailDtoCrewsInformation)
        {
            // Each entry of the list that GettingStartedCrewInformation.FromJsonCrewInformation
            // returns for CrewsInformationDetail becomes one Crew, with CrewId turned into its
            // string form.
            return GettingStartedCrewInformation.FromJsonCrewInformation(responseCrewDetailDtoCrewsInformation.CrewsInformationDetail)
                .Select(item => new Crew
                {
                    Base = item.Base,
                    CrewId = item.CrewId.ToString(),
                    Email = item.Email,
                    InternalPhone = item.InternalPhone,
                    Photo = item.Photo,
                    PublicPhone = item.PublicPhone,
                    Rank = item.Rank
                })
                .ToList();
        }

        /// <summary>
        /// Convert a DTO sent by an api FromAPI to a domain Crew
        /// </summary>
        /// <param name="flightDetail">DTO FromAPI</param>
        /// <returns>Dome FlightCrew</returns>
        public FlightCrew GetCrewsFromFlightDto(ResponseFlightDetailInformationDto flightDetail)
        {
            // Departure is trimmed, so padded text such as "MAD " is stored as "MAD"; a null
            // Departure throws NullReferenceException here.
            var flightCrews = new FlightCrew
            {
                FlightDate = ConvertIsoToDate(flightDetail.FlightDate),
                FlightNumber = flightDetail.FlightNumber,
                Departure = flightDetail.Departure.Trim(),
                LegCode = flightDetail.LegCode,
                Carrier = flightDetail.Carrier,
                PilotInCommand = flightDetail.PilotInCommand,
                PilotPhoneNumber = flightDetail.PilotPhoneNumber,
                PilotEmail = flightDetail.PilotEmail
            };

            // Every crew member becomes a Crew with RankCode stored as Rank and IsPositional as
            // its string form; a null CrewMembers collection throws here.
            var crews = flightDetail.CrewMembers.Select(item => new Crew
            {
                CrewId = item.CrewId.ToString(),
                Base = item.Base,
                Rank = item.RankCode,
                Name = item.Name,
                AircraftType = item.AircraftType,
                IsPositional = item.IsPositional.ToString()
            })
            .ToList();

            flightCrews.Crews = crews;
            return flightCrews;
        }

        /// <summary>
        /// Convert a DTO sent by an api FromAPI to a domain RotationFlight
        /// </summary>
        /// <param name="responseTripDetail">DTO FromAPI</param>
        /// <returns>Dome RotationFlight</returns>
        public List<RotationFlight> GetFlightTripDetail(ResponseTripDetailDto[] responseTripDetail)
        {
            // Rotation flights of all trips are flattened into one list, keeping trip order and
            // the order inside each trip; an empty array gives an empty list.
            var flightTrip = new List<RotationFlight>();
            foreach (var tripDetail in responseTripDetail)
            {
                // TripDetailConverterObj rewrites fields on the response items themselves, so the
                // same response objects must not be passed through this method twice.
                flightTrip.AddRange(this.TripDetailConverterObj(tripDetail.RotationFlights));
            }
            return flightTrip;
        }

        /// <summary>
        /// Convert a string to valid enum for ServicesTypeEnum
        /// </summary>
        /// <param name="serviceType">string </param>
        /// <returns>ServicesTypeEnum</returns>
        private static ServiceTypeEnum? ServiceTypeToEnum(string serviceType)
        {
            if (string.IsNullOrEmpty(serviceType))
                return null;

            if (serviceType.ToUpper().Equals("D"))
                return ServiceTypeEnum.Upper;

            if (serviceType.ToUpper().Equals("C"))
                return ServiceTypeEnum.Main;

            if (serviceType.ToUpper().Equals("B"))
                return ServiceTypeEnum.Basic;

            return ServiceTypeEnum.Unknown;
        }

        /// <summary>
        /// Convert a DTO sent by an api FromAPI to a domain RotationFlight
        /// </summary>
        /// <param name="litem">DTO FromAPI</param>
        /// <returns>Dome RotationFlight</returns>
        private List<RotationFlight> TripDetailConverterObj(IEnumerable<ResponseRotationFlight> litem)
        {
            // Each rotation item is normalised in place (BlockHours, FlightDate, DepartureTime,
            // ArrivalTime become display text) and then copied into a new RotationFlight; after
            // one pass those fields no longer hold ISO text, and a second ParseExact on them would
            // throw FormatException.
            var ItemResponse = new List<RotationFlight>();
            foreach (var item in litem)
            {
                // Block hours missing from the API are worked out from the scheduled times; block
                // hours that are present are reformatted below.
                if (string.IsNullOrEmpty(item.BlockHours))
                {
                    if (!string.IsNullOrEmpty(item.ArrivalScheduledTime.ToString()) && !string.IsNullOrEmpty(item.DepartureScheduledTime.ToString()))
                    {
                        // The scheduled gap is shown as hours and minutes of the TimeSpan;
                        // departure 08:15 and arrival 10:45 give 150 minutes, printed "02:30". The
                        // hh part is the hours component only, so a gap of 25 hours prints
                        // "01:00".
                        item.BlockHours = TimeSpan.FromMinutes((item.ArrivalScheduledTime - item.DepartureScheduledTime).TotalMinutes).ToString(@"hh\:mm");
                    }
                    else
                    {
                        // "--:--" is the placeholder used throughout this method for a time that
                        // cannot be shown.
                        item.BlockHours = "--:--";
                    }        
                }
                else
                {
                    // When the API sends block hours, they come as an ISO date-time and only the
                    // clock part is kept. HH is the 24-hour clock, so 13:30 prints
                    // as "13:30".
                    var blockHoursConverter = ConvertIsoToDateTime(item.BlockHours);
                    item.BlockHours = blockHoursConverter.ToString(@"HH\:mm");
                }

                // A present flight date is reduced to the short date pattern "d" of the current
                // culture, so its text varies with server culture; a null or empty date is left
                // untouched.
                if (!string.IsNullOrEmpty(item.FlightDate))
                {
                    var flightdateConverted = ConvertIsoToDateTime(item.FlightDate);
                    item.FlightDate = flightdateConverted.ToString(@"d");
                }

                // A missing actual or estimated departure shows "--:--"; otherwise the ISO value
                // is cut down to a 24-hour "HH:mm" clock time.
                if (string.IsNullOrEmpty(item.DepartureTime))
                {
                    item.DepartureTime = "--:--";
                }
                else
                {
                    var depTimeConverter = ConvertIsoToDateTime(item.DepartureTime);
                    item.DepartureTime = depTimeConverter.ToString(@"HH\:mm");
                    if (!string.IsNullOrEmpty(item.DepartureTimeType))
                    {
                        // The type code is appended after a space, so "14:05" with type "A"
                        // becomes "14:05 A".
                        item.DepartureTime = item.DepartureTime + " " + item.DepartureTimeType;
                    }
                }

                // A missing arrival time shows "--:--" in the same way as departure.
                if (string.IsNullOrEmpty(item.ArrivalTime))
                {
                    item.ArrivalTime = "--:--";
                }
                else
                {
                    var ArrTimeConverter = ConvertIsoToDateTime(item.ArrivalTime);
                    // Hour and minute are each padded to two digits, so 7:05 becomes "07:05", the
                    // same shape as the HH:mm format used for departure.
                    item.ArrivalTime = $"{ArrTimeConverter.Hour:D2}:{ArrTimeConverter.Minute:D2}";
                    if (!string.IsNullOrEmpty(item.DepartureTimeType))
                    {
                        item.ArrivalTime = ArrTimeConverter.ToString(@"HH\:mm");
                    }
                }

                // Only display-ready values are copied; the scheduled times keep their original
                // typed values, while the actual times and block hours are the rewritten strings.
                ItemResponse.Add(new RotationFlight
                {
                    Arrival = item.Arrival,
                    ArrivalScheduledTime = item.ArrivalScheduledTime,
                    ArrivalTime = item.ArrivalTime,
                    ArrivalTimeType = item.ArrivalTimeType,
                    BlockHours = item.BlockHours,
                    Carrier = item.Carrier,
                    Departure = item.Departure,
                    DepartureScheduledTime = item.DepartureScheduledTime,
                    DepartureTime = item.DepartureTime,
                    DepartureTimeType = item.DepartureTimeType,
                    DHC = item.DHC,
                    FlightDate = item.FlightDate,
                    FlightNumber = item.FlightNumber,
                    LegCode = item.LegCode,
                    RegistrationId = item.RegistrationId,
                    TripDay = item.TripDay
                });
            }

            return ItemResponse;
        }

        /// <summary>
        /// Throws FormatException for any other layout, such as a value with fractional seconds or
        /// a trailing time-zone marker.
        /// </summary>
        private static string ConvertIsoToDate(string iso)
        {
            return DateTime.ParseExact(iso, "yyyy-MM-dd'T'HH:mm:ss", CultureInfo.CurrentCulture).ToString(provider:CultureInfo.CurrentCulture);
        }

        private static DateTime ConvertIsoToDateTime(string iso)
        {
            // Parsed with the invariant culture and the same fixed layout, so the result does not
            // depend on server settings; any other layout throws FormatException.
            return DateTime.ParseExact(iso, "yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Used for every passenger count so that null counts read as 0.
        /// </summary>
        private static int NullableIntToInt(int? value) => value ?? 0;

        /// <summary>
        /// This reverses the extended flight mapping for the response side. Only identity, airport
        /// and carrier fields are carried back; a country whose Id is null goes back with Id 0.
        /// </summary>
        public List<ResponseFlightExtended> GetDtoFromFlights(IEnumerable<FlightExtended> flightDetails) =>
            flightDetails.Select(GetDtoFromFlight).ToList();

        /// <summary>
        /// A country Id that is present but not numeric text makes int.Parse throw FormatException
        /// and aborts the whole list built by GetDtoFromFlights; missing airports or carrier still
        /// produce response objects with null fields and Id or CarrierId 0.
        /// </summary>
        private static ResponseFlightExtended GetDtoFromFlight(FlightExtended flight)=>
            new ResponseFlightExtended
            {
                OperationDate = flight.OperationDate,
                FlightNumber = flight.FlightNumber,
                LegCode = flight.LegCode,
                CarrierIndex = flight.CarrierIndex,
                Departure = flight.Departure,
                Arrival = flight.Arrival,
                DepartureAirport = new ResponseAirport()
                {
                    IataCode = flight.DepartureAirport?.IataCode,
                    Name = flight.DepartureAirport?.Name,
                    Country = new ResponseCountry()
                    {
                        Id = int.Parse(flight.DepartureAirport?.Country?.Id ?? "0"),
                        CountryCode = flight.DepartureAirport?.Country?.CountryCode,
                        Name = flight.DepartureAirport?.Country?.Name,
                    }
                },
                ArrivalAirport = new ResponseAirport()
                {
                    IataCode = flight.ArrivalAirport?.IataCode,
                    Name = flight.ArrivalAirport?.Name,
                    Country = new ResponseCountry()
                    {
                        Id = int.Parse(flight.ArrivalAirport?.Country?.Id ?? "0"),
                        CountryCode = flight.ArrivalAirport?.Country?.CountryCode,
                        Name = flight.ArrivalAirport?.Country?.Name,
                    }
                },
                Carrier = new ResponseCarrier
                {
                    CarrierId = flight.Carrier?.CarrierId ?? 0,
                    Code = flight.Carrier?.Code,
                    AlternateCode = flight.Carrier?.AlternateCode,
                    CarrierName = flight.Carrier?.CarrierName
                }
            };

    }
}
