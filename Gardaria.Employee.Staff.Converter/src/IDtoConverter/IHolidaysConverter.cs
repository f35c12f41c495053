/*
 * Declares how the holidays service's response DTOs become Holiday objects, singly or from an
 * array, and how its user-info response becomes HolidaysUserInfo.
 */
using System.Collections.Generic;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Gardaria.Employee.Staff.Holidays.Entities.Response;

namespace Gardaria.Employee.Staff.Converter.IDtoConverter
{
    public interface IHolidaysConverter
    {
        List<Holiday> GetHolidaysFromDto(ResponseHolidaysDto[] holidays);

        Holiday GetHolidayFromDto(ResponseHolidaysDto holiday);

        HolidaysUserInfo GetHolidayUserInfoFromDto(ResponseHolidaysUserInfoDto responseHolidaysUserInfoDto);
    }
}
