using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Views;
using View = Android.Views.View;
using Gardaria.Employee.Droid;
using Gardaria.Employee.Droid.Controls.Views;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.Enum;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinCrewImprovementCheck;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using Xunit;
using AndroidX.ViewPager.Widget;
using Newtonsoft.Json.Linq;
using AppResources = Gardaria.Employee.Notify.Resources.AppResources;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The crew member's evaluations and requests of the Procedures tab (cabin route checks,
    /// maintenance cases, additional crew), filled in and sent as the crew member does, against
    /// the back-end stand-in.
    /// </summary>
    [Collection(RunningProgramCollection.Name)]
    public class CrewEvaluationsJobTests
    {
        private readonly RunningProgramFixture _program;

        public CrewEvaluationsJobTests(RunningProgramFixture program)
        {
            _program = program;
        }

        [Fact]
        public async Task Carck_AnEvaluationOfTwoOfMyFlightsCabinCrew_IsSentWithEachOnesSignatures()
        {
            await InProceduresAsync(async (procedures, tab) =>
            {
                await _program.OpenProcedureAsync(procedures, "CARCK");
                var flights = await Shown<CabinAnnualRouteCheckViewModel>(tab, shown => !shown.IsBusy && shown.HasData);
                _program.OnMainThread(() => flights.NavigateToFlightDetailCommand.Execute(flights.Flights.First()));

                // The user touches the rows of the two cabin crew members listed, then the start button.
                var flight = await Shown<CabinAnnualRouteCheckFlightDetailViewModel>(tab, shown => !shown.IsBusy && shown.Crews.Count == 2);
                var detail = await ShownViewAsync(tab);
                var rows = await RunningProgramFixture.Until(() => detail.FindViewById<ViewGroup>(Resource.Id.CabinAnnualRouteCheckFlightDetailCrewsRecViewID) is { ChildCount: 2 } list ? list : null);
                await NativeTouch.TouchAsync(rows.GetChildAt(0));
                await NativeTouch.TouchAsync(rows.GetChildAt(1));
                await RunningProgramFixture.Until(() => flight.SelectedCrewsCount == 2 ? flight : null);
                await NativeTouch.TouchAsync(detail.FindViewById(Resource.Id.CabinAnnualRouteCheckFlightDetailStartEvaluationButton));

                var evaluation = await Shown<CabinAnnualRouteCheckEvaluationViewModel>(tab, shown => shown.CabinAnnualRouteCheckModels.All(model => model.FinalResult != null));
                var models = evaluation.CabinAnnualRouteCheckModels.ToList();
                Assert.Equal(2, models.Count);
                var view = await ShownViewAsync(tab);
                var chips = await RunningProgramFixture.Until(() => view.FindViewById<ViewGroup>(Resource.Id.CabinAnnualRouteCheckPressableContainer) is { ChildCount: 2 } shown ? shown : null);
                var pager = view.FindViewById<ViewPager>(Resource.Id.CabinAnnualRouteCheckEvaluationViewPager);
                var signatures = new Dictionary<int, List<string>>();
                // Sent before anything is answered, each page asks for its final result.
                await NativeTouch.TouchAsync(view.FindViewById(Resource.Id.CabinAnnualRouteCheckEvaluationSendButton));
                for (var crew = 0; crew < 2; crew++)
                {
                    // The user touches the crew member's chip, and his page shows. A swipe
                    // towards the next page before that leaves the first crew member's.
                    var model = models[crew];
                    if (crew == 1)
                    {
                        _program.OnMainThread(() => NativeTouch.Swipe(pager, -pager.Width * 3 / 4, 0));
                        await Task.Delay(1000);
                        Assert.Equal((0, models[0]), (pager.CurrentItem, evaluation.CurrentEvaluation));
                    }

                    await NativeTouch.TouchAsync(chips.GetChildAt(crew));
                    await RunningProgramFixture.Until(() => pager.CurrentItem == crew && evaluation.CurrentEvaluation == model ? pager : null);

                    // The user touches each competence's row on the page shown and answers each
                    // of its behaviours Yes: it is graded from them.
                    var page = await RunningProgramFixture.Until(() => Descendants(pager).Skip(1).FirstOrDefault(shown => shown.Parent == pager && shown.Width > 0 && shown.Left == pager.ScrollX));
                    var result = await RunningProgramFixture.Until(() => page.FindViewById<Droid.Controls.Pressables.Container.PressableScrollableCollectionControl>(Resource.Id.containerResults).ErrorsTextView is { Visibility: ViewStates.Visible } shown ? shown : null);
                    foreach (var question in model.CompetencesQuestions.SelectMany(group => group).ToList())
                    {
                        var list = page.FindViewById<ViewGroup>(Resource.Id.rvCrewDestinationType);
                        var row = await RunningProgramFixture.Until(() => Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt)
                            .FirstOrDefault(shown => shown.FindViewById<Android.Widget.TextView>(Resource.Id.competence_name)?.Text == question.Entity.Title));
                        await NativeTouch.SwipeToAsync(page.FindViewById(Resource.Id.contentScrollView), row);
                        await NativeTouch.TouchAsync(row);
                        var competence = await Shown<CabinAnnualRouteCheckCompetenceViewModel>(tab);
                        _program.OnMainThread(() => competence.Question.SubQuestions.ToList().ForEach(behaviour => behaviour.SelectedAnswer.Value = behaviour.PossibleAnswers.First(answer => answer.Entity.Code == "YES")));
                        await RunningProgramFixture.Until(() => competence.Question.SelectedAnswer.Value);
                        _program.OnMainThread(() => competence.FinishQuestionCommand.Execute());
                        await Shown<CabinAnnualRouteCheckEvaluationViewModel>(tab);
                    }

                    // The final result is graded from the competences once all are answered, which
                    // clears its message; the pads of the page shown are signed, each crew member's
                    // with strokes of his own.
                    await RunningProgramFixture.Until(() => model.FinalResult.SelectedAnswer.Value);
                    _program.OnMainThread(() => Assert.Equal(ViewStates.Gone, result.Visibility));
                    _program.OnMainThread(() => model.CommentsQuestion.Answer.Value = "Calm and clear briefing.");
                    var pads = Descendants(page).OfType<DrawableCanvasView>().ToList();
                    await SignAsync(view, pads, Resource.Id.contentScrollView, 20 * crew);
                    signatures[model.Crew.Id.Value.Value] = pads.Select(pad => pad.CanvasResult.ContentBase64).ToList();
                }

                // Sent with the send button, the evaluation closes back to the Procedures tab.
                await NativeTouch.TouchAsync(view.FindViewById(Resource.Id.CabinAnnualRouteCheckEvaluationSendButton));
                await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Count == 1 ? tab : null);

                // Each crew member's report, as the back end keeps it, carries the signatures of his page.
                using var client = RunningProgramFixture.BackendClient("luis.martin@airline.example");
                var sent = JObject.Parse(await client.GetStringAsync("http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api/v1/carck/reports"))["Result"].Last;
                Assert.Equal(signatures.Keys.OrderBy(id => id), sent["Reports"].Select(report => (int)report["Trainee"]["CrewId"]).OrderBy(id => id));
                Assert.All(sent["Reports"], report => Assert.Equal(signatures[(int)report["Trainee"]["CrewId"]].OrderBy(file => file), report["Files"].Select(file => (string)file["Content"]).OrderBy(file => file)));
            });
        }

        [Fact]
        public async Task Ccic_AnEvaluationOfMyFlightsCabinCrew_IsSent()
        {
            await InProceduresAsync(async (procedures, tab) =>
            {
                await _program.OpenProcedureAsync(procedures, "CCIC");
                var flights = await Shown<CabinCrewImprovementCheckViewModel>(tab, shown => !shown.IsBusy && shown.HasData);
                _program.OnMainThread(() => flights.NavigateToFlightDetailCommand.Execute(flights.Flights.First()));

                var flight = await Shown<CabinCrewImprovementCheckFlightDetailViewModel>(tab, shown => !shown.IsBusy);
                _program.OnMainThread(() =>
                {
                    flight.SelectCrewMemberCommand.Execute(flight.Crews.First());
                    flight.StartEvaluationCommand.Execute();
                });

                var evaluation = await Shown<CabinCrewImprovementCheckEvaluationViewModel>(tab, shown => shown.CabinCrewImprovementCheckModels.All(model => model.FinalResult != null));
                foreach (var model in evaluation.CabinCrewImprovementCheckModels)
                {
                    // Each competence is graded from its behaviours, one of them answered No.
                    foreach (var question in model.CompetencesQuestions.SelectMany(group => group).ToList())
                    {
                        _program.OnMainThread(() => evaluation.NavigateToQuestionCommand.Execute(question));
                        var competence = await Shown<CabinCrewImprovementCheckCompetenceViewModel>(tab);
                        _program.OnMainThread(() => competence.Question.SubQuestions.Select((behaviour, index) => (behaviour, code: index == 0 ? "YES" : "NO")).ToList()
                            .ForEach(answer => answer.behaviour.SelectedAnswer.Value = answer.behaviour.PossibleAnswers.First(possible => possible.Entity.Code == answer.code)));
                        await RunningProgramFixture.Until(() => competence.Question.SelectedAnswer.Value);
                        _program.OnMainThread(() => competence.FinishQuestionCommand.Execute());
                        await Shown<CabinCrewImprovementCheckEvaluationViewModel>(tab);
                    }

                    // The values are rated; the final result, graded from the competences, is below
                    // Good, so a comment is asked for.
                    var final = await RunningProgramFixture.Until(() => model.FinalResult.SelectedAnswer.Value);
                    Assert.Equal("STANDARD", final.Entity.Code);
                    // A touch on the left part of the first value's first star gives half a star,
                    // which clears its answer; touches at the fourth stars' middles rate them 4.
                    await RateValuesAsync(tab, 0.25f, 1);
                    Assert.Null(model.ValuesQuestions.First().First().SelectedAnswer.Value);
                    await RateValuesAsync(tab, 3.5f);
                    Assert.All(model.ValuesQuestions.SelectMany(group => group), value => Assert.Equal("4", value.SelectedAnswer.Value.Entity.Code));
                    _program.OnMainThread(() =>
                    {
                        model.CommentsQuestion.Answer.Value = "Knows the equipment, to practise its use.";
                    });
                }

                await SignAndSendAsync(tab, Resource.Id.crew_information_nestedScrollView, Resource.Id.buttonAccept);
                await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Count == 1 ? tab : null);
            });
        }

        [Fact]
        public void Ccic_ACompetenceWhoseBehavioursScoreBelowEveryGrade_IsLeftUngraded() => _program.OnMainThread(() =>
        {
            // Its lowest grade asks for a score of 1; its one behaviour, answered No, scores 0.
            var yesNo = new[] { new PossibleAnswer { Id = 1, Code = "YES" }, new PossibleAnswer { Id = 2, Code = "NO" } };
            var question = new Question
            {
                SubQuestions = new[] { new Question { Score = 2, SubQuestions = new Question[0], PossibleAnswers = yesNo } },
                PossibleAnswers = new[] { new PossibleAnswer { Id = 11, Code = "STANDARD_MINUS", MinimumScore = 1 }, new PossibleAnswer { Id = 12, Code = "STANDARD", MinimumScore = 2 } }
            }.ToModel(AppResources.Report_Error_EmptySelect);
            var behaviour = question.SubQuestions.Single();
            behaviour.SelectedAnswer.Value = behaviour.PossibleAnswers.First(answer => answer.Entity.Code == "NO");
            question.OnSubQuestionAnsweredCommand.Execute();
            Assert.Null(question.SelectedAnswer.Value);
        });

        [Fact]
        public async Task Moc_ANewCaseOnTheAircraftOfMyLastFlight_IsListedAsTodaysCase()
        {
            await InProceduresAsync(async (procedures, tab) =>
            {
                await _program.OpenProcedureAsync(procedures, "Moc");
                var cases = await Shown<MocReportListViewModel>(tab, shown => !shown.IsBusy);
                _program.OnMainThread(() => cases.NewReportCommand.Execute());

                // The station and aircraft come from his last flight of the day; he describes the
                // fault and sends the case, and the list opened again shows it.
                var report = await Shown<MocReportViewModel>(tab, shown => !shown.IsBusy && shown.Report?.Value.AircraftCode != null);
                var aircraft = report.Report.Value.AircraftCode;
                _program.OnMainThread(() =>
                {
                    report.Report.Value.Description = "Cabin light flickers at row 12.";
                    report.SendReportCommand.Execute();
                });
                await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Count == 1 ? tab : null);

                await _program.OpenProcedureAsync(procedures, "Moc");
                cases = await Shown<MocReportListViewModel>(tab, shown => !shown.IsBusy);
                Assert.Contains(cases.Reports, listed => listed.AircraftCode == aircraft && listed.Subject == "Cabin light flickers at row 12.");
            });
        }

        [Fact]
        public async Task AdditionalCrew_ARequestForAFlightOfToday_IsListedAsActiveAndCancelled()
        {
            await InProceduresAsync(async (procedures, tab) =>
            {
                await _program.OpenProcedureAsync(procedures, "AdditionalCrew");
                await Shown<AdditionalCrewListViewModel>(tab, shown => !shown.IsBusy);
                var list = await ShownViewAsync(tab);
                _program.OnMainThread(() => list.FindViewById(Resource.Id.additional_crew_list_new_button).PerformClick());

                // The user asks for a seat on today's 1300 from Barcelona, a flight he does not operate.
                var request = await Shown<AdditionalCrewViewModel>(tab, shown => !shown.IsBusy && shown.AdditionalCrew != null);
                _program.OnMainThread(() =>
                {
                    request.AdditionalCrew.FlightDateTime.Value = DateTime.Today;
                    request.AdditionalCrew.FlightNumber.Value = "1300";
                    request.AdditionalCrew.DepartureAirport.Value = "BCN";
                    request.SendRequestCommand.Execute();
                });

                // Sent, the form closes (and the list beneath it, as the presenter closes a page
                // over a crew page); the list opened again shows the request as active, in a row
                // with its delete button.
                await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Any(page => page.BindingContext == request) ? null : tab);
                await BackToProceduresAsync(tab);
                await _program.OpenProcedureAsync(procedures, "AdditionalCrew");
                var requests = await Shown<AdditionalCrewListViewModel>(tab, shown => !shown.IsBusy);
                var active = requests.AdditionalCrewRequestList.SelectMany(group => group).Single(listed => listed.RequestActive);
                Assert.Equal((1300, "BCN", DateTime.Today), (active.FlightNumber, active.DepartureAirport, active.FlightDateTime.Date));
                var rows = (await ShownViewAsync(tab)).FindViewById<ViewGroup>(Resource.Id.additional_crew_list_recyclerview);
                var delete = await RunningProgramFixture.Until(() => Enumerable.Range(0, rows.ChildCount).Select(rows.GetChildAt)
                    .FirstOrDefault(row => row.FindViewById<Android.Widget.TextView>(Resource.Id.FlightNumberLegCodeText)?.Text.StartsWith("1300") == true)?.FindViewById(Resource.Id.DeleteButton));

                // He deletes it from the sheet its delete button shows; the back end holds it cancelled.
                _program.OnMainThread(() => delete.PerformClick());
                await TapSheetButtonAsync(_program, AppResources.AdditionalCrewList_DeleteRequest);
                await RunningProgramFixture.Until(() => requests.AdditionalCrewRequestList.SelectMany(group => group).FirstOrDefault(listed => listed.Id == active.Id && !listed.RequestActive));
                using var client = RunningProgramFixture.BackendClient("luis.martin@airline.example");
                var held = JArray.Parse(await client.GetStringAsync("http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api/v1/notify/additionalcrew-reports/10234"));
                Assert.Equal((int)AdditionalCrewStatusEnum.Cancelled, (int)held.Single(listed => (int)listed["Id"] == active.Id)["Status"]["Code"]);
            });
        }

        [Fact]
        public async Task AdditionalCrewManagement_AColleaguesRequestOnMyFlight_IsApproved()
        {
            await InProceduresAsync(async (procedures, tab) =>
            {
                await _program.OpenProcedureAsync(procedures, "AdditionalCrewManagement");
                var management = await Shown<AdditionalCrewManagementViewModel>(tab, shown => !shown.IsBusy && shown.ActiveRequest.Any());

                var view = await ShownViewAsync(tab);
                var active = await RunningProgramFixture.Until(() => Descendants(view).OfType<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>().SingleOrDefault(shown => shown.Adapter is Droid.CustomRecyclerViews.Adapters.AdditionalCrew.AdditionalCrewManagementActiveAdapter));
                string Text(View row, int id) => row.FindViewById<Android.Widget.TextView>(id)?.Text;
                Task<View> Row(string check, Func<View, bool> ready) => RunningProgramFixture.Until(() => Enumerable.Range(0, active.ChildCount).Select(active.GetChildAt)
                    .FirstOrDefault(row => Text(row, Resource.Id.CheckIn) == check && ready(row)));
                async Task TouchAsync(View row, int button)
                {
                    await NativeTouch.SwipeToAsync(active, row.FindViewById(button));
                    await NativeTouch.TouchAsync(row.FindViewById(button));
                }

                // The seed's pending request of the first officer SMD for the captain's flight 1236:
                // the captain touches its row's button, then the approval in the sheet it shows.
                var pending = management.ActiveRequest.SelectMany(group => group).Single(listed => listed.Crew.CrewId == 10733);
                await TouchAsync(await Row("SMD", row => true), Resource.Id.ChangeStatusButton);
                await TapSheetButtonAsync(_program, AppResources.AdditionalCrewManagement_ConfirmApproval);

                var approved = await RunningProgramFixture.Until(() => management.ActiveRequest.SelectMany(group => group)
                    .FirstOrDefault(listed => listed.Id == pending.Id && listed.Status.Code == AdditionalCrewStatusEnum.Approved));
                Assert.Equal(1236, approved.FlightNumber);

                // 1236 has left, so its approval is sent at once: the row shows the request submitted.
                await Row("SMD", row => row.FindViewById(Resource.Id.AcceptedRequestView).Visibility == ViewStates.Visible && Text(row, Resource.Id.AcceptedRequestStatusText) == AppResources.AdditionalCrewManagement_Request_Submitted);
                using var client = RunningProgramFixture.BackendClient("luis.martin@airline.example");
                async Task<JToken> HeldAsync() => JArray.Parse(await client.GetStringAsync("http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api/v1/notify/additionalcrew-reports/management/10234")).Single(listed => (int)listed["Id"] == 902);

                // LGP's request is for his flight 1570 in two days: he approves it with its row's button, it stays
                // open, and the row offers "Reject" and the seat button, with which he gives it seat 3B.
                await TouchAsync(await Row("LGP", row => true), Resource.Id.ChangeStatusButton);
                await TapSheetButtonAsync(_program, AppResources.AdditionalCrewManagement_ConfirmApproval);
                var seated = await Row("LGP", row => Text(row, Resource.Id.ChangeStatusButton) == AppResources.AdditionalCrewManagement_RejectButton && row.FindViewById(Resource.Id.SeatButton).Visibility == ViewStates.Visible);
                var held = await HeldAsync();
                Assert.Equal(((int)AdditionalCrewStatusEnum.Approved, (int)AdditionalCrewProcessEnum.Open), ((int)held["Status"]["Code"], (int)held["Process"]["Code"]));
                await TouchAsync(seated, Resource.Id.SeatButton);
                await TapSheetButtonAsync(_program, AppResources.AdditionalCrewList_Seat);
                var picker = await RunningProgramFixture.Until(() => Android.App.Dialog.Showing.OfType<Droid.Dialogs.DoublePickerDialog>().LastOrDefault());
                _program.OnMainThread(() =>
                {
                    picker.FirstPicker.Pick(2);
                    picker.SecondPicker.Pick(1);
                });
                await NativeTouch.TouchAsync(picker.FindViewById<View>(Resource.Id.titleTxtView));
                seated = await Row("LGP", row => Text(row, Resource.Id.SeatButton) == AppResources.AdditionalCrewList_Seat + " 3B");
                held = await HeldAsync();
                Assert.Equal((3, "B"), ((int)held["Seat"]["Number"], (string)held["Seat"]["Letter"]));

                // "Release seat" clears it; "Reject", confirmed, sends the request back to Requested.
                await TouchAsync(seated, Resource.Id.SeatButton);
                await TapSheetButtonAsync(_program, AppResources.AdditionalCrewManagement_DealocateSeat);
                seated = await Row("LGP", row => Text(row, Resource.Id.SeatButton) == AppResources.AdditionalCrewManagement_AssingSeat);
                Assert.Equal(JTokenType.Null, (await HeldAsync())["Seat"].Type);
                await TouchAsync(seated, Resource.Id.ChangeStatusButton);
                await TapSheetButtonAsync(_program, AppResources.AdditionalCrewManagement_ConfirmRejection);
                await Row("LGP", row => Text(row, Resource.Id.ChangeStatusButton) == AppResources.AdditionalCrewManagement_ApproveButton);
                Assert.Equal((int)AdditionalCrewStatusEnum.Requested, (int)(await HeldAsync())["Status"]["Code"]);

                // He touches the "Previous" tab: its list holds the seed's completed request of DRS.
                var chips = await RunningProgramFixture.Until(() => view.FindViewById<ViewGroup>(Resource.Id.additional_crew_management_pressable_container) is { ChildCount: 2 } shown ? shown : null);
                await NativeTouch.TouchAsync(chips.GetChildAt(1));
                var old = await RunningProgramFixture.Until(() => Descendants(view).OfType<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>().SingleOrDefault(shown => shown.Adapter is Droid.CustomRecyclerViews.Adapters.AdditionalCrew.AdditionalCrewManagementOldAdapter));
                await RunningProgramFixture.Until(() => Enumerable.Range(0, old.ChildCount).Select(old.GetChildAt)
                    .FirstOrDefault(row => row.FindViewById<Android.Widget.TextView>(Resource.Id.CheckIn)?.Text == "DRS"));
            });
        }

        /// <summary>
        /// The user swipes the evaluation page on top of the tab to each signature pad, which
        /// stands 150dp high below the fields in the page's scroll view, and signs it, as
        /// <see cref="SignAsync"/> does. Then the user taps the page's send button.
        /// </summary>
        private async Task SignAndSendAsync(Page tab, int scrollView, int sendButton)
        {
            var view = await ShownViewAsync(tab);
            await SignAsync(view, Descendants(view).OfType<DrawableCanvasView>().ToList(), scrollView, 0);
            await NativeTouch.TouchAsync(view.FindViewById(sendButton));
        }

        /// <summary>
        /// The native view of the page on top of the tab.
        /// </summary>
        private static async Task<View> ShownViewAsync(Page tab)
        {
            var page = tab.Navigation.NavigationStack.Last();
            return (await RunningProgramFixture.Until(() => page.Descendants().OfType<NativePage>().Select(Platform.GetRenderer).FirstOrDefault())).View;
        }

        /// <summary>
        /// The user swipes the pads' scroll view up to each signature pad, which stands 150dp
        /// high, and signs it with a stroke of the finger (down, moves, up, on the main thread, the
        /// stroke shifted <paramref name="shift"/> down) sent to the page's root view where the pad
        /// is shown; the stroke starts where the finger went down and leaves a PNG of it (its
        /// signature bytes in base64) in the signature.
        /// </summary>
        private async Task SignAsync(View view, List<DrawableCanvasView> pads, int scrollView, int shift)
        {
            Assert.NotEmpty(pads);
            foreach (var pad in pads)
            {
                var scroll = (View)pad.Parent;
                while (scroll.Id != scrollView)
                {
                    scroll = (View)scroll.Parent;
                }

                await NativeTouch.SwipeToAsync(scroll, pad);
                _program.OnMainThread(() =>
                {
                    Assert.Equal((int)Math.Round(150 * pad.Resources.DisplayMetrics.Density), pad.Height);
                    var (left, top) = PlaceIn(pad, view);
                    top += shift;
                    view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, left + 40, top + 60, 0));
                    for (var x = 80; x < 600; x += 40)
                    {
                        view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Move, left + x, top + 60 + x % 120, 0));
                    }

                    view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, left + 600, top + 100, 0));
                });
            }

            Assert.All(pads, pad => Assert.StartsWith("iVBORw0KGgo", pad.CanvasResult.ContentBase64));
            Assert.All(pads, pad => Assert.True(pad.CanvasResult.CanvasPoints.Last()[0].X > 0));
        }

        /// <summary>
        /// Where the view is shown in <paramref name="ancestor"/>, its parents' content as scrolled.
        /// </summary>
        private static (int X, int Y) PlaceIn(View view, View ancestor)
        {
            int x = 0, y = 0;
            for (; view != ancestor; view = (View)view.Parent)
            {
                x += view.Left - ((View)view.Parent).ScrollX;
                y += view.Top - ((View)view.Parent).ScrollY;
            }

            return (x, y);
        }

        /// <summary>
        /// Taps the button of the bottom sheet on screen that reads <paramref name="text"/>, on the
        /// main thread, as the user does.
        /// </summary>
        internal static async Task TapSheetButtonAsync(RunningProgramFixture program, string text)
        {
            var button = await RunningProgramFixture.Until(() => Android.App.Dialog.Showing.OfType<Google.Android.Material.BottomSheet.BottomSheetDialog>().LastOrDefault() is { } sheet
                ? Descendants(sheet.Window.DecorView).OfType<Android.Widget.Button>().FirstOrDefault(shown => shown.Text == text) : null);
            await NativeTouch.TouchAsync(button);
        }

        /// <summary>
        /// Touches the first <paramref name="count"/> values' rating bars on the evaluation page on
        /// top <paramref name="starsFromLeft"/> stars from their left (their stars stand 48dp wide),
        /// swiping the page's scroll view to each bar first, as the user does.
        /// </summary>
        private async Task RateValuesAsync(Page tab, float starsFromLeft, int count = int.MaxValue)
        {
            var page = Xamarin.Forms.Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() ?? tab.Navigation.NavigationStack.Last();
            var view = (await RunningProgramFixture.Until(() => page.Descendants().OfType<NativePage>().Select(Platform.GetRenderer).FirstOrDefault())).View;
            var bars = await RunningProgramFixture.Until(() => view.FindViewById<ViewGroup>(Resource.Id.crew_information_values_list) is { ChildCount: > 0 } list
                ? Descendants(list).OfType<Android.Widget.RatingBar>().ToList() : null);
            foreach (var bar in bars.Take(count))
            {
                await NativeTouch.SwipeToAsync(view.FindViewById(Resource.Id.crew_information_nestedScrollView), bar);
                await NativeTouch.TouchAsync(bar, (int)(starsFromLeft * 48 * bar.Resources.DisplayMetrics.Density));
            }
        }

        private static IEnumerable<View> Descendants(View view)
        {
            yield return view;
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    foreach (var child in Descendants(group.GetChildAt(i)))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>
        /// The view model on top (of the modal pages, else of the tab) once it is a
        /// <typeparamref name="TViewModel"/> that shows what <paramref name="ready"/> waits for.
        /// </summary>
        private static Task<TViewModel> Shown<TViewModel>(Page tab, Func<TViewModel, bool> ready = null) where TViewModel : class =>
            RunningProgramFixture.Until(() =>
            {
                var page = Xamarin.Forms.Application.Current.MainPage.Navigation.ModalStack.LastOrDefault() ?? tab.Navigation.NavigationStack.LastOrDefault();
                page = (page as NavigationPage)?.CurrentPage ?? page;
                return page?.BindingContext is TViewModel shown && (ready == null || ready(shown)) ? shown : null;
            });

        /// <summary>
        /// Closes the pages over the Procedures tab's root, as the back button does.
        /// </summary>
        private static async Task BackToProceduresAsync(Page tab)
        {
            for (var back = 0; back < 6 && tab.Navigation.NavigationStack.Count > 1 && tab.Navigation.NavigationStack.Last().BindingContext is IMvxViewModel top; back++)
            {
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(top);
            }
        }

        /// <summary>
        /// Taps the crew area's Procedures tab and does the job there; then closes what the job
        /// left open, as the back button does, and goes back to the first tab.
        /// </summary>
        private async Task InProceduresAsync(Func<ProceduresViewModel, Page, Task> job)
        {
            var procedures = (ProceduresViewModel)(await _program.CrewTabsAsync()).ProceduresViewModel;
            var tabbedPage = (TabbedPage)Xamarin.Forms.Application.Current.MainPage;
            var firstTab = tabbedPage.CurrentPage;
            var tab = tabbedPage.Children.First(child => child.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == procedures);
            _program.OnMainThread(() => tabbedPage.CurrentPage = tab);
            try
            {
                await job(procedures, tab);
            }
            finally
            {
                while (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                }

                while (tabbedPage.Navigation.ModalStack.Any())
                {
                    await tabbedPage.Navigation.PopModalAsync();
                }

                await BackToProceduresAsync(tab);
                _program.OnMainThread(() => tabbedPage.CurrentPage = firstTab);
            }
        }
    }
}
