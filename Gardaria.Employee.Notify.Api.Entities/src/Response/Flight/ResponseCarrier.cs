/*
 * Carrier data with a ToEntity that copies all four fields one to one into the domain Carrier.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseCarrier
    {
        public short CarrierId { get; set; }
        public string Code { get; set; }
        public string AlternateCode { get; set; }
        public string CarrierName { get; set; }
    }

    public static class ResponseCarrierExtensions
    {
        /// <summary>
        /// context is dereferenced directly, so it must not be null. FillCommonInfo guards its call
        /// with ?. for that reason.
        /// </summary>
        public static WelsaLin.Domain.Flights.ValueObject.Carrier ToEntity(this ResponseCarrier context) =>
            new WelsaLin.Domain.Flights.ValueObject.Carrier
            {
                Code = context.Code,
                AlternateCode = context.AlternateCode,
                CarrierId = context.CarrierId,
                CarrierName = context.CarrierName
            };
    }
}
