/*
 * Travel request as one flat record: requester and manager, status, the route as airport models
 * alongside description strings, departure, arrival and cancellation dates, outbound and inbound
 * flight models, passengers, card, PNR and timetable strings, and the payment and tax amounts.
 * Unlike StandbyRequestBuilderDto, it carries no storage attributes, so every nested model is kept
 * as a plain object property.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Models;

namespace Gardaria.Employee.Staff.Entities.DataModel
{
	public class Travel
	{
		public Guid Id { get; set; }
		public string Number { get; set; }
		public string User { get; set; }
		public string UserName { get; set; }
		public string EmployeeNumber { get; set; }
		public string Manager { get; set; }
		public string ManagerName { get; set; }
		public TravelStatus Status { get; set; }
		public DateTime CreationDate { get; set; }
		public string Phone { get; set; }
		public string OnBehalfOf { get; set; }

		public string Department { get; set; }
		public string Area { get; set; }

		public FlightType FlightType { get; set; }
		public TravelType Type { get; set; }
		public AirportModel Origin { get; set; }
		public string OriginDes { get; set; }
		public AirportModel Destination { get; set; }
		public string DestinationDes { get; set; }
		public DateTime DepartureDate { get; set; }
		/// <summary>
		/// Nullable, unlike DepartureDate; null means no arrival date is set.
		/// </summary>
		public DateTime? ArrivalDate { get; set; }
		public DateTime? CancelDepartureDate { get; set; }
		public DateTime? CancelArrivalDate { get; set; }
		public FlightInfoModel OutboundFlight { get; set; }
		public FlightInfoModel InboundFlight { get; set; }
		public decimal PaymentInKind { get; set; }
		public bool Contribution { get; set; }
		/// <summary>
		/// Not initialized, so it stays null until assigned.
		/// </summary>
		public List<BeneficiaryModel> Passengers { get; set; }
		public TravelCardModel Card { get; set; }
		public string Comments { get; set; }
		public string PNR { get; set; }
		public string FlightDepartureTimetable { get; set; }
		public string FlightArrivalTimetable { get; set; }

		public decimal TotalRetribution { get; set; }
		/// <summary>
		/// TaxIn may be null while TaxOut always has a value, so code that adds them must handle a
		/// null TaxIn.
		/// </summary>
		public decimal? TaxIn { get; set; }
		public decimal TaxOut { get; set; }

		/// <summary>
		/// Null until an update time is recorded.
		/// </summary>
		public DateTime? LastUpdateUtc { get; set; }

    }

}
