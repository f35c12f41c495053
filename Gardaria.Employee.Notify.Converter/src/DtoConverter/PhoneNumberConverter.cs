/*
 * Copies each phone-number response into a PhoneNumber, storing Desc as PhoneDescription. The
 * result list is built at once, and a null input list makes Select throw ArgumentNullException.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    public class PhoneNumberConverter : IPhoneNumberConverter
    {
        public List<PhoneNumber> Convert(List<ResponsePhoneNumbers> list)
        {
            return list.Select(t => new PhoneNumber()
            {
                Id = t.Id,
                PhoneDescription = t.Desc,
                Number = t.Number
            }).ToList();
        }
    }
}
