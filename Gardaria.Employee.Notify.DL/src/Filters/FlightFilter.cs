/*
 * Describes a flight search: the selected filter type, its text and a flight date, plus hints the
 * input needs for each type. Each hint method takes an integer filter type. If the value is not
 * positive or not a defined _FilterType, it falls back to a neutral result: Text, 0, false or an
 * empty string. Option labels and placeholders come from resource strings split on '#'.
 * Get_filterName maps the FilterType property to a field name through filterNames, whose order
 * follows the enum values 0 to 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.DL.Filters
{
    public class FlightFilter
    {
        public enum _FilterType
        {
            _0_NO_FILTER,
            _1_FROM,
            _2_TO,
            _3_FLIGH_NUMBER,
            _4_PLATE
        };

        /// <summary>
        /// Indexed by the enum's integer value: index 0 is the empty name for no filter, and index
        /// 4 is registration.
        /// </summary>
        private string[] filterNames = { "", "departure", "arrival", "flightNumber", "registration" };

        /// <summary>
        /// Stored as a plain int rather than as _FilterType; 0 means no filter.
        /// </summary>
        public int FilterType { get; set; } = 0;

        public string Filter { get; set; }

        public DateTime FlightDate { get; set; }

        public List<string> Get_filter_values()
        {
            // Each '#'-separated piece becomes one option label; an empty resource string gives a
            // list with a single empty entry.
            return AppResources.Filter_ListFlights_Options.Split('#').ToList();
        }

        public List<string> Get_filter_placeholder()
        {
            return AppResources.Filter_Listflights_PlaceHolder.Split('#').ToList();
        }

        public string Get_filter_keywords(int index)
        {
            // Values such as 7 or -1 fail this test and return Text; 0 is excluded by the positive
            // check before IsDefined runs.
            if (index > 0 && Enum.IsDefined(typeof(_FilterType), index))
            {
                switch ((_FilterType)index)
                {
                    case _FilterType._1_FROM:
                        return "Text";
                    case _FilterType._2_TO:
                        return "Text";
                    case _FilterType._3_FLIGH_NUMBER:
                        return "Numeric";
                    case _FilterType._4_PLATE:
                        return "Text";
                    case _FilterType._0_NO_FILTER:
                    default:
                        return "Text";
                }
            }
            return "Text";
        }

        /// <summary>
        /// Length limits by type: 3 for departure and arrival, 4 for flight number, 6 for
        /// registration, and 0 for anything else.
        /// </summary>
        public int GetFilterMaxlength(int index)
        {
            if (index > 0 && Enum.IsDefined(typeof(_FilterType), index))
            {
                switch ((_FilterType)index)
                {
                    case _FilterType._1_FROM:
                        return 3;
                    case _FilterType._2_TO:
                        return 3;
                    case _FilterType._3_FLIGH_NUMBER:
                        return 4;
                    case _FilterType._4_PLATE:
                        return 6;
                    case _FilterType._0_NO_FILTER:
                    default:
                        return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// True only for type 3, the flight number filter.
        /// </summary>
        public bool GetFilterCheckNumber(int index)
        {
            if (index > 0 && Enum.IsDefined(typeof(_FilterType), index))
            {
                switch ((_FilterType)index)
                {
                    case _FilterType._1_FROM:
                        return false;
                    case _FilterType._2_TO:
                        return false;
                    case _FilterType._3_FLIGH_NUMBER:
                        return true;
                    case _FilterType._4_PLATE:
                        return false;
                    case _FilterType._0_NO_FILTER:
                    default:
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// True only for type 4, the registration filter.
        /// </summary>
        public bool GetFilterCheckLicensePlate(int index)
        {
            if (index > 0 && Enum.IsDefined(typeof(_FilterType), index))
            {
                switch ((_FilterType)index)
                {
                    case _FilterType._1_FROM:
                        return false;
                    case _FilterType._2_TO:
                        return false;
                    case _FilterType._3_FLIGH_NUMBER:
                        return false;
                    case _FilterType._4_PLATE:
                        return true;
                    case _FilterType._0_NO_FILTER:
                    default:
                        return false;
                }
            }
            return false;
        }


        /// <summary>
        /// Gives the starting text for the input when the filter changes from old_index to index.
        /// </summary>
        public string Get_filter_mask(int index, int old_index, string old_val)
        {
            if (index > 0 && Enum.IsDefined(typeof(_FilterType), index))
            {
                _FilterType idx = (_FilterType)index;
                // old_index is cast without an IsDefined check; an undefined value simply matches
                // neither case below and yields an empty string.
                _FilterType old = (_FilterType)old_index;

                switch (idx)
                {
                    case _FilterType._1_FROM:
                        // Switching between departure and arrival keeps the typed value. For
                        // example, old_index 2 with old_val "MAD" and index 1 returns "MAD"; any
                        // other previous type clears it.
                        return (old == _FilterType._2_TO) ? old_val : "";

                    case _FilterType._2_TO:
                        return (old == _FilterType._1_FROM) ? old_val : "";

                    case _FilterType._3_FLIGH_NUMBER:
                        return "";

                    case _FilterType._4_PLATE:
                        // Registration always starts from this fixed prefix, whatever was typed
                        // before.
                        return "EC-";

                    case _FilterType._0_NO_FILTER:
                    default:
                        return "";
                }
            }
            return "";
        }

        public string Get_filterName()
        {
            // A FilterType of 0 or less yields an empty name; for example, 3 yields
            // "flightNumber".
            return (this.FilterType > 0) ? filterNames[this.FilterType] : "";
        }

        public string GetFilterTextSize(int index)
        {
            // Any positive index, defined or not, gives Medium; 0 or a negative index gives Small.
            return (index > 0) ? "Medium" : "Small";
        }
    }
}
