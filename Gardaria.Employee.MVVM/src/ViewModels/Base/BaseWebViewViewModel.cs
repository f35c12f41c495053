/*
 * Abstract base for view models that show web content, holding the HTML to render and a page title
 * as bindable properties.
 */
using Gardaria.Employee.MVVM.ViewModels.Base.New;

namespace Gardaria.Employee.MVVM.ViewModels.Base
{
    public abstract class BaseWebViewViewModel : BaseViewModel
    {
        #region Fields
        private string _innerHtml;

        private string _exportableWebViewPageTitle;
        #endregion

        #region Properties

        /// <summary>
        /// Virtual so a derived view model can change how the HTML is held. SetProperty raises
        /// change notification only when the value differs.
        /// </summary>
        public virtual string InnerHtml
        {
            get { return _innerHtml; }
            set { SetProperty(ref _innerHtml, value); }
        }

        public string ExportableWebViewPageTitle
        {
            get { return _exportableWebViewPageTitle; }
            set { SetProperty(ref _exportableWebViewPageTitle, value); }
        }

        #endregion Properties

        #region Constructors

        protected BaseWebViewViewModel()
        {
        }

        #endregion Constructors
    }
}
