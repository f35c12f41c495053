/*
 * Presents one procedure entry whose icon, title, connection requirement and colors are all
 * derived from its Code through fixed lookups. Those derived values are recomputed on every read
 * and raise no change notification of their own. Only Code, HasConnection, HasErrors, IsBusy and
 * ProcedureTypeCode notify. Setting ProcedureTypeCode also fills ProcedureTypeTitle with a
 * localized name for the known procedure types.
 */
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Procedures.Models
{
    public class ProcedureItemViewModel : MvxNotifyPropertyChanged
    {
        private string _code;
        /// <summary>
        /// Starts true, so an item counts as connected until it is told otherwise.
        /// </summary>
        private bool _hasConnection = true;
        private bool _hasErrors;
        private bool _isBusy;
        private string _procedureTypeCode;
        public string Value { get; set; }
        public SubReportTypeEnum SubReportType { get; set; }
        public bool HasSubreports { get; set; }
        public string Image => GetImage();
        public string TextNavigationButton { get; set; }

        public string Title => GetTitle();

        public string Code
        {
            get => _code;
            set => SetProperty(ref _code, value);
        }

        public bool ConnectionRequired => IsConnectionRequired();

        public bool HasConnection
        {
            get => _hasConnection;
            set => SetProperty(ref _hasConnection, value);
        }

        public bool HasErrors
        {
            get => _hasErrors;
            set => SetProperty(ref _hasErrors, value);
        }

        public Color BackgroundColor => GetBackgroundColor();

        public Color TextColor => GetTextColor();

        public string ProcedureTypeTitle { get; set; }

        public string ProcedureTypeCode
        {
            get => _procedureTypeCode;
            set
            {
                // The field is set first so that GetProcedureTypeTitle can fall back to it.
                // ProcedureTypeTitle itself raises no notification, so bindings see the new title
                // only when they read it again.
                SetProperty(ref _procedureTypeCode, value);
                ProcedureTypeTitle = GetProcedureTypeTitle(_procedureTypeCode);
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        private string GetImage()
        {
            string result;
            // Unknown or null codes give an empty string. EBT and CARCK share one image.
            switch (Code)
            {
                case "AdditionalCrew":
                    result = "additionalcrew_report.svg";
                    break;
                case "AdditionalCrewManagement":
                    result = "additionalcrew_management.svg";
                    break;
                case "ARCK":
                    result = "verficacion.svg";
                    break;
                case "EBT":
                    result = "verificacion_ebt.svg";
                    break;
                case "Simulator":
                    result = "sim.svg";
                    break;
                case "Moc":
                    result = "moc-report.svg";
                    break;
                case "ExcessActivity":
                    result = "tiempo-excedido.svg";
                    break;
                case "Vibration":
                    result = "vibraciones.svg";
                    break;
                case "Medic":
                    result = "medico.svg";
                    break;
                case "Flight":
                    result = "flight_report.svg";
                    break;
                case "HopOn":
                    result = "hop_report.svg";
                    break;
                case "CARCK":
                    result = "verificacion_ebt.svg";
                    break;
                case "CCIC":
                    result = "cabin_crew_improvement_check.svg";
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        private string GetTitle()
        {
            string result;
            // Uses the same codes as GetImage, one for one. An unlisted code yields an empty
            // title, just as it yields an empty image.
            switch (Code)
            {
                case "AdditionalCrew":
                    result = AppResources.AdditionalCrew_Title;
                    break;
                case "AdditionalCrewManagement":
                    result = AppResources.AdditionalCrewManagement_Title;
                    break;
                case "ARCK":
                    result = AppResources.LineCheck_Page_Title;
                    break;
                case "EBT":
                    result = AppResources.Report_Linecheck_EBT_Title;
                    break;
                case "Simulator":
                    result = AppResources.SimulatorReport_Title;
                    break;
                case "Moc":
                    result = AppResources.MocReport;
                    break;
                case "ExcessActivity":
                    result = AppResources.Report_ExcessActivity_Title;
                    break;
                case "Vibration":
                    result = AppResources.MOCK_VibrationReport;
                    break;
                case "Medic":
                    result = AppResources.MedicalManagement_Title;
                    break;
                case "Flight":
                    result = AppResources.FlightReport_Title;
                    break;
                case "HopOn":
                    result = AppResources.HopOn_Title;
                    break;
                case "CARCK":
                    result = AppResources.CabinAnnualRouteCheck_Page_Title;
                    break;
                case "CCIC":
                    result = AppResources.CabinCrewImprovementCheck_Page_Title;
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        private string GetProcedureTypeTitle(string code)
        {
            // Example: "Reports" gives the localized reports title, while "Other" falls through
            // and is returned unchanged from the field. A null code returns the current
            // ProcedureTypeCode, which is null when called from the setter.
            if (code != null)
            {
                switch (code)
                {
                    case "Management":
                        return AppResources.ProcedureType_Administration;
                    case "Reports":
                        return AppResources.ProcedureType_Reports;
                    case "Requests":
                        return AppResources.ProcedureType_Request;
                    case "Evaluations":
                        return AppResources.ProcedureType_Evaluations;
                }
            }

            return ProcedureTypeCode;
        }

        private bool IsConnectionRequired()
        {
            // Only the six listed codes work offline; every other code, including null and unknown
            // ones, requires a connection. Example: "Moc" gives true, and "Flight" gives false.
            return Code is not "ARCK" and not "EBT" and not "Flight" and not "Vibration" and not "CARCK" and not "CCIC";
        }

        private Color GetBackgroundColor()
        {
            // HopOn is the only code with its own background and, in GetTextColor, its own text
            // color. Every other item uses the same default pair.
            if (Code == "HopOn") return Color.FromHex("FFFAE2D4");
            return Color.FromHex("#FFFFFF");
        }

        private Color GetTextColor()
        {
            if (Code == "HopOn") return Color.FromHex("FFFA6000");
            return Color.FromHex("#4D4D4D");
        }
    }
}
