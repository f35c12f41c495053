/*
 * Lets the user pick an origin airport from a list passed in, then opens the destination picker
 * and hands its response back to whoever opened this screen. Prepare adds this view model to the
 * shared OriginDestinationModel navigation stack, and DoCloseAsync removes it; the _closed flag
 * limits that removal and close to one run.
 */
namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby
{
    using System.Linq;
    using System.Threading.Tasks;
    using MvvmCross.ViewModels;
    using Gardaria.Employee.Staff.MVVM.Models;
    using Gardaria.Employee.Staff.MVVM.Models.Travels;
    using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
    using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

    public class TravelsSelectOriginAirportViewModel : BaseTravelsAirportsListViewModel, IMvxViewModel<System.Collections.Generic.List<ResponseAirportsDto>, TravelsSelectAirportResponse>
    {
        /// <summary>
        /// Response from the destination picker, reused as this screen's own close result.
        /// </summary>
        private TravelsSelectAirportResponse _result;
        protected bool _closed;

        public void Prepare(System.Collections.Generic.List<ResponseAirportsDto> parameter)
        {
            // The list is sorted by airport name before display.
            this.AirportsList = parameter.OrderBy(a => a.Name);

            (OriginDestinationModel.NavigationStack as System.Collections.Generic.List<IMvxViewModel>).Add(this);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Always passes false to the base, whatever the caller asked for.
            base.ViewDestroy(false);
        }

        protected override async Task DoCloseAsync()
        {
            // Repeated close requests are ignored, so the stack entry is removed and the close is
            // sent only once.
            if (!this._closed)
            {
                this._closed = true;
                (OriginDestinationModel.NavigationStack as System.Collections.Generic.List<IMvxViewModel>).Remove(this);
                await this._navigationService.Close(this, this._result);
            }
        }

        protected override async Task OnSelectedAirport()
        {
            this._result = await this._navigationService.Navigate<TravelsSelectDestinationAirportViewModel, ResponseAirportsDto, TravelsSelectAirportResponse>(this.SelectedAirport);

            // A null response leaves this screen open so the user can pick another origin.
            if (this._result == null)
            {
                return;
            }

            // Only a response that carries a destination closes this screen, returning the same
            // response to the caller.
            if (this._result.DestinationAirport != null)
            {
                await this._navigationService.Close(this, this._result);
            }
        }
    }
}
