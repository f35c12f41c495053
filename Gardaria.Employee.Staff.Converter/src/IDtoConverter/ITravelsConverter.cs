/*
 * Declares the travel conversions between the travels API's request and response types and the
 * staff data models. Most come in pairs, one for each direction, for beneficiaries, personas,
 * solidary collaborations, flights and airports. Users go from StaffData to ResponseUserDto but
 * come back as UserStaff. Travels arrive singly or as an array and leave as a TravelModelRequest.
 */
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.DataModel.Travels;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Converter.IDtoConverter
{
    public interface ITravelsConverter
    {
        Beneficiary ConvertBeneficiaryModelToBeneficiary(BeneficiaryModel beneficiaryModel);

        BeneficiaryModel ConvertBeneficiaryToBeneficiaryModel(Beneficiary beneficiary);

        Persona ConvertPersonasDtoToPersona(PersonasDto personasDto);

        PersonasDto ConvertPersonaToPersonasDto(Persona persona);

        SolidaryCollaboration ConvertSolidaryCollaborationModelToSolidaryCollaboration(SolidaryCollaborationModel solidaryCollaboration);

        SolidaryCollaborationModel ConvertSolidaryCollaborationToSolidaryCollaborationModel(SolidaryCollaboration solidaryCollaboration);

        ResponseUserDto ConvertUserToDtoResponseUserDto(StaffData user);

        UserStaff ConvertResponseUserDtoToUser(ResponseUserDto user);

        Travel GetTravelDetailFromDto(ResponseTravelModel travel);

        List<Travel> GetTravelsFromDto(ResponseTravelModel[] travels);

        TravelModelRequest TravelToDto(Travel travel);

        ResponseAirportsDto[] ConvertResponseAirportsModelsToDtos(List<AirportModel> airportModels);

        /// <summary>
        /// Despite its name, this turns BeneficiaryModel items into Beneficiary objects, the same
        /// direction as ConvertBeneficiaryModelToBeneficiary.
        /// </summary>
        Beneficiary[] ConvertResponseBeneficieryModelsToDtos(List<BeneficiaryModel> beneficiaryModels);

        Persona[] ConvertPersonModelsToDtos(List<PersonasDto> personsParam);

        BoundFlight ConvertFlightInfoModelToBoundFlight(FlightInfoModel flightInfoModel);

        FlightInfoModel ConvertBoundFlightToFlightInfoModel(BoundFlight boundFlight);

        ResponseAirportsDto ConvertAirportModelToResponseAirportsDto(AirportModel airport);

        AirportModel ConvertResponseAirportsDtoToAirportModel(ResponseAirportsDto airport);

        /// <summary>
        /// Yields a ResponseTravelModel from a standby request builder, the same type that
        /// GetTravelDetailFromDto accepts.
        /// </summary>
        ResponseTravelModel ConvertStandbyRequestBuilderToTravelsModel(StandbyRequestBuilderDto standbyRequestBuilderContainer);
    }
}
