/*
 * Declares shared calendar types: a bit set of changed settings, a struct of drawing settings,
 * date kinds and text alignment.
 */
using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Calendar
{
    /// <summary>
    /// Each member has its own bit, so changes combine: MaxMin|StartDay is 1|4 = 5, and All is 7.
    /// </summary>
    [Flags]
    public enum CalendarChanges
    {
        MaxMin = 1 << 0,
        StartDate = 1 << 1,
        StartDay = 1 << 2,
        All = MaxMin | StartDate | StartDay
    }

    public struct Pattern
    {
        public float WidthPercent;
        public float HightPercent;
        public Color Color;
        public float Alpha;
        public string Text;
        public Color TextColor;
        public float TextSize;
        public TextAlign TextAlign;
        public FileImageSource Image;
        public bool IsOverNight;
    }

    public enum DateTypeEnum
    {
        Normal,
        Month,
        Year
    }

    /// <summary>
    /// One horizontal bit (1, 2, 4) is ORed with one vertical bit (8, 16, 32), so Middle is 2|16 =
    /// 18.
    /// </summary>
    public enum TextAlign
    {
        Left = 1 << 0,
        CenterHorizontal = 1 << 1,
        Right = 1 << 2,
        Top = 1 << 3,
        CenterVertical = 1 << 4,
        Bottom = 1 << 5,
        LeftTop = 1 << 3 | 1 << 0,
        LeftCenter = 1 << 4 | 1 << 0,
        LeftBottom = 1 << 5 | 1 << 0,
        CenterTop = 1 << 3 | 1 << 1,
        Middle = 1 << 4 | 1 << 1,
        CenterBottom = 1 << 5 | 1 << 1,
        RightTop = 1 << 3 | 1 << 2,
        RightCenter = 1 << 4 | 1 << 2,
        RightBottom = 1 << 5 | 1 << 2
    }
}
