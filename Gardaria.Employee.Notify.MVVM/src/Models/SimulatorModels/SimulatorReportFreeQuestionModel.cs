/*
 * A simulator report question whose answer is free text, kept in Value and assigned through the
 * inherited SetProperty helper.
 */
namespace Gardaria.Employee.Notify.MVVM.Models.SimulatorModels
{
    public class SimulatorReportFreeQuestionModel : SimulatorReportQuestionModel
    {
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                SetProperty(ref _value, value);
            }
        }

        private string _value;
    }
}
