/*
 * Declares the additional crew operations: sending and cancelling a request, reading the crew
 * lists, assigning a seat and changing a status. Every method is asynchronous and returns a
 * List<AdditionalCrew>, including those that change a request.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementAdditionalCrew
    {
        Task<List<AdditionalCrew>> SendAdditionalCrewRequestAsync(AdditionalCrew additionalCrew);
        Task<List<AdditionalCrew>> GetAdditionalCrewsAsync();
        Task<List<AdditionalCrew>> CancelAdditionalCrewRequestAsync(AdditionalCrew additionalCrew);
        Task<List<AdditionalCrew>> GetManagementAdditionalCrewAsync();
        /// <summary>
        /// Takes the seat as a separate AdditionalCrewSeat value, passed alongside the request it
        /// is meant for.
        /// </summary>
        Task<List<AdditionalCrew>> AssingManagementAdditionalCrewSeatAsync(AdditionalCrew additionalCrew, AdditionalCrewSeat seat);
        Task<List<AdditionalCrew>> ChangeManagementAdditionalCrewStatusAsync(AdditionalCrew additionalCrew, Entities.DataModel.AdditionalCrew.Enum.AdditionalCrewStatusEnum status);
    }
}
