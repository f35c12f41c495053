/*
 * Training venue with a device, three address lines and a location. HasAddress is true when any
 * address line is non-empty; Device and Location are ignored.
 */
namespace WelsaLin.Domain.Calendar.ValueObject.Base.Training
{
    public class Facility
    {
        public string Device { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string Location { get; set; }

        public bool HasAddress => !string.IsNullOrEmpty(Address1) || !string.IsNullOrEmpty(Address2) || !string.IsNullOrEmpty(Address3);
    }
}
