using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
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
        public async Task SimReport_FilledForThePilotOfTheDay_IsSentAndLeavesNoPendingReport()
        {
            await _reports.InTabAsync(tabs => tabs.ProceduresViewModel, async (ProceduresViewModel procedures, Page tab) =>
            {
                var sentBefore = (await CrewReportsJobTests.PendingReportsListAsync(procedures)).Count(entry => !entry.IsPending);
                await CrewReportsJobTests.OpenProcedureAsync(procedures, AppResources.MOCK_ID_SIM);
                var report = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext is SimReportViewModel { IsBusy: false, Pilots.Count: > 0 } shown ? shown : null);
                var pad = await SignedPadAsync();

                // The pilot of today's session, the simulator, the session type the pilot's
                // session proposes, a grade for each competence (the result follows) and the
                // remarks, as the user picks them.
                _program.OnMainThread(() =>
                {
                    report.SelectedPilot.Value = report.Pilots.Single();
                    report.SimulatorAnswer.Value = report.SimulatorQuestion.Answers.First();
                    report.SessionTypeAnswer.IsSelected = true;
                    report.SessionTypeSelectedCommand.Execute(null);
                    report.BothSeatsCompletedQuestion.Value.Answers.First().IsSelected = true;
                    foreach (var competence in report.CompetencesResultQuestions.Where(question => question.Value.Answers.Any(answer => answer.Title == "S")))
                    {
                        competence.Value.Answers.First(answer => answer.Title == "S").IsSelected = true;
                        report.ShowSimQuestionsDialogCommand.Execute(competence.Value);
                    }

                    report.DeficiencyAnswer = report.DeficiencyQuestion.Value.Answers.First(answer => answer.Title == "NO");
                    report.DeficiencyAnswer.IsSelected = true;
                    report.TermsAndConditionsPolicyQuestion.Value.IsChecked = true;
                    report.TraineeSignature.Value = pad.Base64Image;
                    report.InstructorSignature.Value = pad.Base64Image;
                    report.SendReportCommand.Execute(null);
                });

                var list = await CrewReportsJobTests.PendingReportsListAsync(procedures, entries => entries.Count(entry => !entry.IsPending) > sentBefore);
                Assert.DoesNotContain(list, entry => entry.IsPending);
            });
        }

        [Fact]
        public async Task SimulatorReport_FilledOnItsPageForATraineeOfTheSession_ReachesTheBackEnd()
        {
            await _reports.InTabAsync(tabs => tabs.ProceduresViewModel, async (ProceduresViewModel procedures, Page tab) =>
            {
                await CrewReportsJobTests.OpenProcedureAsync(procedures, "Simulator");
                var report = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext as SimulatorReportViewModel);
                var page = tab.Navigation.NavigationStack.Last();

                // The day of the session lists its trainees; the instructor picks one, whose
                // questions then load.
                var session = DateTime.Today.AddDays(4);
                _program.OnMainThread(() =>
                {
                    report.Report.SimulatorDate.Value = session;
                    report.OnDateChangedCommand.Execute(null);
                });
                var picker = page.Descendants().OfType<Picker>().Single();
                await RunningProgramFixture.Until(() => picker.IsEnabled && picker.ItemsSource?.Count > 0 ? picker : null);
                _program.OnMainThread(() => picker.SelectedItem = report.Report.Trainees.First(trainee => trainee.Session.SessionType == "SBTO"));
                var form = await RunningProgramFixture.Until(() => report.Report.IsTraineeSelected && !report.IsBusy ? report.Report : null);

                // A grade for each competence (the session result follows), no deficiency, the
                // declarations, and both signatures drawn on the page's pads.
                _program.OnMainThread(() =>
                {
                    foreach (var competence in form.CompetencesSection.Questions.Where(question => question.Value.Code != "SessionResult"))
                    {
                        competence.Value.PossibleAnswers.First(answer => answer.Code == "Standard").IsSelected = true;
                        report.ShowSimQuestionsDialogCommand.Execute(competence.Value);
                    }

                    form.DeficiencyAnswer = form.DeficiencyQuestion.Value.PossibleAnswers.First(answer => answer.Code == "NO");
                    form.DeficiencyAnswer.IsSelected = true;
                    form.DocumentsAreTrue.Value = true;
                    form.TraineePresent.Value = true;
                    form.TermsAndConditionsPolicyQuestion.Value = true;
                    foreach (var pad in page.Descendants().OfType<SignatureView>())
                    {
                        pad.Strokes = Stroke;
                    }
                });
                await RunningProgramFixture.Until(() => !string.IsNullOrEmpty(form.TraineeSignature.Value.Value) && !string.IsNullOrEmpty(form.TrainerSignature.Value.Value) ? form : null);

                // Sent, the report closes; the trainee's next session no longer waits for it.
                var waiting = (bool)(await TraineesAsync(session.AddDays(2))).Single()["HasPendingSessions"];
                _program.OnMainThread(() => report.SendReportCommand.Execute(null));
                await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Count == 1 ? tab : null);
                Assert.Equal(new[] { true, false }, new[] { waiting, (bool)(await TraineesAsync(session.AddDays(2))).Single()["HasPendingSessions"] });
            });
        }

        /// <summary>
        /// A signature drawn on a signature pad, as the pad hands it on.
        /// </summary>
        private async Task<SignatureView> SignedPadAsync()
        {
            SignatureView pad = null;
            _program.OnMainThread(() => pad = new SignatureView { Strokes = Stroke });
            return await RunningProgramFixture.Until(() => string.IsNullOrEmpty(pad.Base64Image) ? null : pad);
        }

        /// <summary>
        /// The captain's trainees of <paramref name="day"/> as the back-end stand-in lists them.
        /// </summary>
        private static async Task<JArray> TraineesAsync(DateTime day)
        {
            var user = Convert.ToBase64String(Encoding.UTF8.GetBytes("luis.martin@airline.example")).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Authorization", $"Bearer standin.{user}.{DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds()}");
            var answer = await client.GetStringAsync($"http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api/v1/crew-reporting/trainees/10234/Date/{day:yyyy-MM-dd}/trainees");
            return (JArray)JObject.Parse(answer)["Result"];
        }
    }
}
