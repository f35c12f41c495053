/*
 * Builds a composite view from one inflated layout that holds a hint label, an error label and the
 * tile collection. Hint and the error properties drive the two labels. ItemsSource, SelectedItem,
 * OnSelectedChangedCommand and IsEnabled read and write straight through to the inner collection,
 * so bindings on this control act on that collection directly. The views are looked up once in
 * InitControl, and every property that touches them needs that step to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Commands;
using Gardaria.Employee.Services.IModels.Pressables;
using WelsaLin.CrossCutting;
namespace Gardaria.Employee.Droid.Controls.Pressables.Container
{
    /// <summary>
    /// Wraps the tile collection with a hint and an error line and forwards the main properties to
    /// the inner collection.
    /// </summary>
    public class PressableScrollableCollectionControl : LinearLayout
    {
        public string Hint
        {
            // There is no backing field: the getter and setter read and write the hint label's
            // text directly.
            get => HintTextView.Text; set => HintTextView.Text = value;
        }
        private IList<string> _errors;
        public IList<string> Errors
        {
            // The whole list is kept, but only its first entry is shown. For example, a list
            // holding "Required" and "Too long" displays "Required".
            get => _errors; set
            {
                _errors = value;

                // A null or empty list clears the previously shown error.
                if (_errors.IsNullOrEmpty())
                {
                    Error = null;
                    return;
                }

                Error = _errors.FirstOrDefault();
            }
        }

        private string _error;
        public string Error
        {
            get => _error;
            set
            {
                // Error can also be set directly, bypassing Errors, in which case Errors keeps
                // whatever list it held before.
                _error = value;
                ErrorsTextView.Text = _error;
                // The error line takes no space when there is no message.
                ErrorsTextView.Visibility = _error.IsNullOrEmpty() ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public IEnumerable ItemsSource
        {
            // Nothing is stored here. Setting the source goes through the inner collection to its
            // adapter, which resizes a grid layout to one column per item and refreshes the tiles.
            get => PressableScrollableCollection.ItemsSource;
            set => PressableScrollableCollection.ItemsSource = value;
        }

        public IPressable SelectedItem
        {
            get => PressableScrollableCollection.SelectedItem;
            // Setting the selection goes through the inner collection, which updates the adapter's
            // pressed tiles and then raises its change event and command.
            set => PressableScrollableCollection.SelectedItem = value;
        }

        public IMvxCommand OnSelectedChangedCommand
        {
            get => PressableScrollableCollection.OnSelectedChangedCommand;
            set => PressableScrollableCollection.OnSelectedChangedCommand = value;
        }

        public TextView HintTextView { get; private set; }

        public TextView ErrorsTextView { get; private set; }

        public PressableScrollableCollection PressableScrollableCollection { get; private set; }

        /// <summary>
        /// The enabled state lives only in the inner collection and its adapter. This
        /// LinearLayout's own Enabled state is not touched.
        /// </summary>
        public bool IsEnabled
        {
            get => PressableScrollableCollection.IsEnabled;
            set => PressableScrollableCollection.IsEnabled = value;
        }

        protected PressableScrollableCollectionControl(nint javaReference, Android.Runtime.JniHandleOwnership transfer)
                : base(javaReference, transfer)
        {
        }

        public PressableScrollableCollectionControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitControl(attrs);
        }

        public PressableScrollableCollectionControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InitControl(attrs);
        }

        public PressableScrollableCollectionControl(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            InitControl(attrs);
        }

        private void InitControl(IAttributeSet attrs)
        {
            // Inflated without a parent so the layout can be added below with explicit full-width
            // parameters.
            var view = Inflate(Context, Resource.Layout.fragment_pressable_scrollable_collection_control, null);

            HintTextView = view.FindViewById<TextView>(Resource.Id.hint_text_view);
            ErrorsTextView = view.FindViewById<TextView>(Resource.Id.errors_text_view);
            // The collection is found by the id it has in the inflated layout, so that layout must
            // contain a view of this type with that id.
            PressableScrollableCollection = view.FindViewById<PressableScrollableCollection>(Resource.Id.pressable_scrollable_collection);
            // InitControl runs again with this control's attributes, because the collection was
            // inflated with the layout's own attributes.
            PressableScrollableCollection.InitControl(attrs);
            // Full width and wrap-content height let the composite grow with the hint, the tiles
            // and an error line when it is visible.
            AddView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
        }
    }
}
