/*
 * Declares one mapping, from the Expenses API's UserInfoDto response to the staff UserInfoModel.
 */
using System;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Converter.IDtoConverter
{
    public interface IUserInfoConverter
    {
        UserInfoModel GetUserInfoFromDto(UserInfoDto userInfoDto);
    }
}
