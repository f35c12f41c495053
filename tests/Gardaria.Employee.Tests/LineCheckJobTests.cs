/*
 * Drives the two line check forms end to end through the running program shared by
 * RunningProgramCollection. SentFromProceduresAsync switches to the Procedures tab, opens the
 * procedure by code, answers the role dialog and waits for the report page. It then hands the view
 * model and page to a per-test fill delegate. Each fill sets values on the report model, moves
 * through the sections by pressing the save command and waiting for CurrentSection to change,
 * draws both signatures, and returns the command that sends. Afterwards the helper waits for the
 * stack to return to its root and the pending-reports list to show another sent line check.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.Notify.MVVM.Mappers.Reports.LineCheck;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using AppResources = Gardaria.Employee.Notify.Resources.AppResources;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The line check and the new line check (EBT), opened from the Procedures tab as the seeded
    /// captain, filled in section by section on their pages and sent to the back-end stand-in.
    /// </summary>
    [Collection(RunningProgramCollection.Name)]
    public class LineCheckJobTests
    {
        /// <summary>
        /// Shared by every test in the collection, so the logged-in user, tabs and pages carry
        /// over; the helper's finally block puts the tab bar back.
        /// </summary>
        private readonly RunningProgramFixture _program;

        public LineCheckJobTests(RunningProgramFixture program)
        {
            _program = program;
        }

        [Fact]
        public async Task LineCheck_AFirstOfficersCheck_IsSentAndLeavesNothingPending()
        {
            // Role index 1 is the FO button, per the order in the helper's comment.
            await SentFromProceduresAsync("ARCK", 1, async (LineCheckReportViewModel check, Page page) =>
            {
                // Until is given a function that returns null until the view model has finished
                // loading and exposes its Report.
                var report = await RunningProgramFixture.Until(() => check.IsBusy ? null : check.Report);
                report.PilotName.Value = "Elena Vidal Costa";
                report.PilotLicense.Value = "ES.FCL.10587";
                report.PilotCrewId.Value = "10587";
                report.Base.Value = "BCN";
                // Choosing the sector goes through the page's only Picker on the main thread, as a
                // tap would, rather than through the model.
                _program.OnMainThread(() => page.Descendants().OfType<Picker>().Single().SelectedItem = KnownLineCheckSector.PF);
                // The same command saves each section and, at the end, sends; each save is
                // confirmed by the section it moves to.
                await SaveAsync(check.SendReportCommand, () => report.CurrentSection == KnownLineCheckSection.FirstSector);

                // The questions of her sector as pilot flying, then of the other as pilot monitoring.
                Assert.Equal("PF", report.FirstSectorSections.Single().Sector);
                report.FirstSectorAircraft.Value = "EC-MXA";
                report.FirstSectorFlightNumber.Value = "1234";
                report.FirstSectorFrom.Value = "BCN";
                report.FirstSectorTo.Value = "CDG";
                await SaveAsync(check.SendReportCommand, () => report.CurrentSection == KnownLineCheckSection.SecondSector);
                // The second sector is expected to take the other role, PM, without the test
                // choosing it.
                Assert.Equal("PM", report.SecondSectorSections.Single().Sector);
                report.SecondSectorFlightNumber.Value = "1235";
                report.SecondSectorFrom.Value = "CDG";
                report.SecondSectorTo.Value = "BCN";
                await SaveAsync(check.SendReportCommand, () => report.CurrentSection == KnownLineCheckSection.Remarks);

                report.TotalOutcome.Value = "8";
                report.RemarksAndRecommendations.Value = "Standard line check";
                _program.OnMainThread(() =>
                {
                    // Every radio button whose value is "true" is checked, giving that answer to
                    // each choice on the remarks section.
                    foreach (var radio in page.Descendants().OfType<RadioButton>().Where(radio => (string)radio.Value == "true"))
                    {
                        radio.IsChecked = true;
                    }
                });
                await SignAsync(page, () => report.SignatureSupervisorBase64.Value, () => report.SignatureSupervisedBase64.Value);
                // Returned rather than run here, so that the helper executes it and then checks
                // the result.
                return check.SendReportCommand;
            });
        }

        [Fact]
        public async Task NewLineCheck_ACaptainsEbtCheck_IsSentAndLeavesNothingPending()
        {
            // Role index 0 is the CP button.
            await SentFromProceduresAsync("EBT", 0, async (NewLineCheckReportViewModel check, Page page) =>
            {
                var report = await RunningProgramFixture.Until(() => check.IsBusy ? null : check.Report);
                report.PilotName.Value = "Marc Ferrer Vila";
                report.PilotLicense.Value = "ES.FCL.10612";
                // Unlike the line check, the crew id and flight numbers of this report are set as
                // numbers.
                report.PilotCrewId.Value = 10612;
                report.Base.Value = "BCN";
                // Choosing PM as the first sector goes through the page's Picker, as in the line
                // check.
                _program.OnMainThread(() => page.Descendants().OfType<Picker>().Single().SelectedItem = KnownLineCheckSector.PM);
                await SaveAsync(check.SaveAndSendReportCommand, () => report.CurrentSection == KnownNewLineCheckSection.FirstSector);
                report.FirstSectorAircraft.Value = "EC-MXB";
                report.FirstSectorFlightNumber.Value = 1450;
                report.FirstSectorFrom.Value = "BCN";
                report.FirstSectorTo.Value = "CDG";
                await SaveAsync(check.SaveAndSendReportCommand, () => report.CurrentSection == KnownNewLineCheckSection.SecondSector);
                report.SecondSectorFlightNumber.Value = 1451;
                report.SecondSectorFrom.Value = "CDG";
                report.SecondSectorTo.Value = "BCN";

                // The competences and the events keep the standard rating each starts on.
                await SaveAsync(check.SaveAndSendReportCommand, () => report.CurrentSection == KnownNewLineCheckSection.CompetenceResult);
                // These two saves change nothing, so the report moves through the competence
                // results and events with their starting ratings.
                await SaveAsync(check.SaveAndSendReportCommand, () => report.CurrentSection == KnownNewLineCheckSection.Events);
                await SaveAsync(check.SaveAndSendReportCommand, () => report.CurrentSection == KnownNewLineCheckSection.Remarks);

                // The overall rating is expected to read "true" when no rating was changed.
                Assert.Equal("true", report.Valoration.Value);
                report.RemarksAndRecommendations.Value = "Standard EBT check";
                await SignAsync(page, () => report.SignatureSupervisorBase64.Value, () => report.SignatureSupervisedBase64.Value);
                return check.SaveAndSendReportCommand;
            });
        }

        /// <summary>
        /// Opens the Procedures tab's entry of <paramref name="code"/> for the role of the
        /// <paramref name="role"/>th button, fills the report in with <paramref name="fill"/>,
        /// presses the send button it returns, and checks the pending-reports list: one more line
        /// check sent, none pending. Then goes back to the first tab.
        /// </summary>
        private async Task SentFromProceduresAsync<TViewModel>(string code, int role, Func<TViewModel, Page, Task<IMvxAsyncCommand>> fill)
            where TViewModel : Gardaria.Employee.MVVM.ViewModels.Base.New.BaseViewModel
        {
            // The tab view models come from the shared program; the Procedures one is the entry
            // point for both reports.
            var procedures = (ProceduresViewModel)(await _program.CrewTabsAsync()).ProceduresViewModel;
            var tabbedPage = (TabbedPage)Application.Current.MainPage;
            var firstTab = tabbedPage.CurrentPage;
            // The Procedures tab is the child whose root page is bound to that view model, and the
            // first tab is kept to return to later.
            var tab = tabbedPage.Children.First(child => child.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == procedures);
            _program.OnMainThread(() => tabbedPage.CurrentPage = tab);
            try
            {
                // Sent line checks and EBT checks are both listed under the line check title, so
                // both tests count entries with that name.
                var sentBefore = (await CrewReportsJobTests.PendingReportsListAsync(procedures)).Count(entry => entry.Name == AppResources.Report_LC_Title);
                await _program.OpenProcedureAsync(procedures, code);
                // The user picks the role of the pilot checked (the buttons of CP, FO and both, in
                // that order) and confirms.
                var roles = await RunningProgramFixture.Until(() => PopupNavigation.Instance.PopupStack.OfType<TitleQuestionDialog>().LastOrDefault());
                _program.OnMainThread(() =>
                {
                    ((Layout<View>)roles.Body).Children.OfType<Button>().ElementAt(role).SendClicked();
                    roles.ButtonRightCommand.Execute(null);
                });
                // Waits until the top page is bound to the expected view model type and it has
                // stopped loading.
                var check = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext is TViewModel { IsBusy: false } shown ? shown : null);

                var send = await fill(check, tab.Navigation.NavigationStack.Last());
                // Sending runs on the main thread, like every other UI action here.
                _program.OnMainThread(() => send.Execute(null));

                // The report pages are expected to close after sending, leaving only the tab's
                // root page.
                await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Count == 1 ? tab : null);
                // Waits until sent, not pending, line check entries outnumber those counted before
                // opening the form.
                var list = await CrewReportsJobTests.PendingReportsListAsync(procedures, entries => entries.Count(e => e.Name == AppResources.Report_LC_Title && !e.IsPending) > sentBefore);
                // No entry of any kind may be left pending.
                Assert.DoesNotContain(list, e => e.IsPending);
            }
            finally
            {
                // If a test failed midway, pages above the root are closed through the navigation
                // service, at most five times. It stops early when the top page is not bound to a
                // view model, so it never loops without end.
                for (var back = 0; back < 5 && tab.Navigation.NavigationStack.Count > 1 && tab.Navigation.NavigationStack.Last().BindingContext is IMvxViewModel top; back++)
                {
                    await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(top);
                }

                // Returns to the tab that was showing before, so the next test starts from the
                // same place.
                _program.OnMainThread(() => tabbedPage.CurrentPage = firstTab);
            }
        }

        /// <summary>
        /// Presses the report's save button, as the user does once a section is filled in, and
        /// waits for the report to move on.
        /// </summary>
        private async Task SaveAsync(IMvxAsyncCommand save, Func<bool> movedOn)
        {
            _program.OnMainThread(() => save.Execute(null));
            // The command is returned only as a non-null signal to Until; the wait ends once the
            // section has moved on.
            await RunningProgramFixture.Until(() => movedOn() ? save : null);
        }

        /// <summary>
        /// Draws a signature on each of the page's two pads, the supervisor's and the pilot's.
        /// </summary>
        private async Task SignAsync(Page page, Func<string> supervisor, Func<string> supervised)
        {
            _program.OnMainThread(() =>
            {
                foreach (var pad in page.Descendants().OfType<SignatureView>())
                {
                    // Each pad gets one three-point stroke; setting Strokes is expected to fill
                    // that pad's base64 signature field.
                    pad.Strokes = new[] { new[] { new Point(1, 1), new Point(40, 30), new Point(80, 10) } };
                }
            });
            // Waits until both signature fields are non-empty.
            await RunningProgramFixture.Until(() => string.IsNullOrEmpty(supervisor()) || string.IsNullOrEmpty(supervised()) ? null : page);
        }
    }

    /// <summary>
    /// The line check drafts kept on the device, read back to continue them.
    /// </summary>
    public class LineCheckDraftTests
    {
        [Fact]
        public void ADraftReadBack_TakesItsSector_AsTheOneAChangeOfSectorIsCheckedAgainst()
        {
            // The drafts give their signatures as empty arrays, and each stops partway, at the
            // second sector or at the events.
            var lineCheck = new WelsaLin.Domain.LineCheck.ValueObject.LineCheckReport { ReportRole = "FO", CurrentSection = "SecondSector", FirstSector = "PM", SignatureSupervisor = "[]", SignatureSupervised = "[]" };
            var ebt = new WelsaLin.Domain.LineCheck.ValueObject.NewLineCheckReport { ReportRole = "CP", CurrentSection = "Events", FirstSector = "PF", SignatureSupervisor = "[]", SignatureSupervised = "[]" };

            // Reading a draft back copies its stored FirstSector into PreviousFirstSector, so a
            // later change of sector is compared with what was saved.
            Assert.Equal(KnownLineCheckSector.PM, LineCheckReportMapper.Convert(lineCheck).PreviousFirstSector);
            Assert.Equal(KnownLineCheckSector.PF, LineCheckReportMapper.NewConvert(ebt).PreviousFirstSector);
        }
    }
}
