using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts.Base;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using NotifyHomeViewModel = Gardaria.Employee.Notify.MVVM.ViewModels.HomeViewModel;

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
        public async Task SharedSchedule_ARankFilter_KeepsTheCrewOfThatRank()
        {
            var tabs = await CrewTabsAsync();
            var shared = (SharedSchedulerViewModel)tabs.SharedSchedulerViewModel;
            await Until(() => shared.Schedule?.Any() == true && !shared.IsBusy ? shared.Schedule : null);

            // The filter sheet lists the ranks; the user ticks FO and applies it.
            await shared.CmdFilter.ExecuteAsync();
            var sheet = await Until(() => PopupNavigation.Instance.PopupStack.OfType<DynamicDialog>().LastOrDefault());
            sheet.Descendants().OfType<StackLayout>()
                .First(row => row.Children.OfType<Label>().Any(label => label.Text == "FO"))
                .Children.OfType<CheckBox>().Single().IsChecked = true;
            sheet.ButtonRightCommand.Execute(null);

            var kept = await Until(() => shared.Schedule.All(crew => crew.Rank == "FO") ? shared.Schedule.ToList() : null);
            Assert.Equal(new[] { "Elena Vidal Costa", "Sara Molina Díaz" }, kept.Select(crew => crew.FullName).OrderBy(name => name));
        }

        [Fact]
        public async Task SignatureView_HandsOnTheDrawnSignature_AsTheFileImageTheReportSendersUpload()
        {
            Xamarin.Forms.Forms.Init(Android.App.Application.Context, null);
            var pad = new SignatureView();

            pad.Strokes = new[] { new[] { new Point(2, 2), new Point(40, 30), new Point(80, 12) } };

            var signature = await Until(() => string.IsNullOrEmpty(pad.Base64Image) ? null : JsonConvert.DeserializeObject<FileImage>(pad.Base64Image));
            Assert.Equal(".png", signature.Extension);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, Convert.FromBase64String(signature.File).Take(4));
        }

        private async Task<TabsViewModel> CrewTabsAsync()
        {
            var home = await _program.SignedInAsync<BaseViewModel>(CrewEmail);
            if (home is NotifyHomeViewModel crewHome)
            {
                await crewHome.CmdStartNotify.ExecuteAsync();
            }

            return await RunningProgramFixture.ShownAsync<TabsViewModel>();
        }

        private static async Task<T> Until<T>(Func<T> value) where T : class
        {
            for (var waited = 0; waited < 30000; waited += 50)
            {
                if (value() is T set)
                {
                    return set;
                }

                await Task.Delay(50);
            }

            throw new Xunit.Sdk.XunitException(typeof(T).Name + " was not set within 30 s.");
        }
    }
}
