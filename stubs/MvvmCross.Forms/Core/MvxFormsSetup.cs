// Stand-in for MvvmCross.Forms: the platform-neutral part of a Forms setup.
using MvvmCross.Base;
using MvvmCross.Core;
using MvvmCross.Forms.Presenters;
using MvvmCross.Presenters;
using Xamarin.Forms;

namespace MvvmCross.Forms.Core
{
    /// <summary>
    /// Adds the Forms pieces to <see cref="MvxSetup"/>: the Forms main-thread dispatcher, the Forms
    /// application, and a presenter that shows every view model as a Forms page (the page
    /// presenter is also registered as <see cref="IMvxFormsPagePresenter"/>). A platform setup
    /// derives from this; the Forms platform must be initialized before the Forms application is
    /// first read.
    /// </summary>
    public abstract class MvxFormsSetup : MvxSetup
    {
        private Application _formsApplication;

        /// <summary>The Forms application, created on first use.</summary>
        public virtual Application FormsApplication => _formsApplication ?? (_formsApplication = CreateFormsApplication());

        protected abstract Application CreateFormsApplication();

        protected override void InitializeFirstChance()
        {
            base.InitializeFirstChance();
            Mvx.IoCProvider.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(new MvxFormsMainThreadDispatcher());
        }

        protected virtual IMvxFormsPagePresenter CreateFormsPagePresenter(IMvxFormsViewPresenter viewPresenter)
        {
            return new MvxFormsPagePresenter(viewPresenter);
        }

        protected override IMvxViewPresenter CreateViewPresenter()
        {
            var viewPresenter = new MvxFormsViewPresenter(FormsApplication);
            viewPresenter.FormsPagePresenter = CreateFormsPagePresenter(viewPresenter);
            Mvx.IoCProvider.RegisterSingleton(viewPresenter.FormsPagePresenter);
            return viewPresenter;
        }
    }
}
