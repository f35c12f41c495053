/*
 * Defines one question inside a report section: section link, order, text, hint, data type,
 * options, layout and validation settings. The first value ever assigned to DefaultValue is kept
 * in RealDefaultValue, so later edits of the default do not lose it. Options and Parameters are
 * serialized into text columns, while Padding, Margin and RealDefaultValue are not stored.
 * ReportFieldDataType lists integer type codes as constants.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using SQLite;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Entities.DataModel
{
    public class ReportField : BaseEntity
    {
        public ReportField()
        {
           
        }

        #region Properties

        /// <summary>
        /// Foreign key that ties this field to a ReportSection, whose Fields list is filled from
        /// it.
        /// </summary>
        [ForeignKey(typeof(ReportSection))]
        public string SectionId { get; set; }

        public string SubsectionId { get; set; }

        public int Order { get; set; }

        public bool IsMandatory { get; set; }
            
        /// <summary>
        /// Obsolete members still map to columns; the compiler warns on each use.
        /// </summary>
        [Obsolete]
        public string Section { get; set; }

        public string Question { get; set; }

        public string Hint { get; set; }

        public int DataType { get; set; }


        private string _defaultValue;
        private bool _firstTime = true;
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            // The first write, whatever its value and even null, is copied into RealDefaultValue
            // and clears _firstTime; later writes change only DefaultValue. Example: setting '5'
            // then '7' leaves DefaultValue '7' and RealDefaultValue '5'.
            set
            {
                if (_firstTime)
                {
                    _firstTime = false;
                    RealDefaultValue = value;
                }
                _defaultValue = value;
            }
        }
        /// <summary>
        /// Ignored by SQLite, so on each object it is set only by the first DefaultValue write or
        /// by a direct assignment.
        /// </summary>
        [Ignore]
        public string RealDefaultValue { get; set; }

        public string OptionValues { get; set; }

        /// <summary>
        /// Serialized into OptionsBlob; OptionValues is a separate plain string column.
        /// </summary>
        [TextBlob(nameof(OptionsBlob))]
        public List<string> Options { get; set; }

        public string OptionsBlob { get; set; }

        public bool HasHelp { get; set; }

        public string HelpDescription { get; set; }

        public bool Blocked { get; set; }

        public Aligment Aligment { get; set; }

        public string JsonPath { get; set; }

        public string Format { get; set; }

        [Obsolete]
        public string MinValue { get; set; }

        [Obsolete]
        public string MaxValue { get; set; }

        public int IncidentTypeId { get; set; }

        /// <summary>
        /// Backing field starts true, so fields are visible unless set otherwise.
        /// </summary>
        private bool isVisible = true;
        public bool IsVisible { get => isVisible; set => isVisible = value; }

        public int MaxLength { get; set; }

        public bool InitToblank { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string DecimalValidation { get; set; } = "";

        /// <summary>
        /// Ignored by SQLite; the empty arrays avoid null until layout values are assigned.
        /// </summary>
        [Ignore]
        public double[] Padding { get; set; } = new double[0];
        [Ignore]
        public double[] Margin { get; set; } = new double[0];

        public bool HasButtonHelp { get; set; }
        public ReportFieldFontSize FontSize { get; set; }

        /// <summary>
        /// Values are typed as object, so their runtime types after the text round trip depend on
        /// the serializer.
        /// </summary>
        [TextBlob(nameof(ParametersBlobed))]
        public Dictionary<string, object> Parameters { get; set; }

        public string ParametersBlobed { get; set; }

        public bool IsEmpty { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Integer constants rather than an enum, so they compare directly with int fields; codes 29
    /// and 30 are absent and the highest is 35.
    /// </summary>
    public class ReportFieldDataType
    {
        public const int BaseEntryWithErrorControl = 1;
        public const int TextArea = 2;
        public const int NumericText = 3;
        public const int PhoneText = 4;
        public const int EmailText = 5;
        public const int Folded = 6;
        public const int FoldedMultiSelection = 7;
        public const int Unfolded = 8;
        public const int UnfoldedMultiSelection = 9;
        public const int NumericSlider = 10;
        public const int NumericUpDown = 11;
        public const int DatePicker = 12;
        public const int TimePicker = 13;
        public const int ImageAttachmentsWithParameters = 14;
        public const int FileAttachments = 15;
        public const int Button = 16;
        public const int Label = 17;
        public const int MicroLabel = 18;
        public const int Subsection = 19;
        public const int Checkbox = 20;
        public const int SubReportTypeButton = 21;
        public const int LabelWithTitle = 22;
        public const int SectionOpen = 23;
        public const int LabelInfo = 24;
        public const int Separator = 25;
        public const int OrdenableGrid = 26;
        public const int AutoComplete = 27;
        public const int PopUpButton = 28;
        public const int Draw = 31;
        public const int DrawSignaturePad = 32;
        public const int Trajectory = 33;
        public const int PressableScrollableContainer = 34;
        public const int DatePickerWithYellowLine = 35;


    }
}
