using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls.Reporting.Sections;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The crew's generic report, the vibration report of the Procedures tab, answered on the
    /// controls its page draws and sent to the back-end stand-in.
    /// </summary>
    [Collection(RunningProgramCollection.Name)]
    public class GenericReportJobTests
    {
        private readonly RunningProgramFixture _program;

        public GenericReportJobTests(RunningProgramFixture program)
        {
            _program = program;
        }

        [Fact]
        public async Task Vibration_TheRequiredAnswersGivenOnTheirControls_IsSentAndLeavesNothingPending()
        {
            var procedures = (ProceduresViewModel)(await _program.CrewTabsAsync()).ProceduresViewModel;
            var tabbedPage = (TabbedPage)Application.Current.MainPage;
            var firstTab = tabbedPage.CurrentPage;
            var tab = tabbedPage.Children.First(child => child.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == procedures);
            _program.OnMainThread(() => tabbedPage.CurrentPage = tab);
            try
            {
                var sentBefore = (await CrewReportsJobTests.PendingReportsListAsync(procedures)).Count(entry => !entry.IsPending);
                await _program.OpenProcedureAsync(procedures, "Vibration");
                var report = await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.LastOrDefault()?.BindingContext as GenericReportViewModel);
                var page = tab.Navigation.NavigationStack.Last();

                // The user opens each folded section, then answers its required questions: types the
                // numbers and texts, taps an option shown side by side, or picks in the list a
                // folded selector opens. The date starts on today.
                var sections = await RunningProgramFixture.Until(() => Drawn(() => page.Descendants().OfType<SectionView>().ToList() is { } drawn && drawn.Count == report.Sections?.Count ? drawn : null));
                foreach (var header in sections.Where(section => section.Section.IsCollapsed).Select(section => section.Children[0]))
                {
                    _program.OnMainThread(() => header.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(header));
                }

                var answers = new[]
                {
                    ("19b07050-d782-4c28-841b-258cfd83434c", "10234"), ("885ff7a2-5b28-46a8-a5e4-f3315239646d", "10301"),
                    ("d8fa5b58-c585-4035-953c-35d81dd89f39", "1236"), ("6947d7c6-437d-46d7-88a5-f6e56c7a603b", "EC-MXB"),
                    ("330257e6-8099-4692-8dbd-c30f7aee908f", "250"), ("af300ef9-cb75-43d5-9446-ec26e70ae7d1", "Cruise"),
                    ("fcf58c54-d234-4c1d-994d-e7c34bea1aa5", "FULL"), ("Vibrations_Observations_FlightControl", "No"),
                    ("d8de70f3-7cb0-4037-ac02-50a214726452", "Cockpit"), ("d588317f-2833-4af3-853e-5d0ce44980d8", "Row 3"),
                    ("5f316280-8cc1-4dad-a4d5-3fedd2137c1d", "NO"), ("6097ba7d-1c12-4483-81cc-eb5776865775", "Light"),
                    ("e17f0ac9-0887-4ff3-8f50-d68640ba8324", "Vertically")
                };
                foreach (var (question, answer) in answers)
                {
                    await AnswerAsync(sections, question, answer);
                }

                _program.OnMainThread(() => report.CmdSendReport.Execute(null));
                await RunningProgramFixture.Until(() => tab.Navigation.NavigationStack.Count == 1 ? tab : null);

                var history = await CrewReportsJobTests.PendingReportsListAsync(procedures, entries => entries.Count(sent => !sent.IsPending) > sentBefore);
                Assert.DoesNotContain(history, sent => sent.IsPending);
            }
            finally
            {
                for (var back = 0; back < 3 && tab.Navigation.NavigationStack.Count > 1 && tab.Navigation.NavigationStack.Last().BindingContext is IMvxViewModel top; back++)
                {
                    await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(top);
                }

                _program.OnMainThread(() => tabbedPage.CurrentPage = firstTab);
            }
        }

        /// <summary>
        /// Answers a question on its control once its section has drawn it: types into its entry,
        /// or taps the option showing <paramref name="answer"/>, on the control or in the list its
        /// folded selector opens (then confirms the list).
        /// </summary>
        private async Task AnswerAsync(List<SectionView> sections, string question, string answer)
        {
            var control = await RunningProgramFixture.Until(() => Drawn(() => sections.Select(section => section.Controls.GetValueOrDefault(question))
                .FirstOrDefault(drawn => drawn?.Descendants().Any(view => view is InputView || view is LabelSelector || (view as Label)?.Text == answer) == true)));
            var folded = control.Descendants().OfType<LabelSelector>().FirstOrDefault();
            var input = control.Descendants().OfType<InputView>().FirstOrDefault();
            _program.OnMainThread(() =>
            {
                if (input != null)
                {
                    input.Text = answer;
                }
                else
                {
                    Tap((Element)folded ?? control, answer);
                }
            });

            if (folded != null)
            {
                var list = await RunningProgramFixture.Until(() => Application.Current.MainPage.Navigation.ModalStack.OfType<Modal>().LastOrDefault());
                _program.OnMainThread(() =>
                {
                    Tap(list, answer);
                    ((IButtonController)list.Descendants().OfType<Button>().Last()).SendClicked();
                });
                await RunningProgramFixture.Until(() => Application.Current.MainPage.Navigation.ModalStack.Contains(list) ? null : list);
            }
        }

        /// <summary>
        /// What the page has drawn so far, read on the main thread, which draws it.
        /// </summary>
        private T Drawn<T>(Func<T> drawn)
        {
            var value = default(T);
            _program.OnMainThread(() => value = drawn());
            return value;
        }

        /// <summary>
        /// Taps the view of <paramref name="within"/> that the user taps to pick
        /// <paramref name="text"/> (the one showing it; a folded selector's, whatever it shows).
        /// </summary>
        private static void Tap(Element within, string text)
        {
            var tapped = within.Descendants().OfType<View>().Last(view => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any()
                && (within is LabelSelector || view.Descendants().OfType<Label>().Any(label => label.Text == text)));
            tapped.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(tapped);
        }
    }
}
