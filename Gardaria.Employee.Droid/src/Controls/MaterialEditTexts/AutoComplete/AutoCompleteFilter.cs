/*
 * Filters the adapter's display strings against the typed text on a background thread, then
 * publishes the results to the adapter on the UI thread. Suggestions are capped at five, with
 * prefix matches first. An exact match instead empties the results and makes PublishResults call
 * the adapter's OnItemFound once. FilterResult mirrors the last values returned, for GetView to
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Widget;
using Java.Lang;

namespace Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete
{
    public class AutoCompleteFilter : Filter
    {
        private readonly AutoCompleteAdapter _adapter;
        /// <summary>
        /// Set during filtering and cleared by PublishResults. It is volatile because the two run
        /// on different threads.
        /// </summary>
        private volatile bool _itemFound;
        public Result FilterResult { get; set; }
        public AutoCompleteFilter(AutoCompleteAdapter adapter)
        {
            _adapter = adapter;
        }

        protected override FilterResults PerformFiltering(ICharSequence constraint)
        {
            var array = new List<string>();
            var items = _adapter.GetListValues;
            var returnObj = new FilterResults();
            // With no items or no text the results are empty, and FilterResult keeps its previous
            // value.
            if (items == null || constraint == null)
                return returnObj;
            var filteringByStartsWith = items.Where(s => s.ToLower().StartsWith(constraint.ToString().ToLower()));
            var filteringByContains = items.Where(s => s.ToLower().Contains(constraint.ToString().ToLower()));

            array.AddRange(filteringByStartsWith);
            array.AddRange(filteringByContains);
            // Distinct keeps first occurrences, so prefix matches lead. For pa over Paris, Spain
            // and Panama the list becomes Paris, Panama, Spain.
            array = array.Distinct().Take(5).ToList();
            // Only the five kept suggestions are checked for an exact case-insensitive match.
            var exactValue = array.FirstOrDefault(s => s.ToLower() == constraint.ToString().ToLower());

            if (exactValue != null)
            {
                returnObj.Values = Array.Empty<string>();
                returnObj.Count = 0;
                // PerformFiltering runs on a background thread, so the callback is raised
                // from PublishResults on the UI thread.
                _itemFound = true;
                FilterResult = new Result { Values = Array.Empty<string>(), Count = 0 };

            }
            else
            {
                returnObj.Values = array.ToArray();
                returnObj.Count = array.Count;
                FilterResult = new Result { Values = array.ToArray(), Count = array.Count };
            }

            return returnObj;
        }

        protected override void PublishResults(ICharSequence constraint, FilterResults results)
        {
            if (_itemFound)
            {
                _itemFound = false;
                _adapter.OnItemFound();
            }
            var values = (string[])results.Values;
            // Empty results leave the adapter's current rows unchanged.
            if (results.Values == null || results.Count <= 0) return;
            _adapter.Clear();

            foreach (var item in values)
                _adapter.Add(item);

            _adapter.NotifyDataSetChanged();
        }
    }
}
