/*
 * A dialog that exposes a bindable appearing command and item list, and can clear the pressed
 * state of pressable controls inside it. CheckValues walks the logical tree and stores each
 * IPressable it finds in a shared list. DisableAllCheckBox then sets Pressed to false on every
 * stored element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Gardaria.Employee.Services.IModels.Pressables;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.Dialogs
{
    public partial class SimReportDialog : TitleQuestionDialog
    {
        #region BindableProperties

        /// <summary>
        /// No default value is given, so the command reads as null until something binds it.
        /// </summary>
        public static readonly BindableProperty OnAppearingCommandProperty = BindableProperty.Create("OnAppearingCommand", typeof(ICommand), typeof(ICommand));

        public ICommand OnAppearingCommand
        {
            get { return (ICommand)GetValue(OnAppearingCommandProperty); }
            set { SetValue(OnAppearingCommandProperty, value); }
        }

        /// <summary>
        /// The binding is one-way, and OnItemSourceChanged runs whenever a new list is assigned.
        /// </summary>
        public static readonly BindableProperty ItemSourceProperty = BindableProperty.Create("ItemSource", typeof(IList<object>), typeof(IList<View>), null, BindingMode.OneWay, null, OnItemSourceChanged);

        public IList<object> ItemSource
        {
            get { return (List<object>)GetValue(ItemSourceProperty); }
            set { SetValue(ItemSourceProperty, value); }
        }

        static void OnItemSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var self = (SimReportDialog)bindable;

            foreach (var item in ((IList<object>)newValue))
            {
                
            }
        }
        #endregion

        /// <summary>
        /// Filled by CheckValues and read by DisableAllCheckBox.
        /// </summary>
        private IList<Element> _iPressableElementList;        
        private IList<object> _iPressableElementListCopy;
        public SimReportDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Searches depth-first. An IPressable child is stored and not descended into, so a
        /// pressable nested inside another pressable is not collected. Any other child is searched
        /// recursively.
        /// </summary>
        private void CheckValues(IElementController view)
        {
            foreach (var item in view.LogicalChildren.Where(x => true))
            {
                if (item is IPressable)
                {
                    _iPressableElementList.Add(item);
                }
                else
                {
                    CheckValues(item);
                }
            }
        }
  
        public void DisableAllCheckBox()
        {
            // A null list means nothing has been collected, so the method does nothing.
            if (_iPressableElementList == null)
                return;

            foreach (var item in _iPressableElementList)
            {
                ((IPressable)item).Pressed = false;
            }
        }
    }
}
