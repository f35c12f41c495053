/*
 * Describes a seat on an additional-crew request and formats it for display.
 */
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew
{
    public class AdditionalCrewSeat
    {
        public int Number { get; set; }
        public string Letter { get; set; }
        public bool Transportin { get; set; }

        public string FormatedSeat
        {
            get
            {
                // Example: 12 and "C" give "12C"; a zero number or missing letter gives empty
                // text, while Transportin set shows the jump-seat resource text whatever the
                // number.
                if ((Number == 0 || string.IsNullOrEmpty(Letter)) && !Transportin) return string.Empty;

                return !Transportin ? $@"{Number}{Letter}" : AppResources.AdditionalCrewManagement_JumpSeat;
            }
        }

        public bool IsEmptySeat => string.IsNullOrEmpty(this.FormatedSeat) && !this.Transportin;
    }
}
