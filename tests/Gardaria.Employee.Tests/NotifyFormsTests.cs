/*
 * Checks three parts of the crew area's Forms layer, with no running program. A page that
 * MvvmCross's Forms presenter builds for a prepared view model is bound to that same instance, and
 * its labels change when the view model changes. A mandatory attach-image field shows its title in
 * the form FieldControlBase marks it with. The session-type converter enables an option only for
 * the types planned for the chosen pilot. The two page tests run inside
 * HeadlessForms.OnMainThread, initialise Xamarin.Forms first, and build a container before any
 * view or view model is made.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Entities.Enums;
using Gardaria.Employee.Notify.Forms.Controls.FileAttachment;
using Gardaria.Employee.Notify.Forms.Converters.Reports.Simulator;
using Gardaria.Employee.Notify.Forms.Pages.MoreOptions;
using Gardaria.Employee.Notify.MVVM.Models;
using Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions;
using Gardaria.Employee.Notify.Services.IServices;
using Gardaria.Employee.Services.IServices;
using MvvmCross.Forms.Presenters;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The crew area's Forms pages: a page made by the presenter for its view model shows that
    /// view model's state and follows its changes; and the rule the simulator report's session
    /// type options rest on.
    /// </summary>
    public class NotifyFormsTests
    {
        [Fact]
        public void AppVersionPage_MadeByThePresenter_ShowsItsViewModelsState() => HeadlessForms.OnMainThread(() =>
        {
            // Forms.Init has to run before any page or control is created here, and a bare
            // Activity serves as its context.
            Xamarin.Forms.Forms.Init(new Android.App.Activity(), null);
            var viewModel = CreateAppVersionViewModel();
            viewModel.VersionItem = new VersionAppItem { Version = "Versió 5.2.1", UpdatedLabel = "Actualitzat el 01/03/2024" };
            viewModel.CurrentEndPoint = "http://127.0.0.1:5080/notify";

            // CreatePage takes the view model from the instance request rather than making a new
            // one, which the Assert.Same below checks.
            var presenter = new MvxFormsPagePresenter(null);
            var page = presenter.CreatePage(typeof(AppVersionPage), new MvxViewModelInstanceRequest(viewModel), new MvxContentPagePresentationAttribute());

            var appVersionPage = Assert.IsType<AppVersionPage>(page);
            Assert.Same(viewModel, appVersionPage.ViewModel);
            var labels = appVersionPage.Descendants().OfType<Label>().ToList();
            Assert.Contains(labels, label => label.Text == "Versió 5.2.1");
            Assert.Contains(labels, label => label.Text == "Actualitzat el 01/03/2024");
            // Assert.Single also proves the end point shows in exactly one label, and that label
            // starts hidden.
            var endPointLabel = Assert.Single(labels, label => label.Text == "http://127.0.0.1:5080/notify");
            Assert.False(endPointLabel.IsVisible);

            // The page follows the view model: a new version and the revealed end point show at once.
            viewModel.VersionItem = new VersionAppItem { Version = "Versió 5.3.0", UpdatedLabel = "Ja dispose de l'última versió." };
            viewModel.IsSecretVisible = true;

            // The labels are read again because their texts changed, while endPointLabel is the
            // same object found before, so its new visibility shows that the existing label
            // follows IsSecretVisible.
            labels = appVersionPage.Descendants().OfType<Label>().ToList();
            Assert.Contains(labels, label => label.Text == "Versió 5.3.0");
            Assert.DoesNotContain(labels, label => label.Text == "Versió 5.2.1");
            Assert.True(endPointLabel.IsVisible);
        });

        [Fact]
        public void AttachImageView_MadeForAMandatoryQuestion_ShowsTheQuestionMarked() => HeadlessForms.OnMainThread(() =>
        {
            Xamarin.Forms.Forms.Init(new Android.App.Activity(), null);
            // The container is built before the field is created, so the two service types are
            // registered when the field's code asks for them.
            HeadlessForms.CreateContainer(new[] { typeof(IConnectionService) }, typeof(INotifyDialogService));

            // The upload callback does nothing because no file is picked in this test.
            var field = AttachImageView.CreateElement("damage", "Photo of the damage", true, (file, id) => { });

            var marked = FieldControlBase.MarkQuestionAsMandatory("Photo of the damage");
            Assert.Contains(field.Descendants().OfType<Label>(), label => label.Text == marked);
        });

        [Fact]
        public void SessionTypeOption_IsEnabledOnlyForTheSelectedPilotsSessionTypes()
        {
            // The converter takes the pilot as its value and the option's Label as its parameter,
            // and it reads the option's title from that label's BindingContext.
            var converter = new SessionTypeEnabledConverter();
            var pilot = new PilotSim { Name = "Marta Soler", SessionTypes = new List<SimSessionTypeEnum> { SimSessionTypeEnum.LPC, SimSessionTypeEnum.RT } };
            var lpcOption = new Label { BindingContext = new SimAnswer { Title = "OPC + LPC" } };
            var rtOption = new Label { BindingContext = new SimAnswer { Title = "RT" } };
            var opcOption = new Label { BindingContext = new SimAnswer { Title = "OPC" } };

            // The pilot has LPC and RT, so "OPC + LPC" is enabled through its LPC part, even
            // though plain "OPC" is not.
            Assert.Equal(true, converter.Convert(pilot, typeof(bool), lpcOption, null));
            Assert.Equal(true, converter.Convert(pilot, typeof(bool), rtOption, null));
            Assert.Equal(false, converter.Convert(pilot, typeof(bool), opcOption, null));

            // No pilot chosen yet: no session type can be picked.
            Assert.Equal(false, converter.Convert(null, typeof(bool), rtOption, null));
        }

        /// <summary>
        /// Builds the view model through the container, as navigation does, with every service
        /// its base and its constructor resolve answering through a silent stand-in.
        /// </summary>
        private static AppVersionViewModel CreateAppVersionViewModel()
        {
            // Both service types are registered because the view model's base and constructor
            // resolve them when IoCConstruct builds it.
            var ioc = HeadlessForms.CreateContainer(new[] { typeof(IConnectionService), typeof(IManagementSettings) }, typeof(INotifyDialogService));
            return (AppVersionViewModel)ioc.IoCConstruct(typeof(AppVersionViewModel));
        }
    }
}
