/*
 * A Xamarin.Forms dialog that exposes a bindable OnAppearingCommand and can clear the Pressed
 * state of IPressable elements. CheckValues walks the logical tree depth-first and stores the
 * elements it finds; DisableAllCheckBox then resets the stored elements, so it has an effect only
 * after collection has filled the list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Gardaria.Employee.Services.IModels.Pressables;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LineCheckReportDialog
    {
        #region Private attrs

        /// <summary>
        /// Shared between CheckValues, which fills it, and DisableAllCheckBox, which reads it.
        /// </summary>
        private IList<Element> _iPressableElementList;

        #endregion
        /// <summary>
        /// Defaults to null and binds one-way, from source to dialog.
        /// </summary>
        public static readonly BindableProperty OnAppearingCommandProperty =
            BindableProperty.Create(nameof(OnAppearingCommand),
                typeof(ICommand),
                typeof(ICommand), null,
                BindingMode.OneWay);

        public ICommand OnAppearingCommand
        {
            get => (ICommand) GetValue(OnAppearingCommandProperty);
            set => SetValue(OnAppearingCommandProperty, value);
        }
        public LineCheckReportDialog()
        {
            InitializeComponent();
        }

        private void CheckValues(IElementController view)
        {
            foreach (Element w in view.LogicalChildren.Where(x => true))
            {  
                // The children of an IPressable are never visited, so a pressable nested inside
                // another pressable is not collected.
                if (w is IPressable)
                    _iPressableElementList.Add(w);
                else
                    CheckValues(w);
            }
        }

        public void DisableAllCheckBox()
        {
            // A null list means nothing was collected, so the method returns without changing
            // anything.
            if (_iPressableElementList == null) return;

            foreach (var element in _iPressableElementList)
            {
                ((IPressable)element).Pressed = false;
            }
        }
    }
}
