/*
 * Shows attachments in a horizontal list with a counter label in the form "count/limit". The
 * constructor watches the inner list's ItemsSource. When that becomes an ObservableCollection of
 * AttachmentFile, the control subscribes to its changes and recounts at once. MaxFiles decides
 * whether the counter label is visible at all.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Gardaria.Employee.MVVM.Models.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachmentsList : ContentView
    {
        #region Bindable Properties
        /// <summary>
        /// A null or zero limit hides the counter, and any other value shows it. This callback only
        /// sets visibility, so the label text picks up a new limit on the next recount.
        /// </summary>
        public static readonly BindableProperty MaxFilesProperty = BindableProperty.Create(nameof(MaxFiles), typeof(int?), typeof(AttachmentsList), null, BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var attachmentsList = bindable as AttachmentsList;
                attachmentsList.CounterLabel.IsVisible = attachmentsList.MaxFiles == null || attachmentsList.MaxFiles.Value == 0 ? false : true;
            });
        #endregion

        #region Public properties
        public int? MaxFiles
        {
            get
            {
                return  (int?)GetValue(MaxFilesProperty);
            }
            set
            {
                SetValue(MaxFilesProperty, value);
            }
        }
        #endregion

        //------------------------------------------------------------------------------------------------------------

        #region Constructor

        public AttachmentsList()
        {
            InitializeComponent();
            // Removing the handler before adding it keeps a single subscription.
            this.horizontalListView.PropertyChanged -= OnHorizonalListViewPropertyChanged;
            this.horizontalListView.PropertyChanged += OnHorizonalListViewPropertyChanged;

        }

        private void OnHorizonalListViewPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (nameof(this.horizontalListView.ItemsSource) == e.PropertyName)
            {
                if (this.horizontalListView.ItemsSource is ObservableCollection<AttachmentFile> collection)
                {
                    // Unsubscribing first stops a collection that is assigned again from being
                    // counted twice per change.
                    collection.CollectionChanged -= OnCollectionChanged;
                    collection.CollectionChanged += OnCollectionChanged;
                    // Called with null arguments to show the count for items already present,
                    // since the handler reads neither argument.
                    OnCollectionChanged(null, null);
                }
            }
        }

        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The item named "AddButton" is left out of the count. For example, three files plus
            // that item with MaxFiles 5 give "3/5".
            var counter = (this.horizontalListView.ItemsSource as ObservableCollection<AttachmentFile>).Count(a => a.Name != "AddButton");
            this.CounterLabel.Text = $"{counter}/{this.MaxFiles}";
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Gives callers direct access to the inner list view.
        /// </summary>
        public Controls.HorizontalListView.HVScrollGridView HorizontalListView
        {
            get
            {
                return horizontalListView;
            }
        }
        #endregion
    }
}
