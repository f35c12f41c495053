/*
 * Wraps an Android RatingBar so the number of stars follows the item count in ItemSource and the
 * rating maps to a selected item. A rating of n stands for the item at index n − 1, and a rating
 * of 0 means no selection. Setting SelectedItem moves the bar, and changes made on the bar set
 * SelectedItem. Each setter returns early when the value is unchanged, which stops the round trip
 * between the bar and these properties from repeating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gardaria.Employee.Droid.Controls.Base;
using WelsaLin.CrossCutting;

namespace Gardaria.Employee.Droid.Controls.Widgets
{
    public class RatingBarControl : ControlBase, RatingBar.IOnRatingBarChangeListener
    {
        private RatingBar _ratingBar;
        private int _rating;
        private IEnumerable<object> _itemSource;
        private object _selectedItem;

        public event EventHandler<int> RatingChanged;
        public event EventHandler<object> SelectedItemChanged;

        public int Rating
        {
            get => _rating;

            set
            {
                if (value == _rating)
                {
                    return;
                }

                _rating = value;
                // The value is stored before the bar is updated, so if the bar reports back
                // through OnRatingChanged, the Rating assignment there returns early.
                _ratingBar.Rating = value;
                RatingChanged?.Invoke(this, value);
            }
        }

        public IEnumerable<object> ItemSource
        {
            get => _itemSource;

            set
            {
                _itemSource = value;
                // One star per item, so three items give three stars. A null source gives none.
                NumStars = _itemSource?.Count() ?? 0;
            }
        }
        public object SelectedItem
        {
            get => _selectedItem;

            set
            {
                if (value == _selectedItem)
                {
                    return;
                }

                _selectedItem = value;

                if (_selectedItem == null)
                {
                    Rating = 0;
                }
                else
                {
                    // Matching uses object.Equals. With items a, b and c, selecting b finds index
                    // 1 and sets Rating to 2. An item not in the list is still stored and
                    // announced, but the rating stays unchanged.
                    var selectedValueIndex = ItemSource.IndexOf(i => Equals(i, _selectedItem));
                    if (selectedValueIndex != -1)
                    {
                        Rating = selectedValueIndex + 1;
                    }
                }

                SelectedItemChanged?.Invoke(this, value);
            }
        }

        /// <summary>
        /// Starting value. It only reaches the bar when NumStars changes.
        /// </summary>
        private int _numStars = 3;

        public int NumStars
        {
            get => _numStars;

            set
            {
                if (value == _numStars)
                {
                    return;
                }

                _numStars = value;
                _ratingBar.NumStars = value;
            }
        }

        public RatingBarControl(IntPtr javaReference, JniHandleOwnership transfer) 
            : base(javaReference, transfer)
        {
        }

        public RatingBarControl(Context context) 
            : base(context)
        {
        }

        public RatingBarControl(Context context, IAttributeSet attrs) 
            : base(context, attrs)
        {
        }

        public RatingBarControl(Context context, IAttributeSet attrs, int defStyleAttr) 
            : base(context, attrs, defStyleAttr)
        {
        }

        public RatingBarControl(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) 
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected override void InitControl(IAttributeSet attrs)
        {
            Inflate(Context, Resource.Layout.fragment_rating_bar_control, CustomHorizontalWidgetContainer);
            _ratingBar = FindViewById<RatingBar>(Resource.Id.ratingBar);
            // The control listens to its own bar, so changes on the bar flow into Rating and
            // SelectedItem.
            _ratingBar.OnRatingBarChangeListener = this;
        }

        public void OnRatingChanged(RatingBar ratingBar, float rating, bool fromUser)
        {
            // The cast truncates fractional ratings, so 2.5 becomes 2.
            var intRating = (int)rating;
            Rating = intRating;
            if (intRating == 0)
            {
                SelectedItem = null;
                return;
            }

            // A rating of 3 selects the item at index 2. When that item is already the stored
            // selection, the setter returns early.
            SelectedItem = ItemSource?.ElementAt(intRating - 1);
        }
    }
}
