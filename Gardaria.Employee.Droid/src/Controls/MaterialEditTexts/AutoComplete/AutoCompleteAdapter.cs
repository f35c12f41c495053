/*
 * Supplies the suggestion rows of an autocomplete field. Each item's display string is read by
 * reflection through DisplayMemberPath, an AutoCompleteFilter narrows those strings, and GetView
 * maps each filtered string back to its source item to draw it. GetView reads the filter's latest
 * Result, so rows follow the most recent filtering pass. The template chooses the row layout and
 * decides whether an alert icon and colour are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Notify.MVVM.Models.MocModels;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete
{
    public class AutoCompleteAdapter : ArrayAdapter<object>
    {
        private readonly AutoCompleteFilter _autoCompleteFilter;
        private readonly AutoCompleteTemplateEnum _template;
        public AutoCompleteAdapter(Context context, AutoCompleteTemplateEnum template, string displayMemberPath, List<object> items, Action onItemFound) : base(context, 0, items)
        {
            _autoCompleteFilter = new AutoCompleteFilter(this);
            Items = items;
            _template = template;
            OnItemFound = onItemFound;
            DisplayMemberPath = displayMemberPath;
        }

        /// <summary>
        /// Recomputed on every access. Each item needs a public property named DisplayMemberPath
        /// with a non-null value, and positions match Items one-to-one.
        /// </summary>
        public List<string> GetListValues => Items?.Select(item => item.GetType().GetProperty(DisplayMemberPath).GetValue(item).ToString()).ToList();
        public string DisplayMemberPath { get; set; }
        public List<object> Items { get; set; }

        public override Filter Filter => _autoCompleteFilter;

        public AutoCompleteFilter CustomFilter => Filter as AutoCompleteFilter;

        public Action OnItemFound { get; set; }

        public int GetResourceView()
        {
            switch (_template)
            {
                case AutoCompleteTemplateEnum.Material:
                    return Resource.Layout.autocomplete_item;
                case AutoCompleteTemplateEnum.MocPrincipal:
                    return Resource.Layout.autocomplete_item_icon;
                // Any other template falls back to the plain text row.
                default: return Resource.Layout.autocomplete_item;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            // The row's string comes from the last filtering pass, and IndexOf finds its position
            // in the full list. With display values Alpha and Beta and a filtered Beta at position
            // 0, the index is 1. Duplicate strings resolve to the first match.
            var value = CustomFilter.FilterResult.Values[position];
            var index = GetListValues.IndexOf(value);
            // A new row is inflated only when there is no recycled view to reuse.
            if (convertView == null)
            {
                var inflator = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                view = inflator.Inflate(GetResourceView(), parent, false);
            }
            if (_template == AutoCompleteTemplateEnum.Material)
            {
                var textView = (TextView)view.FindViewById(Resource.Id.txtItemAutocomplete);
                textView.Text = GetListValues[index];
            }
            else if (_template == AutoCompleteTemplateEnum.MocPrincipal)
            {
                var aircraft = (Items[index] as MocAircraft);
                var textView = (TextView)view.FindViewById(Resource.Id.txtItemAutocomplete);
                textView.Text = GetListValues[index];

                var imgAlertIcon = (SvgImageView)view.FindViewById(Resource.Id.imgAlertIcon);

                // Both branches set the colour and the icon visibility, so a recycled row never
                // keeps the previous item's state. Invisible keeps the icon's space in the layout.
                if (aircraft.IsToday)
                {
                    textView.SetTextColor(Color.DarkRed);
                    imgAlertIcon.Visibility = ViewStates.Visible;

                }
                else
                {
                    textView.SetTextColor(Color.Black);
                    imgAlertIcon.Visibility = ViewStates.Invisible;
                }
            } 

            return view;
        }
    }
}
