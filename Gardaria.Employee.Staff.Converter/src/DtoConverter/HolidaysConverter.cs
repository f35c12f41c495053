/*
 * Turns holiday response DTOs into domain Holiday and HolidaysUserInfo objects by copying their
 * fields across. The list method and the single-item method both go through the shared
 * CreateHoliday mapper, so a field added there shows up on both paths. The class keeps no state,
 * so its methods can be called in any order and from any number of callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Holidays.Entities.Response;


namespace Gardaria.Employee.Staff.Converter.DtoConverter
{
    public class HolidaysConverter : IHolidaysConverter
    {
        /// <summary>
        /// Maps the DTOs in array order. An empty array gives an empty list, and a null array makes
        /// Select throw ArgumentNullException. ToList runs the mapping at once, so each call builds
        /// new Holiday objects rather than a lazy view over the array.
        /// </summary>
        public List<Holiday> GetHolidaysFromDto(ResponseHolidaysDto[] holidays)
        {
            return holidays.Select(e => CreateHoliday(e)).ToList();
        }

        public Holiday GetHolidayFromDto(ResponseHolidaysDto holiday)
        {
            // Uses the same mapper as the list path, so a single holiday and a list entry always
            // come out shaped alike. A null DTO fails with NullReferenceException on its first
            // property read.
            return CreateHoliday(holiday);
        }

        private static Holiday CreateHoliday(ResponseHolidaysDto holiday)
        {
            // Id is turned into text through ToString. Status is cast to HolidaysStatus with no
            // check, so a number outside the enum's named values is kept as is and has no name.
            // Every other member is copied directly, so reference values are shared with the DTO.
            return new Holiday()
            {
                Id = holiday.Id.ToString(),
                Number = holiday.Number,
                User = holiday.User,
                Employee = holiday.Employee,
                EmployeeName = holiday.EmployeeName,
                OnBehalfOf = holiday.OnBehalfOf,
                Manager = holiday.Manager,
                ManagerName = holiday.ManagerName,
                Area = holiday.Area,
                Department = holiday.Department,
                Created = holiday.Created,
                InitialDate = holiday.InitialDate,
                EndDate = holiday.EndDate,
                BussinesDays = holiday.BussinesDays,
                Status = (HolidaysStatus) holiday.Status,
                Comments = holiday.Comments,
                ManagerComments = holiday.ManagerComments,
                ApproverManager = holiday.ApproverManager,
                ApproverManagerName = holiday.ApproverManagerName,
                UserCanApprove = holiday.UserCanApprove,
                UserCanView = holiday.UserCanView,
                CurrentYearBusinessDays = holiday.CurrentYearBusinessDays,
                LastYearBusinessDays = holiday.LastYearBusinessDays
            };
        }

        public HolidaysUserInfo GetHolidayUserInfoFromDto(ResponseHolidaysUserInfoDto responseHolidaysUserInfoDto)
        {
            // Personas is rebuilt as new Persona objects that keep only Nombre and Usuario. A null
            // Personas makes Select throw, and an empty one gives an empty list. All other members
            // are copied one to one from the DTO.
            return new HolidaysUserInfo()
            {
                UserId = responseHolidaysUserInfoDto.UserId,
                Area = responseHolidaysUserInfoDto.Area,
                Departamento = responseHolidaysUserInfoDto.Departamento,
                NumeroEmpleado = responseHolidaysUserInfoDto.NumeroEmpleado,
                EmployeeJob = responseHolidaysUserInfoDto.EmployeeJob,
                NuevoConvenio = responseHolidaysUserInfoDto.NuevoConvenio,
                NuevoConvenioSP = responseHolidaysUserInfoDto.NuevoConvenioSP,
                Manager = responseHolidaysUserInfoDto.Manager,
                NIF = responseHolidaysUserInfoDto.NIF,
                Nombre = responseHolidaysUserInfoDto.Nombre,
                Apellidos = responseHolidaysUserInfoDto.Apellidos,
                Perfil = responseHolidaysUserInfoDto.Perfil,
                Categoria = responseHolidaysUserInfoDto.Categoria,
                Email = responseHolidaysUserInfoDto.Email,
                UserName = responseHolidaysUserInfoDto.UserName,
                IsPiloto = responseHolidaysUserInfoDto.IsPiloto,
                IsTCP = responseHolidaysUserInfoDto.IsTCP,
                IsFundador = responseHolidaysUserInfoDto.IsFundador,
                IsOperations = responseHolidaysUserInfoDto.IsOperations,
                CurrentYearHolidays = responseHolidaysUserInfoDto.CurrentYearHolidays,
                LastYearHolidays = responseHolidaysUserInfoDto.LastYearHolidays,
                HolidaysPendingApprove = responseHolidaysUserInfoDto.HolidaysPendingApprove,
                Aprobador = responseHolidaysUserInfoDto.Aprobador,
                AprobadorName = responseHolidaysUserInfoDto.AprobadorName,
                EmployeeName = responseHolidaysUserInfoDto.EmployeeName,
                EmployeeManagerName = responseHolidaysUserInfoDto.EmployeeManagerName,
                Personas = responseHolidaysUserInfoDto.Personas.Select(x => new Persona() {Nombre = x.Nombre, Usuario = x.Usuario}).ToList(),
                IsManager = responseHolidaysUserInfoDto.IsManager,
                IsAdmin = responseHolidaysUserInfoDto.IsAdmin
            };
        }
    }
}
