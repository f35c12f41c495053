using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts.Base;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Gardaria.Employee.Notify.Forms.Controls.Dialogs;
using Gardaria.Employee.Droid.CustomRenderers;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Common.NativeList;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Forms.Pages.Flights;
using Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews;
using Gardaria.Employee.Droid;
using Gardaria.Employee.Droid.Dialogs;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.FlightReport;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using Gardaria.Employee.Services.IModels.Pressables;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AppResources = Gardaria.Employee.Notify.Resources.AppResources;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Platform = Xamarin.Forms.Platform.Android.Platform;
using Xunit;
using NotifyFlightReport = Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport;
using FlightReportFacility = Gardaria.Employee.Notify.MVVM.Models.FlightReportModels.FlightReportFacility;
using FlightReportFacilityAnswer = Gardaria.Employee.Notify.MVVM.Models.FlightReportModels.FlightReportFacilityAnswer;
using FlightReportFacilitySection = Gardaria.Employee.Notify.MVVM.Models.FlightReportModels.FlightReportFacilitySection;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The crew member's reports and shared schedule, reached from the crew tabs as the user
    /// does, against the back-end stand-in: a report the crew member signs and sends shows as
    /// sent in the pending-reports list.
    /// </summary>
    [Collection(RunningProgramCollection.Name)]
    public class CrewReportsJobTests
    {
        private const string CrewEmail = "luis.martin@airline.example";
        private readonly RunningProgramFixture _program;

        public CrewReportsJobTests(RunningProgramFixture program)
        {
            _program = program;
        }

        [Fact]
        public async Task TripDetail_ATappedFlightsTripDetail_ShowsARowForEachLeg()
        {
            await InTabAsync(tabs => tabs.FlightsViewModel, async (FlightsViewModel flights, Page tab) =>
            {
                flights.FlightDate = DateTime.Today.AddDays(-1);
                await flights.SearchFlightsCommand.ExecuteAsync();

                // A tapped flight offers its crew and its trip; the user picks the trip.
                await _program.Tap(() => flights.ItemTappedCommand.ExecuteAsync(flights.FlightList.First(flight => flight.FlightNumber == 1450)));
                var choice = await RunningProgramFixture.Until(() => PopupNavigation.Instance.PopupStack.OfType<ButtonsModal>().LastOrDefault());
                _program.OnMainThread(() => ((Button)choice.ItemsSource.ElementAt(1)).Command.Execute(null));

                var trip = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext as FlightListTripDetailViewModel);
                var legs = await RunningProgramFixture.Until(() => trip.FlightDetail);
                var list = ((FlightListTripDetailPage)tab.Navigation.NavigationStack.Last()).FindByName<ListView>("FlightDetailList");
                var rows = ((ITemplatedItemsView<Cell>)list).TemplatedItems.Cast<ViewCell>().ToList();

                // A row for each leg of the seed's pairing of flight 1450: out to CDG and back.
                Assert.Equal(legs.Count, rows.Count);
                Assert.Equal(new[] { "BCN", "CDG" }, rows.Select(row => ((Grid)row.View).Children.OfType<StackLayout>().First().Children.OfType<Label>().Last().Text));
            });
        }

        [Fact]
        public async Task SharedSchedule_ARankFilter_KeepsTheCrewOfThatRank_AndItsUndoBarListsTheWholeWeekAgain()
        {
            await InTabAsync(tabs => tabs.SharedSchedulerViewModel, async (SharedSchedulerViewModel shared, Page tab) =>
            {
                var week = await RunningProgramFixture.Until(() => shared.Schedule?.Any() == true && !shared.IsBusy ? shared.Schedule.ToList() : null);

                // The filter sheet lists the ranks; the user ticks FO and applies it.
                await _program.Tap(() => shared.CmdFilter.ExecuteAsync());
                var sheet = await RunningProgramFixture.Until(() => PopupNavigation.Instance.PopupStack.OfType<DynamicDialog>().LastOrDefault());
                _program.OnMainThread(() =>
                {
                    sheet.Descendants().OfType<StackLayout>()
                        .First(row => row.Children.OfType<Label>().Any(label => label.Text == "FO"))
                        .Children.OfType<CheckBox>().Single().IsChecked = true;
                    sheet.ButtonRightCommand.Execute(null);
                });

                var kept = await RunningProgramFixture.Until(() => shared.Schedule.All(crew => crew.Rank == "FO") ? shared.Schedule.ToList() : null);
                // The week's first officers: Elena flies with him today (Sara too, on the days of
                // the week their pairing of yesterday falls in).
                Assert.Contains(kept, crew => crew.FullName == "Elena Vidal Costa");
                Assert.Equal(week.Where(crew => crew.Rank == "FO").Select(crew => crew.FullName).OrderBy(name => name), kept.Select(crew => crew.FullName).OrderBy(name => name));

                // The bar under the week names the filter; tapped, it undoes it and hides itself.
                var page = tab.Navigation.NavigationStack.First();
                var list = page.Descendants().OfType<NativeList>().Single();
                var bar = page.Descendants().OfType<StackLayout>().Single(layout => layout.GestureRecognizers.Any() && layout.Descendants().OfType<Label>().Any(label => label.Text == AppResources.SharedScheduler_Filter_Undo));
                Assert.True(bar.IsVisible);
                _program.OnMainThread(() => SimulatorReportsJobTests.Tap(bar));
                var shown = await RunningProgramFixture.Until(() => !bar.IsVisible && !shared.IsRefreshing ? list.ItemsSource.Cast<SharedSchedule>().Select(crew => crew.FullName).OrderBy(name => name).ToList() : null);
                Assert.Equal(week.Select(crew => crew.FullName).OrderBy(name => name), shown);
            });
        }

        [Fact]
        public async Task ExcessActivity_ASignedReport_ShowsAsSentInThePendingReportsList()
        {
            await InTabAsync(tabs => tabs.ProceduresViewModel, async (ProceduresViewModel procedures, Page tab) =>
            {
                var report = await OpenFilledExcessActivityAsync(procedures, tab);
                var sentBefore = (await PendingReportsListAsync(procedures)).Count(entry => !entry.IsPending);

                report.SendReportCommand.Execute(null);

                var list = await PendingReportsListAsync(procedures, entries => entries.Count(entry => !entry.IsPending) > sentBefore);
                Assert.DoesNotContain(list, entry => entry.IsPending);
            });
        }

        [Fact]
        public async Task ExcessActivity_AnOverDutyTimeAtItsLastHour_TakesNoMinutesInItsPicker()
        {
            await InTabAsync(tabs => tabs.ProceduresViewModel, async (ProceduresViewModel procedures, Page tab) =>
            {
                // He picks 3 h, the over-duty field's last hour, then opens its picker again and
                // turns the minutes wheel, which stays at 00, so he confirms 3:00.
                await _program.OpenProcedureAsync(procedures, "ExcessActivity");
                var report = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext as ExcessActivityReportViewModel);
                var page = tab.Navigation.NavigationStack.Last();
                var field = await RunningProgramFixture.Until(() => page.Descendants().OfType<MaterialTimePicker>().Where(shown => shown.LastHourHasNoMinutes).Select(Platform.GetRenderer)
                    .OfType<MaterialTimePickerRenderer>().FirstOrDefault());
                LimitedTimePickerDialog clock = null;
                foreach (var (wheel, value) in new[] { ("hours", 3), ("minutes", 30) })
                {
                    _program.OnMainThread(() => field.Control.EditText.PerformClick());
                    clock = await RunningProgramFixture.Until(() => Android.App.Dialog.Showing.OfType<LimitedTimePickerDialog>().LastOrDefault());
                    _program.OnMainThread(() =>
                    {
                        (wheel == "hours" ? clock.HoursPicker : clock.MinsPicker).Pick(value);
                        clock.FindViewById<Android.Views.View>(Resource.Id.titleTxtView).PerformClick();
                    });
                    await RunningProgramFixture.Until(() => clock.IsShowing ? null : clock);
                }

                Assert.Equal(new TimeSpan(3, 0, 0), report.DutyTimeExceedance.OverDutyTime.Value);
            });
        }

        [Fact]
        public async Task OfflineSwitch_AReportSentOffline_IsSentWhenTheConnectionReturns()
        {
            await InTabAsync(tabs => tabs.ProceduresViewModel, async (ProceduresViewModel procedures, Page tab) =>
            {
                var report = await OpenFilledExcessActivityAsync(procedures, tab);

                // The connection icon of the Procedures tab turns the app offline: the report is
                // kept (an alert says so) and the report closes.
                procedures.WifiIconCommand.Execute(null);
                await RunningProgramFixture.Until(() => procedures.IsConnected ? null : (object)true);
                report.SendReportCommand.Execute(null);
                await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Count == 1 ? (object)true : null);
                await PendingReportsListAsync(procedures, entries => entries.Any(entry => entry.IsPending));

                // Tapped again, the app is online and sends what it kept.
                procedures.WifiIconCommand.Execute(null);
                var list = await PendingReportsListAsync(procedures, entries => procedures.IsConnected && !entries.Any(entry => entry.IsPending));
                Assert.Contains(list, entry => !entry.IsPending);
            });
        }

        [Fact]
        public async Task FlightReport_BothFacilitiesAnswered_ReachTheBackEnd_AndAChangeIsSentAgainFromTheDetail()
        {
            await InTabAsync(tabs => tabs.ProceduresViewModel, async (ProceduresViewModel procedures, Page tab) =>
            {
                var (page, detail) = await OpenFlightReportAsync(procedures, tab, 1236);

                // Its labels show their texts, none a resource key (words joined by '_', as "FlightReport_Aircraft").
                var texts = page.Descendants().OfType<Label>().SelectMany(label => label.FormattedText?.Spans.Select(span => span.Text) ?? new[] { label.Text });
                Assert.DoesNotContain(texts, text => Regex.IsMatch(text ?? "", "^[A-Z][A-Za-z]*(_[A-Za-z]+)+$"));

                // The flight left on time: its delay section shows no minutes of delay.
                Assert.Equal(string.Format(AppResources.FlightReportDetail_Delay_TotalDelayTime, 0), detail.DepartureDelay.TimeText);

                // The stand of each facility and the answers of its questions, tapped on the page;
                // the section shows its unsent changes.
                await AnswerAsync(page, detail.DepartureFacility.Section, answers => answers.First());
                Assert.Contains(AppResources.FlightReport_Status_Modified, page.Descendants().OfType<FacilitySectionView>().First(view => view.BindingContext == detail.DepartureFacility).Descendants().OfType<Label>().Select(label => label.Text));
                await AnswerAsync(page, detail.ArrivalFacility.Section, answers => answers.First());
                var saved = await SendFromDetailAsync(page, detail, 1236);
                Assert.Equal(Answered(detail.DepartureFacility), Answered(saved["DepartureFacility"]));
                Assert.Equal(Answered(detail.ArrivalFacility), Answered(saved["ArrivalFacility"]));
                Assert.All(page.Descendants().OfType<FacilitySectionView>(), view => Assert.Contains(AppResources.FlightReport_Status_Sent, view.Descendants().OfType<Label>().Select(label => label.Text)));

                // The detail now shows the report as the back end keeps it; another arrival answer
                // is sent again.
                await AnswerAsync(page, detail.ArrivalFacility.Section, answers => answers.Last());
                saved = await SendFromDetailAsync(page, detail, 1236);
                Assert.Equal(Answered(detail.ArrivalFacility), Answered(saved["ArrivalFacility"]));
            });
        }

        [Fact]
        public async Task FlightReport_TheDelayOfALateFlight_IsDeclaredAndSent()
        {
            await InTabAsync(tabs => tabs.ProceduresViewModel, async (ProceduresViewModel procedures, Page tab) =>
            {
                // The seed's 1237 left 20 minutes late. Once its report is sent (its departure
                // facility answered), the back end names him its pilot in command, who may declare
                // the delay: he gives its time and reason in its section, which shows its unsent
                // changes, and sends the report again.
                var (page, detail) = await OpenFlightReportAsync(procedures, tab, 1237);
                Assert.Equal(string.Format(AppResources.FlightReportDetail_Delay_TotalDelayTime, 20), detail.DepartureDelay.TimeText);
                await AnswerAsync(page, detail.DepartureFacility.Section, answers => answers.First());
                await SendFromDetailAsync(page, detail, 1237);
                var section = page.Descendants().OfType<DelaySectionView>().Single();
                var time = await RunningProgramFixture.Until(() => section.Descendants().OfType<MaterialTimePicker>().Select(Platform.GetRenderer).OfType<MaterialTimePickerRenderer>()
                    .FirstOrDefault(shown => shown.Element.IsEnabled && shown.Control.EditText.Enabled));
                _program.OnMainThread(() => time.Control.EditText.PerformClick());
                var clock = await RunningProgramFixture.Until(() => Android.App.Dialog.Showing.OfType<LimitedTimePickerDialog>().LastOrDefault());
                _program.OnMainThread(() =>
                {
                    clock.MinsPicker.Value = 20;
                    clock.FindViewById<Android.Views.View>(Resource.Id.titleTxtView).PerformClick();
                });
                var reason = (MaterialAutoCompleteTextFieldRenderer)Platform.GetRenderer(section.Descendants().OfType<MaterialAutoCompleteTextField>().First());
                _program.OnMainThread(() =>
                {
                    reason.Control.EditText.Text = "ATFM";
                    ((Android.Widget.AutoCompleteTextView)reason.Control.EditText).PerformCompletion(0);
                });
                Assert.Contains(AppResources.FlightReport_Status_Modified, section.Descendants().OfType<Label>().Select(label => label.Text));

                var saved = await SendFromDetailAsync(page, detail, 1237);
                var declared = Assert.Single(saved["DepartureDelay"]["DelayAnswers"]);
                Assert.Equal((81, TimeSpan.FromMinutes(20)), ((int)declared["DelayId"], TimeSpan.Parse((string)declared["DelayTime"])));
            });
        }

        [Fact]
        public async Task FlightReport_ANewReportForAFlight_IsListedOnce_AndASecondForItIsRefused()
        {
            await InTabAsync(tabs => tabs.ProceduresViewModel, async (ProceduresViewModel procedures, Page tab) =>
            {
                // Yesterday's flight 1450 from BCN to CDG, typed into a new report and saved; typed
                // again, it is refused.
                await NewFlightReportAsync(await FlightReportListAsync(procedures, tab, reports => true), tab);
                await NewFlightReportAsync(await FlightReportListAsync(procedures, tab, reports => reports.Any(report => report.FlightNumber == 1450)), tab);
                var refused = await RunningProgramFixture.Until(() => PopupNavigation.Instance.PopupStack.OfType<ImageTitleAlert>().LastOrDefault());
                Assert.Equal(string.Format(AppResources.FlightReport_FlightExist, 1450), refused.Title);
                _program.OnMainThread(() => refused.ButtonCommand.Execute(null));

                var list = await FlightReportListAsync(procedures, tab, reports => reports.Any(report => report.FlightNumber == 1450));
                Assert.Single(((FlightReportListViewModel)list.BindingContext).Reports, report => report.FlightNumber == 1450);
            });
        }

        [Fact]
        public async Task FlightReport_ADepartureTypedInSmallLetters_TakesTheAirportsCode()
        {
            await InTabAsync(tabs => tabs.ProceduresViewModel, async (ProceduresViewModel procedures, Page tab) =>
            {
                var list = await FlightReportListAsync(procedures, tab, reports => true);
                _program.OnMainThread(() => list.Descendants().OfType<SvgImageButton>().Single().GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(null));
                var report = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext is FlightReportViewModel { FlightReport: not null } shown ? shown : null);
                var departure = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Last().Descendants().OfType<MaterialAutoCompleteTextField>()
                    .Select(Platform.GetRenderer).OfType<MaterialAutoCompleteTextFieldRenderer>().FirstOrDefault(shown => shown.Control.ItemsSource?.Any() == true));

                // He types BCN in small letters: the field finds the airport and shows its code.
                _program.OnMainThread(() => departure.Control.EditText.Text = "bcn");
                Assert.Equal(("BCN", "BCN"), (departure.Control.Text, report.FlightReport.DepartureAirport.Value));
            });
        }

        [Fact]
        public async Task SignatureView_HandsOnTheDrawnSignature_AsTheFileImageTheReportSendersUpload()
        {
            Xamarin.Forms.Forms.Init(Android.App.Application.Context, null);
            var pad = new SignatureView();

            pad.Strokes = new[] { new[] { new Point(2, 2), new Point(40, 30), new Point(80, 12) } };

            var signature = await RunningProgramFixture.Until(() => string.IsNullOrEmpty(pad.Base64Image) ? null : JsonConvert.DeserializeObject<FileImage>(pad.Base64Image));
            Assert.Equal(".png", signature.Extension);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, Convert.FromBase64String(signature.File).Take(4));
        }

        /// <summary>
        /// Opens the flight report list from the Procedures tab and taps the row of today's flight
        /// <paramref name="flightNumber"/> (the list takes today's flights from the stored roster;
        /// until it is stored the user pulls the list to refresh); returns its detail once loaded.
        /// </summary>
        private async Task<(Page, FlightReportDetailViewModel)> OpenFlightReportAsync(ProceduresViewModel procedures, Page tab, int flightNumber)
        {
            await _program.OpenProcedureAsync(procedures, "Flight");
            var reports = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext as FlightReportListViewModel);
            var list = tab.Navigation.NavigationStack.Last().Descendants().OfType<ListView>().Single();
            var flight = await RunningProgramFixture.Until(() =>
            {
                if (list.ItemsSource?.Cast<NotifyFlightReport>().FirstOrDefault(report => report.FlightNumber == flightNumber) is { } shown)
                {
                    return shown;
                }

                if (!reports.IsBusy && !reports.IsRefreshing)
                {
                    _program.OnMainThread(list.SendRefreshing);
                }

                return null;
            });
            _program.OnMainThread(() => list.NotifyRowTapped(list.ItemsSource.Cast<object>().ToList().IndexOf(flight)));
            var detail = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext is FlightReportDetailViewModel { IsBusy: false, DepartureFacility: not null } shown ? shown : null);
            return (tab.Navigation.NavigationStack.Last(), detail);
        }

        /// <summary>
        /// Taps on <paramref name="page"/> the first stand of a flight report facility, unless it is
        /// picked, and for each question of that stand the answer <paramref name="pick"/> chooses.
        /// </summary>
        private async Task AnswerAsync(Page page, FlightReportFacilitySection facility, Func<List<FlightReportFacilityAnswer>, FlightReportFacilityAnswer> pick)
        {
            var stand = facility.SectorQuestion.PossibleAnswers.First();
            if (!stand.IsSelected)
            {
                await TapAsync(page, stand);
            }

            foreach (var question in await RunningProgramFixture.Until(() => facility.CurrentSections?.SelectMany(section => section.Questions).ToList()))
            {
                await TapAsync(page, pick(question.PossibleAnswers));
            }
        }

        /// <summary>
        /// Taps the view of <paramref name="page"/> that shows <paramref name="item"/>, once it is
        /// shown and takes taps.
        /// </summary>
        private async Task TapAsync(Page page, object item)
        {
            var view = await RunningProgramFixture.Until(() => page.Descendants().OfType<View>().FirstOrDefault(shown => shown is IPressable && shown.IsEnabled && shown.BindingContext == item));
            _program.OnMainThread(() => SimulatorReportsJobTests.Tap(view));
        }

        private static int[] Answered(FlightReportFacility facility) =>
            facility.Section.CurrentSections.SelectMany(section => section.Questions).Prepend(facility.Section.SectorQuestion)
                .Select(question => question.PossibleAnswers.Single(answer => answer.IsSelected).AnswerId).OrderBy(id => id).ToArray();

        private static int[] Answered(JToken facility) =>
            facility["Answers"].Select(answer => (int)answer["PossibleAnswerId"]).OrderBy(id => id).ToArray();

        /// <summary>
        /// Taps the send button the flight report detail shows once it has changes, and confirms the
        /// sections it lists; returns the report the back end then keeps, once the detail shows it
        /// as sent with nothing pending.
        /// </summary>
        private async Task<JToken> SendFromDetailAsync(Page page, FlightReportDetailViewModel detail, int flightNumber)
        {
            var updatedBefore = detail.FlightReport.UpdateOn;
            // The page's send button, in the frame below its sections.
            var send = page.Descendants().OfType<MaterialButton>().Single(button => button.Parent is Frame);
            await RunningProgramFixture.Until(() => send.Parent is VisualElement { IsVisible: true } ? send : null);
            _program.OnMainThread(() => ((MaterialButtonRenderer)Platform.GetRenderer(send)).Control.PerformClick());
            var confirmation = await RunningProgramFixture.Until(() => PopupNavigation.Instance.PopupStack.OfType<TitleQuestionDialog>().LastOrDefault(dialog => dialog.Descendants().OfType<Label>().Any(label => label.Text == AppResources.FlightReportDetail_Check_Before_Send)));
            _program.OnMainThread(() => confirmation.ButtonRightCommand.Execute(null));

            await RunningProgramFixture.Until(() => !detail.IsBusy && detail.FlightReport.ReportId != 0 && detail.FlightReport.UpdateOn != updatedBefore && !detail.FlightReport.IsPendingToSend ? detail : null);
            var saved = await BackendAsync("/v1/crew-reporting/flight-report/crews/10234/reports");
            return saved.Single(report => (int)report["Flight"]["FlightId"]["FlightNumber"] == flightNumber)["Report"];
        }

        /// <summary>
        /// The flight report list's page, opened from the Procedures tab once the open job has
        /// closed, when it has loaded the reports <paramref name="shown"/> waits for.
        /// </summary>
        private async Task<Page> FlightReportListAsync(ProceduresViewModel procedures, Page tab, Func<List<NotifyFlightReport>, bool> shown)
        {
            await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Count == 1 && !PopupNavigation.Instance.PopupStack.Any() ? tab : null);
            await _program.OpenProcedureAsync(procedures, "Flight");
            return await RunningProgramFixture.Until(() =>
            {
                if (tab.Navigation.NavigationStack.LastOrDefault() is not { BindingContext: FlightReportListViewModel { IsBusy: false } list } page)
                {
                    return null;
                }

                if (shown(list.Reports))
                {
                    return page;
                }

                // A report sent while the list read the server's is missing until the next
                // read: she pulls the list to refresh.
                if (!list.IsRefreshing)
                {
                    _program.OnMainThread(page.Descendants().OfType<ListView>().Single().SendRefreshing);
                }

                return null;
            });
        }

        /// <summary>
        /// Taps the flight report list's add button and fills the new report's page with
        /// yesterday's flight 1450 from BCN to CDG, typed and picked in its fields' native views;
        /// then taps its button and confirms. The report closes, and its list with it.
        /// </summary>
        private async Task NewFlightReportAsync(Page list, Page tab)
        {
            _program.OnMainThread(() =>
            {
                var add = list.Descendants().OfType<SvgImageButton>().Single();
                add.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(add);
            });
            await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext is FlightReportViewModel { FlightReport: not null } shown ? shown : null);
            var page = tab.Navigation.NavigationStack.Last();
            var airports = await RunningProgramFixture.Until(() => page.Descendants().OfType<MaterialAutoCompleteTextField>().Select(Platform.GetRenderer).OfType<MaterialAutoCompleteTextFieldRenderer>().ToList() is { Count: 2 } shown ? shown : null);
            _program.OnMainThread(() =>
            {
                airports[0].Control.EditText.Text = "BCN";
                airports[1].Control.EditText.Text = "CDG";
                ((MaterialDatePickerRenderer)Platform.GetRenderer(page.Descendants().OfType<MaterialDatePicker>().Single())).Control.DateSelected = DateTime.Today.AddDays(-1);
                ((MaterialNumericTextFieldRenderer)Platform.GetRenderer(page.Descendants().OfType<MaterialNumericTextField>().Single())).Control.EditText.Text = "1450";
                ((MaterialButtonRenderer)Platform.GetRenderer(page.Descendants().OfType<MaterialButton>().Single())).Control.PerformClick();
            });
            var confirmation = await RunningProgramFixture.Until(() => PopupNavigation.Instance.PopupStack.OfType<TitleQuestionDialog>().LastOrDefault());
            _program.OnMainThread(() => confirmation.ButtonRightCommand.Execute(null));
            await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Count == 1 ? tab : null);
        }

        /// <summary>
        /// The excess activity report opened from the Procedures tab, filled in and signed on its
        /// pad as the crew member does.
        /// </summary>
        private async Task<ExcessActivityReportViewModel> OpenFilledExcessActivityAsync(ProceduresViewModel procedures, Page tab)
        {
            await _program.OpenProcedureAsync(procedures, "ExcessActivity");
            var report = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext as ExcessActivityReportViewModel);
            var page = tab.Navigation.NavigationStack.Last();

            var form = await RunningProgramFixture.Until(() => report.DutyTimeExceedance);
            form.ReportDate.Value = DateTime.Today;
            form.FlightNumber.Value = "1234";
            form.CpName.Value = "Luis Martin";
            form.FoName.Value = "Pedro Ruiz";
            form.JcName.Value = "Ana Sanz";
            form.Aircraft.Value = report.Aircrafts.First().AircraftId;
            form.DepartureTime.Value = new TimeSpan(6, 0, 0);
            form.ArrivalTime.Value = new TimeSpan(20, 0, 0);
            form.OverDutyTime.Value = new TimeSpan(1, 0, 0);
            form.Comments.Value = "Long day";
            _program.OnMainThread(() => page.Descendants().OfType<SignatureView>().Single().Strokes = new[] { new[] { new Point(1, 1), new Point(40, 30), new Point(80, 10) } });
            await RunningProgramFixture.Until(() => form.Signature.Value);
            return report;
        }

        /// <summary>
        /// The entries of the pending-reports list the Procedures tab opens, once they show what
        /// <paramref name="shown"/> waits for (pulled to refresh until then); the list is closed
        /// again, as the back button does.
        /// </summary>
        internal static async Task<List<ReportHistory>> PendingReportsListAsync(ProceduresViewModel procedures, Func<List<ReportHistory>, bool> shown = null)
        {
            await procedures.CmdPendingReports.ExecuteAsync();
            var list = await RunningProgramFixture.Until(() => RunningProgramFixture.Shown() as PendingReportsViewModel);
            try
            {
                return await RunningProgramFixture.Until(() =>
                {
                    var entries = list.PendingReportsList?.ToList();
                    if (entries != null && (shown == null || shown(entries)))
                    {
                        return entries;
                    }

                    if (!list.IsRefreshing)
                    {
                        list.CmdRefreshPendingReports.Execute(null);
                    }

                    return null;
                });
            }
            finally
            {
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(list);
            }
        }

        /// <summary>
        /// Taps the crew area's tab of <paramref name="tabViewModel"/> and does the job there; then
        /// closes what the job left open (its popups, the pages on the tab's root, as the back
        /// button does) and goes back to the first tab.
        /// </summary>
        internal async Task InTabAsync<TViewModel>(Func<TabsViewModel, object> tabViewModel, Func<TViewModel, Page, Task> job)
        {
            var root = (TViewModel)tabViewModel(await _program.CrewTabsAsync());
            var tabbedPage = (TabbedPage)Application.Current.MainPage;
            var firstTab = tabbedPage.CurrentPage;
            var tab = tabbedPage.Children.First(child => child.Navigation.NavigationStack.FirstOrDefault()?.BindingContext is TViewModel shown && Equals(shown, root));
            _program.OnMainThread(() => tabbedPage.CurrentPage = tab);
            try
            {
                await job(root, tab);
            }
            finally
            {
                while (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                }

                for (var back = 0; back < 5 && tab.Navigation.NavigationStack.Count > 1 && tab.Navigation.NavigationStack.Last().BindingContext is IMvxViewModel top; back++)
                {
                    await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(top);
                }

                _program.OnMainThread(() => tabbedPage.CurrentPage = firstTab);
            }
        }

        /// <summary>
        /// What the back-end stand-in answers the signed-in captain on <paramref name="path"/>.
        /// </summary>
        private static async Task<JArray> BackendAsync(string path)
        {
            using var client = RunningProgramFixture.BackendClient(CrewEmail);
            return (JArray)JObject.Parse(await client.GetStringAsync("http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api" + path))["Result"];
        }
    }
}
