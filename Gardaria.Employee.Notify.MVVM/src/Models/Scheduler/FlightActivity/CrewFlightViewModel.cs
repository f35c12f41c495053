/*
 * Extends the shared crew details with flight fields: a check-in base, a signed flag, a signed
 * text and a jump value, each raising a change only when its value differs. HasSigned and Signed
 * are set independently, and nothing here derives one from the other.
 */
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.Base;

namespace Gardaria.Employee.Notify.MVVM.Models.Scheduler.FlightActivity
{
    public class CrewFlightViewModel : CrewViewModel
    {
        string _signed, _jump;
        bool _hasSigned;
        string _chekinBase;

        public string ChekinBase
        {
            get => _chekinBase;
            set => SetProperty(ref _chekinBase, value, "ChekinBase");
        }
        public bool HasSigned
        {
            get => _hasSigned;
            set => SetProperty(ref _hasSigned, value, "HasSigned");
        }
        public string Signed
        {
            get => _signed;
            set => SetProperty(ref _signed, value, "Signed");
        }
        public string Jump
        {
            get => _jump;
            set => SetProperty(ref _jump, value, "Jump");
        }
    }
}
