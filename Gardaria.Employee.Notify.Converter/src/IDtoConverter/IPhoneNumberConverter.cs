/*
 * Declares one mapping from a list of ResponsePhoneNumbers API responses to a list of PhoneNumber
 * data models.
 */
namespace Gardaria.Employee.Notify.Converter.IDtoConverter
{
    using System;
    using System.Collections.Generic;

    using Gardaria.Employee.Notify.Api.Entities.Response;
    using Gardaria.Employee.Notify.Entities.DataModel;

    public interface IPhoneNumberConverter
    {
        List<PhoneNumber> Convert(List<ResponsePhoneNumbers> list);
    }
}
