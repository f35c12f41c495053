namespace Gardaria.Employee.Staff.Converter.DtoConverter
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Gardaria.Employee.Entities.DataModel;
	using Gardaria.Employee.Entities.DataModel.Users;
	using Gardaria.Employee.Staff.Converter.IDtoConverter;
	using Gardaria.Employee.Staff.Entities.DataModel;
	using Gardaria.Employee.Staff.Entities.DataModel.Travels;
	using Gardaria.Employee.Staff.Entities.Models;
	using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
	using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

	public class TravelsConverter : ITravelsConverter
	{
		/// <summary>
		/// Converts the beneficiary model to beneficiary.
		/// </summary>
		/// <param name="beneficiaryModel">The beneficiary model.</param>
		/// <returns>Returns a converted beneficiary model from a beneficiary.</returns>
		public Beneficiary ConvertBeneficiaryModelToBeneficiary(BeneficiaryModel beneficiaryModel)
		{
			// The model is dereferenced without a check, so a null argument throws. Birthday is
			// copied as is.
			return new Beneficiary { Surname = beneficiaryModel.Surname, Document = beneficiaryModel.Document, Birthday = beneficiaryModel.Birthday, Name = beneficiaryModel.Name };
		}

		/// <summary>
		/// Converts the beneficiary to beneficiary model.
		/// </summary>
		/// <param name="beneficiary">The beneficiary.</param>
		/// <returns>Returns a converted beneficiary from a beneficiary model.</returns>
		public BeneficiaryModel ConvertBeneficiaryToBeneficiaryModel(Beneficiary beneficiary)
		{
			// A null beneficiary still yields a model, with null strings and Birthday set to
			// default(DateTime), which is 0001-01-01 00:00. Callers can't tell that result apart
			// from a real record with empty fields unless they test Birthday.
			return new BeneficiaryModel { Surname = beneficiary?.Surname, Document = beneficiary?.Document, Birthday = beneficiary?.Birthday ?? default(DateTime), Name = beneficiary?.Name };
		}

		/// <summary>
		/// Converts the personas dto to persona.
		/// </summary>
		/// <param name="personasDto">The personas dto.</param>
		/// <returns>Returns a converted personas dto from a persona.</returns>
		public Persona ConvertPersonasDtoToPersona(PersonasDto personasDto)
		{
			// A null input yields a Persona with both fields null rather than a null reference.
			// Arrays built by ConvertPersonModelsToDtos therefore never contain null entries.
			return new Persona { Nombre = personasDto?.Nombre, Usuario = personasDto?.Usuario };
		}

		/// <summary>
		/// Converts the persona to personas dto.
		/// </summary>
		/// <param name="persona">The persona.</param>
		/// <returns>Returns a converted persona from a personas dto.</returns>
		public PersonasDto ConvertPersonaToPersonasDto(Persona persona)
		{
			// A null input yields a PersonasDto with null fields rather than null, so the result
			// list in ConvertResponseUserDtoToUser keeps one entry per input element.
			return new PersonasDto { Nombre = persona?.Nombre, Usuario = persona?.Usuario };
		}

		/// <summary>
		/// Converts the solidary collaboration model to solidary collaboration.
		/// </summary>
		/// <param name="solidaryCollaboration">The solidary collaboration.</param>
		/// <returns>Returns a converted solidary collaboration model from a solidary collaboration.</returns>
		public SolidaryCollaboration ConvertSolidaryCollaborationModelToSolidaryCollaboration(SolidaryCollaborationModel solidaryCollaboration)
		{
			// A null collaboration becomes an empty object rather than null. The response user
			// therefore always carries a SolidaryCollaboration.
			return new SolidaryCollaboration { Title = solidaryCollaboration?.Title, Resumen = solidaryCollaboration?.Resumen, Detalle = solidaryCollaboration?.Detalle };
		}

		/// <summary>
		/// Converts the solidary collaboration to solidary collaboration model.
		/// </summary>
		/// <param name="solidaryCollaboration">The solidary collaboration.</param>
		/// <returns>Returns a converted solidary collaboration from a solidary collaboration model.</returns>
		public SolidaryCollaborationModel ConvertSolidaryCollaborationToSolidaryCollaborationModel(SolidaryCollaboration solidaryCollaboration)
		{
			// A null collaboration becomes an empty model rather than null, matching the behaviour
			// of the opposite conversion.
			return new SolidaryCollaborationModel { Title = solidaryCollaboration?.Title, Resumen = solidaryCollaboration?.Resumen, Detalle = solidaryCollaboration?.Detalle };
		}

		/// <summary>
		/// Converts the user to dto response user dto.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <returns>Returns a converted user dto from a response user dto.</returns>
		public ResponseUserDto ConvertUserToDtoResponseUserDto(StaffData user)
		{
			// The scalar fields read user directly, so a null user throws NullReferenceException
			// even though the collection arguments use ?. on it. Null AirportsOrigin,
			// Beneficiaries or Personas come back as empty arrays from the helpers. A null
			// SolidaryCollaboration still produces an object, with all of its fields null.
			return new ResponseUserDto
			{
				UserName = user.UserName,
				Apellidos = user.Apellidos,
				Aprobador = user.Aprobador,
				AprobadorName = user.AprobadorName,
				AirportsOrigin = this.ConvertResponseAirportsModelsToDtos(user?.AirportsOrigin),
				Area = user.Area,
				Beneficiaries = this.ConvertResponseBeneficieryModelsToDtos(user?.Beneficiaries),
				Categoria = user.Categoria,
				Departamento = user.Departamento,
				Email = user.Email,
				EmployeeJob = user.EmployeeJob,
				EmployeeManagerName = user.EmployeeManagerName,
				EmployeeName = user.EmployeeName,
				Fecha = user.Fecha,
				HasAccess = user.HasAccess,
				IsFundador = user.IsFundador,
				IsPiloto = user.IsPiloto,
				IsTcp = user.IsTCP,
				Manager = user.Manager,
				MobilePhone = user.MobilePhone,
				Nif = user.NIF,
				Nombre = user.Nombre,
				NuevoConvenio = user.NuevoConvenio,
				NuevoConvenioSp = user.NuevoConvenioSP,
				NumeroEmpleado = user.NumeroEmpleado,
				Perfil = user.Perfil,
				UserId = user.UserId,
				SolidaryCollaboration = this.ConvertSolidaryCollaborationModelToSolidaryCollaboration(user?.SolidaryCollaboration),
				Personas = this.ConvertPersonModelsToDtos(user?.Personas),
				AvailableStandByGuest = user.AvailableStandByGuest,
				AvailableStandBy = user.AvailableStandBy,
				AvailableStandByPositive = user.AvailableStandByPositive
			};
		}

		/// <summary>
		/// Converts the response user dto to user.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <returns>Returns a converted response user dto from a user.</returns>
		public UserStaff ConvertResponseUserDtoToUser(ResponseUserDto user)
		{
			// Unlike the opposite direction, AirportsOrigin, Beneficiaries and Personas are passed
			// straight to Select, so a null collection throws ArgumentNullException rather than
			// giving an empty list. Aprobador, AprobadorName and EmployeeName turn null into an
			// empty string. Each AvailableStandBy count is written out as text and parsed back
			// with Convert.ToInt32. That parse throws FormatException when the text isn't a whole
			// number, and OverflowException when it falls outside the Int32 range.
			return new UserStaff()
			{
				UserName = user.UserName,
				Apellidos = user.Apellidos,
				Aprobador = user.Aprobador?.ToString() ?? string.Empty,
				AprobadorName = user.AprobadorName?.ToString() ?? string.Empty,
				AirportsOrigin = user.AirportsOrigin.Select(airport => this.ConvertResponseAirportsDtoToAirportModel(airport)).ToList(),
				Area = user.Area,
				Beneficiaries = user.Beneficiaries.Select(beneficiary => this.ConvertBeneficiaryToBeneficiaryModel(beneficiary)).ToList(),
				Categoria = user.Categoria,
				Departamento = user.Departamento,
				Email = user.Email,
				EmployeeJob = user.EmployeeJob,
				EmployeeManagerName = user.EmployeeManagerName,
				EmployeeName = user.EmployeeName?.ToString() ?? string.Empty,
				Fecha = user.Fecha,
				HasAccess = user.HasAccess,
				IsFundador = user.IsFundador,
				IsPiloto = user.IsPiloto,
				IsTCP = user.IsTcp,
				Manager = user.Manager,
				MobilePhone = user.MobilePhone,
				NIF = user.Nif,
				Nombre = user.Nombre,
				NuevoConvenio = user.NuevoConvenio,
				NuevoConvenioSP = user.NuevoConvenioSp,
				NumeroEmpleado = user.NumeroEmpleado,
				Perfil = user.Perfil,
				UserId = user.UserId,
				SolidaryCollaboration = this.ConvertSolidaryCollaborationToSolidaryCollaborationModel(user.SolidaryCollaboration),
				Personas = user.Personas.Select(persona => this.ConvertPersonaToPersonasDto(persona)).ToList(),
				AvailableStandByGuest = Convert.ToInt32(user.AvailableStandByGuest.ToString()),
				AvailableStandBy = Convert.ToInt32(user.AvailableStandBy.ToString()),
				AvailableStandByPositive = Convert.ToInt32(user.AvailableStandByPositive.ToString())
			};
		}

		/// <summary>
		/// Gets the travel detail from dto.
		/// </summary>
		/// <param name="travel">The travel.</param>
		/// <returns>Returns a converted travel from a travel model.</returns>
		public Travel GetTravelDetailFromDto(ResponseTravelModel travel)
		{
			// Every field is copied as is, with no null handling, so a null travel throws
			// NullReferenceException. Reference fields such as Passengers, and the flight objects,
			// are shared with the source rather than copied.
			return new Travel()
			{
				Area = travel.Area,
				ArrivalDate = travel.ArrivalDate,
				Card = travel.Card,
				CancelArrivalDate = travel.CancelArrivalDate,
				CancelDepartureDate = travel.CancelDepartureDate,
				Comments = travel.Comments,
				Contribution = travel.Contribution,
				CreationDate = travel.CreationDate,
				Destination = travel.Destination,
				Department = travel.Department,
				DepartureDate = travel.DepartureDate,
				DestinationDes = travel.DestinationDes,
				EmployeeNumber = travel.EmployeeNumber,
				FlightArrivalTimetable = travel.FlightArrivalTimetable,
				FlightDepartureTimetable = travel.FlightDepartureTimetable,
				FlightType = travel.FlightType,
				Id = travel.Id,
				InboundFlight = travel.InboundFlight,
				Manager = travel.Manager,
				ManagerName = travel.ManagerName,
				Number = travel.Number,
				OnBehalfOf = travel.OnBehalfOf,
				Origin = travel.Origin,
				OriginDes = travel.OriginDes,
				OutboundFlight = travel.OutboundFlight,
				Passengers = travel.Passengers,
				Phone = travel.Phone,
				PNR = travel.PNR,
				Status = travel.Status,
				TaxIn = travel.TaxIn,
				TaxOut = travel.TaxOut,
				TotalRetribution = travel.TotalRetribution,
				Type = travel.Type,
				User = travel.User,
				UserName = travel.UserName
			};
		}

		/// <summary>
		/// Gets the travels from dto.
		/// </summary>
		/// <param name="travels">The travels.</param>
		/// <returns>Returns a converted travel list from a travel model array.</returns>
		public List<Travel> GetTravelsFromDto(ResponseTravelModel[] travels)
		{
			// The result keeps the input order and holds one Travel per element. An empty array
			// gives an empty list, a null array throws when the loop starts, and a null element
			// throws inside GetTravelDetailFromDto.
			List<Travel> response = new List<Travel>();

			foreach (ResponseTravelModel travel in travels)
			{
				response.Add(this.GetTravelDetailFromDto(travel));
			}

			return response;
		}

		/// <summary>
		/// Travels to dto.
		/// </summary>
		/// <param name="travel">The travel.</param>
		/// <returns>Returns a travel model request from a travel.</returns>
		public TravelModelRequest TravelToDto(Travel travel)
		{
			// Only the fields listed here reach the request. Manager, ManagerName, TaxIn, TaxOut
			// and the two cancel dates of the Travel are not carried over, so they are lost when a
			// Travel is sent and read back. A null travel throws.
			return new TravelModelRequest
			{
				Area = travel.Area,
				ArrivalDate = travel.ArrivalDate,
				Card = travel.Card,
				Number = travel.Number,
				Comments = travel.Comments,
				Contribution = travel.Contribution,
				CreationDate = travel.CreationDate,
				Department = travel.Department,
				DepartureDate = travel.DepartureDate,
				Destination = travel.Destination,
				DestinationDes = travel.DestinationDes,
				EmployeeNumber = travel.EmployeeNumber,
				FlightArrivalTimetable = travel.FlightArrivalTimetable,
				FlightDepartureTimetable = travel.FlightDepartureTimetable,
				FlightType = travel.FlightType,
				InboundFlight = travel.InboundFlight,
				OnBehalfOf = travel.OnBehalfOf,
				Origin = travel.Origin,
				Id = travel.Id,
				OriginDes = travel.OriginDes,
				OutboundFlight = travel.OutboundFlight,
				Passengers = travel.Passengers,
				Phone = travel.Phone,
				PNR = travel.PNR,
				Status = travel.Status,
				TotalRetribution = travel.TotalRetribution,
				Type = travel.Type,
				User = travel.User,
				UserName = travel.UserName
			};
		}

		/// <summary>
		/// Converts the response airports models to dtos.
		/// </summary>
		/// <param name="airportModels">The airport models.</param>
		/// <returns>Returns a array of converted response airports dtos from list of airport models.</returns>
		public ResponseAirportsDto[] ConvertResponseAirportsModelsToDtos(List<AirportModel> airportModels)
		{
			// A null list gives an empty array so callers never see null. Otherwise the array has
			// the same length and order as the list. A null airport inside the list throws,
			// because the element converter reads its fields without checks.
			if (airportModels != null)
			{
				List<AirportModel> airportsModels = airportModels;
				ResponseAirportsDto[] airportsDtos = new ResponseAirportsDto[airportsModels.Count];

				for (int i = 0; i < airportsModels.Count; i++)
				{
					airportsDtos[i] = this.ConvertAirportModelToResponseAirportsDto(airportsModels[i]);
				}

				return airportsDtos;
			}

			return new ResponseAirportsDto[0];
		}

		/// <summary>
		/// Converts the response beneficiery models to dtos.
		/// </summary>
		/// <param name="beneficiaryModels">The beneficiary models.</param>
		/// <returns>Returns a array of beneficiaries from a list of beneficiary models.</returns>
		public Beneficiary[] ConvertResponseBeneficieryModelsToDtos(List<BeneficiaryModel> beneficiaryModels)
		{
			// A null list gives an empty array, and otherwise the order and length are kept. A
			// null element throws NullReferenceException in ConvertBeneficiaryModelToBeneficiary.
			if (beneficiaryModels != null)
			{
				List<BeneficiaryModel> beneficiariesModels = beneficiaryModels;
				Beneficiary[] beneficiaries = new Beneficiary[beneficiariesModels.Count];

				for (int i = 0; i < beneficiariesModels.Count; i++)
				{
					beneficiaries[i] = this.ConvertBeneficiaryModelToBeneficiary(beneficiariesModels[i]);
				}

				return beneficiaries;
			}

			return new Beneficiary[0];
		}

		/// <summary>
		/// Converts the person models to dtos.
		/// </summary>
		/// <param name="personsParam">The persons parameter.</param>
		/// <returns>Returns a array of personas from a list of personas dtos.</returns>
		public Persona[] ConvertPersonModelsToDtos(List<PersonasDto> personsParam)
		{
			// A null list gives an empty array, and otherwise the order and length are kept. Null
			// elements do not throw here: they become a Persona whose Nombre and Usuario are null.
			if (personsParam != null)
			{
				List<PersonasDto> personsModels = personsParam;
				Persona[] personasDtos = new Persona[personsModels?.Count ?? 0];

				for (int i = 0; i < personsModels.Count; i++)
				{
					personasDtos[i] = this.ConvertPersonasDtoToPersona(personsModels[i]);
				}

				return personasDtos;
			}

			return new Persona[0];
		}

		/// <summary>
		/// Converts the flight information model to bound flight.
		/// </summary>
		/// <param name="flightInfoModel">The flight information model.</param>
		/// <returns>Returns a converted bound flight from a flight info model.</returns>
		public BoundFlight ConvertFlightInfoModelToBoundFlight(FlightInfoModel flightInfoModel)
		{
			// A null flight maps to null, so callers can pass an absent inbound leg through
			// unchanged. PricePerPax goes through its string form into a double. Both steps use
			// the current culture, so the decimal separator matches. Digits beyond double
			// precision may still be lost, for example a price with more than about 15 significant
			// digits.
			if (flightInfoModel != null)
			{
				return new BoundFlight
				{
					Arrival = flightInfoModel.Arrival,
					Departure = flightInfoModel.Departure,
					ArrivalAirport = flightInfoModel.ArrivalAirport,
					DepartureAirport = flightInfoModel.DepartureAirport,
					DisplayInfo = flightInfoModel.DisplayInfo,
					Duration = flightInfoModel.Duration,
					FlightNumber = flightInfoModel.FlightNumber,
					PricePerPax = Convert.ToDouble(flightInfoModel.PricePerPax.ToString()),
					Seats = flightInfoModel.Seats,
					SoldStandBy = flightInfoModel.SoldStandBy,
					Timetable = flightInfoModel.Timetable
				};
			}

			return null;
		}

		/// <summary>
		/// Converts the bound flight to flight information model.
		/// </summary>
		/// <param name="boundFlight">The bound flight.</param>
		/// <returns>Returns a converted flight info model from a bound flight.</returns>
		public FlightInfoModel ConvertBoundFlightToFlightInfoModel(BoundFlight boundFlight)
		{
			// A null flight maps to null. PricePerPax is written as text and parsed back as a
			// decimal, and Seats as an Int32, so text that doesn't parse raises FormatException. A
			// double such as 1E+20 is read back only if the NumberStyles used by Convert accept
			// the exponent form.
			if (boundFlight != null)
			{
				return new FlightInfoModel
				{
					Arrival = boundFlight.Arrival,
					Departure = boundFlight.Departure,
					ArrivalAirport = boundFlight.ArrivalAirport,
					DepartureAirport = boundFlight.DepartureAirport,
					DisplayInfo = boundFlight.DisplayInfo,
					Duration = boundFlight.Duration,
					FlightNumber = boundFlight.FlightNumber,
					PricePerPax = Convert.ToDecimal(boundFlight.PricePerPax.ToString()),
					Seats = Convert.ToInt32(boundFlight.Seats.ToString()),
					SoldStandBy = boundFlight.SoldStandBy,
					Timetable = boundFlight.Timetable
				};
			}

			return null;
		}

		/// <summary>
		/// Converts the airport model to response airports dto.
		/// </summary>
		/// <param name="airport">The airport.</param>
		/// <returns>Returns a converted response airports dto from a airport model.</returns>
		public ResponseAirportsDto ConvertAirportModelToResponseAirportsDto(AirportModel airport)
		{
			// The airport is dereferenced without a check, so a null argument throws.
			return new ResponseAirportsDto
			{
				DisplayText = airport.DisplayText,
				Id = airport.Id,
				Name = airport.Name
			};
		}

		/// <summary>
		/// Converts the response airports dto to airport model.
		/// </summary>
		/// <param name="airport">The airport.</param>
		/// <returns>Returns a converted response airports dto from a airport model.</returns>
		public AirportModel ConvertResponseAirportsDtoToAirportModel(ResponseAirportsDto airport)
		{
			// The airport is dereferenced without a check, so a null argument throws. The
			// conversion is used element by element on AirportsOrigin, so a null entry there stops
			// the whole user conversion.
			return new AirportModel
			{
				DisplayText = airport.DisplayText,
				Id = airport.Id,
				Name = airport.Name
			};
		}

		/// <summary>
		/// Converts the standby request builder to travels model.
		/// </summary>
		/// <param name="standbyRequestBuilderContainer">The standby request builder container.</param>
		/// <returns>Returns a converted response travel model from a standby request builder.</returns>
		public ResponseTravelModel ConvertStandbyRequestBuilderToTravelsModel(StandbyRequestBuilderDto standbyRequestBuilderContainer)
		{
			if (standbyRequestBuilderContainer != null)
			{
				// A null container returns null instead of throwing. Otherwise RequestId must hold
				// GUID text, because new Guid throws on null or malformed input before anything is
				// returned. UserData fields fall back to null when UserData is missing. Passengers
				// becomes a new list, or stays null when the container has none. OriginDisplayText
				// and DestinationDisplayText are read from the same airport objects that are
				// assigned to Origin and Destination.
				return new ResponseTravelModel
				{
					// Request data
					Origin = standbyRequestBuilderContainer.OriginAirport,
					Destination = standbyRequestBuilderContainer.DestinationAirport,
					Id = new Guid(standbyRequestBuilderContainer.RequestId),
					Number = standbyRequestBuilderContainer.Number,

					// Personal data
					User = standbyRequestBuilderContainer?.UserData?.UserId,
					UserName = standbyRequestBuilderContainer?.UserData?.UserName,
					EmployeeNumber = standbyRequestBuilderContainer?.UserData?.NumeroEmpleado,
					Status = standbyRequestBuilderContainer.Status,
					CreationDate = standbyRequestBuilderContainer.CreationDate,
					Phone = standbyRequestBuilderContainer?.UserData?.MobilePhone,
					Department = standbyRequestBuilderContainer?.UserData?.Departamento,
					Area = standbyRequestBuilderContainer?.UserData?.Area,

					// Flights data
					FlightType = standbyRequestBuilderContainer.FlightType,
					Type = standbyRequestBuilderContainer.TravelType,
					DepartureDate = standbyRequestBuilderContainer.DepartureDate,
					ArrivalDate = standbyRequestBuilderContainer.ReturnDate,
					OutboundFlight = standbyRequestBuilderContainer.OutboundFlight,
					InboundFlight = standbyRequestBuilderContainer.InboundFlight,
					Passengers = standbyRequestBuilderContainer?.Passengers?.ToList(),
					Comments = standbyRequestBuilderContainer.Comments,
					PNR = standbyRequestBuilderContainer.PNR,
					FlightArrivalTimetable = standbyRequestBuilderContainer.FlightArrivalTimetable,
					FlightDepartureTimetable = standbyRequestBuilderContainer.FlightDepartureTimetable,
					TotalRetribution = standbyRequestBuilderContainer.TotalRetribution,

					Manager = standbyRequestBuilderContainer?.UserData?.Manager,
					ManagerName = standbyRequestBuilderContainer?.UserData?.EmployeeManagerName,
					OriginDisplayText = standbyRequestBuilderContainer?.OriginAirport?.DisplayText,
					DestinationDisplayText = standbyRequestBuilderContainer?.DestinationAirport?.DisplayText
				};
			}

			return null;
		}
	}
}
