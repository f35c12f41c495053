/*
 * Base for travel booking confirmation screens. Subclasses supply the read-only flight, airport,
 * passenger and price values through virtual getters. The three collection properties can be
 * assigned from any thread because their setters notify on the main thread. One command goes back
 * to the main travels screen, and the other leaves navigation to the subclass. RatePaxPrice holds
 * one priced line whose quantity and price are kept as strings and multiplied whenever a total is
 * read. ServiceExtra is a notifying holder of an extra service's description, price and suits.
 */
using MvvmCross.Commands;
using System.Threading.Tasks;
using System;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using Gardaria.Employee.Staff.MVVM.IViewModels.Base;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models;
using MvvmCross;
using Xamarin.Forms;
using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Base
{
    public abstract class BaseConfirmationViewModel : BaseTravelsAddToCalendarViewModel, IBaseTravelsConfirmationViewModel
    {
        private IEnumerable<RatePaxPrice> _outboundFlightTaxes;
        private IEnumerable<RatePaxPrice> _inboundFlightTaxes;
        private IEnumerable<ServiceExtra> _purchasedServices;

        public virtual string ConfirmationHeader { get; }
        public virtual string MailSentDisclaimer { get; }

        /// <summary>
        /// The expression body builds a new command on every read, so the view gets a fresh
        /// instance each time it binds.
        /// </summary>
        public IMvxAsyncCommand CmdBookAnotherFlight => new MvxAsyncCommand(BookAnotherFlight);
        public IMvxAsyncCommand CmdGoMyBookings => new MvxAsyncCommand(GoMyBookings);

        public bool IsBuyBooking { get; set; }
        public virtual bool IsOutboundVisible { get; }
        public virtual bool IsInboundVisible { get; }

        public virtual string OriginAirportName { get; }
        public virtual string OriginAirportIata { get; }
        public virtual string DestinationAirportName { get; }
        public virtual string DestinationAirportIata { get; }

        public virtual string OutboundFlightDate { get; }
        public virtual string OutboundFlightNumber { get; }
        public virtual string OutboundFlightDepartureTime { get; }
        public virtual string OutboundFlightArrivalTime { get; }
        public virtual string OutboundFlightDuration { get; }

        public virtual string InboundFlightDate { get; }
        public virtual string InboundFlightNumber { get; }
        public virtual string InboundFlightDepartureTime { get; }
        public virtual string InboundFlightArrivalTime { get; }
        public virtual string InboundFlightDuration { get; }

        public IEnumerable<RatePaxPrice> OutboundFlightTaxes
        {
            get => _outboundFlightTaxes;
            // SetProperty runs inside InvokeOnMainThread, so the change notification reaches bound
            // views on the UI thread even when the list is assigned from a background task.
            set => InvokeOnMainThread(() => { SetProperty(ref _outboundFlightTaxes, value); });
        }

        public IEnumerable<RatePaxPrice> InboundFlightTaxes
        {
            get => _inboundFlightTaxes;
            set => InvokeOnMainThread(() => { SetProperty(ref _inboundFlightTaxes, value); });
        }

        public IEnumerable<ServiceExtra> PurchasedServices
        {
            get => _purchasedServices;
            set => InvokeOnMainThread(() => { SetProperty(ref _purchasedServices, value); });
        }

        public virtual string InKindRetributionPerPax { get; }
        public virtual string TotalAmount { get; }
        public virtual FlightType FlightType { get; }
        public virtual IEnumerable<BeneficiaryExtended> Passengers { get; }

        protected async Task BookAnotherFlight()
        {
            // Returns to MainTravelsViewModel through the PopToViewModel navigation extension
            // rather than navigating to a new instance.
            await _navigationService.PopToViewModel<MainTravelsViewModel>();
        }

        protected abstract Task GoMyBookings();

        protected abstract string CalculateTotalAmount();

        protected abstract double GetPricePerPax();

        /// <summary>
        /// Method to get a date in a "******" format
        /// ex: "Thu 9 Mar"
        /// </summary>
        /// <param name="date">Date to convert</param>
        protected string DateTimeToDateString(DateTime date)
        {
            // "ddd" is formatted with the current culture, and dots are stripped for cultures that
            // abbreviate with one. For example "jue." becomes "jue", and then "Jue" on the next
            // line.
            string day = date.ToString("ddd").Replace(".", "");
            // Upper-cases only the first character and leaves the rest as the culture wrote it.
            day = day[0].ToString().ToUpper() + day.Substring(1);
            int dayOfMonth = date.Day;
            string month = date.ToString("MMM").Replace(".", "");
            // Keeps the upper-cased first letter plus exactly two more characters, so every month
            // is three letters: "sept." becomes "sept" and then "Sep". An abbreviation shorter
            // than three characters makes Substring throw.
            month = month[0].ToString().ToUpper() + month.Substring(1, 2);
            return $"{day} {dayOfMonth} {month}";
        }
    }

    /// <summary>
    /// One priced line, such as a fare or tax per passenger type. Totals are computed from the
    /// stored strings on every read rather than cached.
    /// </summary>
    public class RatePaxPrice : MvxNotifyPropertyChanged
    {
        private string _description;
        private string _quantity;
        private string _price;

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        /// <summary>
        /// The raw quantity without the " x" display suffix. The totals parse this value, because
        /// Quantity itself can't be parsed.
        /// </summary>
        string _unformatedQuantity;

        public string Quantity { 
            get => _quantity; 
            set
            {
                _unformatedQuantity = value.ToString();
                // The displayed quantity becomes "2 x" for an input of "2". Total and TotalDecimal
                // are raised because both depend on the quantity.
                SetProperty(ref _quantity, $"{value} x");
                RaisePropertyChanged(nameof(Total));
                RaisePropertyChanged(nameof(TotalDecimal));
            }
        }

        public string Price
        {
            get => _price;
            set
            {
                SetProperty(ref _price, value);
                RaisePropertyChanged(nameof(Total));
                RaisePropertyChanged(nameof(TotalDecimal));
            }
        }

        public decimal PriceDecimal
        {
           // The constructor formats Price with "N2", e.g. 1234.5 becomes "1,234.50" in en-US.
           // decimal.Parse reads it back under the same culture because its default number style
           // allows group separators.
           get => string.IsNullOrWhiteSpace(Price) ? 0 : decimal.Parse(Price);
        }

        public decimal TotalDecimal
        {
           // Quantity "2" and price "12.50" give 25.00. Once set, Quantity holds at least " x", so
           // in practice only a blank Price yields 0 here.
           get => string.IsNullOrWhiteSpace(Quantity) || string.IsNullOrWhiteSpace(Price) ? 0 : (decimal.Parse(_unformatedQuantity) * (decimal.Parse(Price)));
        }

        public string Total
        {
            // The same product as TotalDecimal, formatted as "N2" text, e.g. "25.00". It is an
            // empty string instead of 0 when either value is blank.
            get => string.IsNullOrWhiteSpace(Quantity) || string.IsNullOrWhiteSpace(Price) ? string.Empty :(decimal.Parse(_unformatedQuantity) * (decimal.Parse(Price))).ToString("N2");
        }

        public RatePaxPrice(string description, string quantity, double price)
        {
            Description = description;
            Quantity = quantity;
            _unformatedQuantity = quantity;
            // The double is stored as "N2" text in the current culture, which PriceDecimal and the
            // totals later parse.
            Price = price.ToString("N2");
        }
    }

    /// <summary>
    /// A plain notifying record of a purchased extra service. Every field is display text.
    /// </summary>
    public class ServiceExtra : MvxNotifyPropertyChanged
    {
        private string _description;
        private string _price;
        private string _suitsIncluded;

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public string Price
        {
            get => _price;
            set => SetProperty(ref _price, value);
        }

        public string SuitsIncluded
        {
            get => _suitsIncluded;
            set => SetProperty(ref _suitsIncluded, value);
        }
    }
}
