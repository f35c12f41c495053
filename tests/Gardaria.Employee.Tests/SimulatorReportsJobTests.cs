using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Droid.CustomRenderers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms.Controls.Pickers;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.Forms.Controls.Dialogs;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using Gardaria.Employee.Services.IModels.Pressables;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using AppResources = Gardaria.Employee.Notify.Resources.AppResources;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The instructor's reports on a simulator session, opened from the Procedures tab as the
    /// seed's captain does and filled in for a trainee of the session: each reaches the back end.
    /// </summary>
    [Collection(RunningProgramCollection.Name)]
    public class SimulatorReportsJobTests
    {
        private static readonly Point[][] Stroke = { new[] { new Point(1, 1), new Point(40, 30), new Point(80, 10) } };
        private readonly RunningProgramFixture _program;
        private readonly CrewReportsJobTests _reports;

        public SimulatorReportsJobTests(RunningProgramFixture program)
        {
            _program = program;
            _reports = new CrewReportsJobTests(program);
        }

        [Fact]
        public async Task SimReport_FilledOnItsPageForThePilotOfTheDay_IsSentAndLeavesNoPendingReport()
        {
            await _reports.InTabAsync(tabs => tabs.ProceduresViewModel, async (ProceduresViewModel procedures, Page tab) =>
            {
                var sentBefore = (await CrewReportsJobTests.PendingReportsListAsync(procedures)).Count(entry => !entry.IsPending);
                await _program.OpenProcedureAsync(procedures, AppResources.MOCK_ID_SIM);
                var report = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext is SimReportViewModel { IsBusy: false, Pilots.Count: > 0 } shown ? shown : null);
                var page = tab.Navigation.NavigationStack.Last();

                // The pilot of today's session, picked in the list the pilot field opens; the
                // session type planned for the pilot is then picked, and its sections shown.
                _program.OnMainThread(() => Tap(page.Descendants().OfType<SingleChoice>().Single()));
                var pilots = await RunningProgramFixture.ShownAsync<SelectionViewModel>();
                _program.OnMainThread(() => pilots.ItemTappedCommand.Execute(pilots.ItemList.Single()));
                await RunningProgramFixture.Until(() => report.IsOPCFormSectionVisible && report.NoticesQuestionVisible ? report : null);

                // The simulator, both seats flown, a grade for each competence (the result
                // follows), no deficiency, the terms and both signatures, tapped and drawn on the
                // page; then sent.
                _program.OnMainThread(() =>
                {
                    Tap(Showing(page, report.SimulatorQuestion.Answers.First()));
                    Tap(Showing(page, report.BothSeatsCompletedQuestion.Value.Answers.First()));
                    foreach (var competence in report.CompetencesResultQuestions.Where(question => question.Value.Answers.Any(answer => answer.Title == "S")))
                    {
                        Tap(Showing(page, competence.Value.Answers.First(answer => answer.Title == "S")));
                    }

                    Tap(Showing(page, report.DeficiencyQuestion.Value.Answers.First(answer => answer.Title == "NO")));
                    Tap(page.Descendants().OfType<PressableCheckBox>().Single(box => box.CheckBoxText == AppResources.TermsAndConditions_TextPart));
                    foreach (var pad in page.Descendants().OfType<SignatureView>())
                    {
                        pad.Strokes = Stroke;
                    }
                });
                await RunningProgramFixture.Until(() => !string.IsNullOrEmpty(report.InstructorSignature.Value) && !string.IsNullOrEmpty(report.TraineeSignature.Value) ? report : null);

                // A "P" picked on a competence and its dialog cancelled puts the "S" back, and
                // the competences result with it: competent and open to the instructor again.
                var result = report.CompetencesResultQuestions.Single(question => question.Value.QuestionId == "17").Value;
                var first = report.CompetencesResultQuestions.First(question => question.Value.Answers.Any(answer => answer.Title == "S")).Value;
                _program.OnMainThread(() => Tap(Showing(page, first.Answers.First(answer => answer.Title == "P"))));
                var dialog = await RunningProgramFixture.Until(() => PopupNavigation.Instance.PopupStack.OfType<SimReportDialog>().LastOrDefault());
                _program.OnMainThread(dialog.Descendants().OfType<MaterialButton>().Single(button => button.Text == AppResources.DisplayAlert_Default_Button_Cancel).SendClicked);
                await RunningProgramFixture.Until(() => PopupNavigation.Instance.PopupStack.Any() ? null : dialog);
                Assert.Equal(new[] { true, false, true }, new[] { result.Answers[0].IsSelected, result.Answers[1].IsSelected, result.IsEnabled });
                _program.OnMainThread(() => page.Descendants().OfType<Button>().Single(button => button.Text == AppResources.Report_Send).SendClicked());
                await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Count == 1 ? tab : null);

                var list = await CrewReportsJobTests.PendingReportsListAsync(procedures, entries => entries.Count(entry => !entry.IsPending) > sentBefore);
                Assert.DoesNotContain(list, entry => entry.IsPending);
            });
        }

        [Fact]
        public async Task SimulatorReport_FilledOnItsPageForATraineeOfTheSession_ReachesTheBackEnd()
        {
            await _reports.InTabAsync(tabs => tabs.ProceduresViewModel, async (ProceduresViewModel procedures, Page tab) =>
            {
                await _program.OpenProcedureAsync(procedures, "Simulator");
                var report = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext as SimulatorReportViewModel);
                var page = tab.Navigation.NavigationStack.Last();

                // The day of the session, picked in the date field, lists its trainees; the
                // instructor picks one, whose questions then load.
                var session = DateTime.Today.AddDays(4);
                var date = await RunningProgramFixture.Until(() => Platform.GetRenderer(page.Descendants().OfType<MaterialDatePicker>().Single()) as MaterialDatePickerRenderer);
                _program.OnMainThread(() => date.Control.DateSelected = session);
                var picker = page.Descendants().OfType<Picker>().Single();
                await RunningProgramFixture.Until(() => picker.IsEnabled && picker.ItemsSource?.Count > 0 ? picker : null);
                _program.OnMainThread(() => picker.SelectedItem = report.Report.Trainees.First(trainee => trainee.Session.SessionType == "SBTO"));
                var form = await RunningProgramFixture.Until(() => report.Report.IsTraineeSelected && !report.IsBusy ? report.Report : null);

                // A grade for each competence (the session result follows), no deficiency and the
                // declarations, pressed on the page, and both signatures drawn on its pads.
                _program.OnMainThread(() =>
                {
                    foreach (var competence in form.CompetencesSection.Questions.Where(question => question.Value.Code != "SessionResult"))
                    {
                        Tap(Showing(page, competence.Value.PossibleAnswers.First(answer => answer.Code == "Standard")));
                    }

                    Tap(Showing(page, form.DeficiencyQuestion.Value.PossibleAnswers.First(answer => answer.Code == "NO")));
                    foreach (var declaration in page.Descendants().OfType<PressableCheckBox>())
                    {
                        Tap(declaration);
                    }

                    foreach (var pad in page.Descendants().OfType<SignatureView>())
                    {
                        pad.Strokes = Stroke;
                    }
                });
                await RunningProgramFixture.Until(() => !string.IsNullOrEmpty(form.TraineeSignature.Value.Value) && !string.IsNullOrEmpty(form.TrainerSignature.Value.Value) ? form : null);

                // Sent, the report closes; the trainee's next session no longer waits for it.
                var waiting = (bool)(await TraineesAsync(session.AddDays(2))).Single()["HasPendingSessions"];
                _program.OnMainThread(() => page.Descendants().OfType<Button>().Single(button => button.Text == AppResources.Report_Send).SendClicked());
                await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Count == 1 ? tab : null);
                Assert.Equal(new[] { true, false }, new[] { waiting, (bool)(await TraineesAsync(session.AddDays(2))).Single()["HasPendingSessions"] });
            });
        }

        /// <summary>
        /// Taps <paramref name="view"/> where it takes taps (itself or the frame it shows).
        /// </summary>
        internal static void Tap(View view)
        {
            var target = new[] { view }.Concat(view.Descendants()).OfType<View>().First(element => element.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
            target.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(target);
        }

        /// <summary>
        /// The pressable view of <paramref name="page"/> that shows <paramref name="item"/>.
        /// </summary>
        private static View Showing(Page page, object item) =>
            page.Descendants().OfType<View>().First(view => view is IPressable && view.BindingContext == item);

        /// <summary>
        /// The captain's trainees of <paramref name="day"/> as the back-end stand-in lists them.
        /// </summary>
        private static async Task<JArray> TraineesAsync(DateTime day)
        {
            using var client = RunningProgramFixture.BackendClient("luis.martin@airline.example");
            var answer = await client.GetStringAsync($"http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api/v1/crew-reporting/trainees/10234/Date/{day:yyyy-MM-dd}/trainees");
            return (JArray)JObject.Parse(answer)["Result"];
        }
    }
}
