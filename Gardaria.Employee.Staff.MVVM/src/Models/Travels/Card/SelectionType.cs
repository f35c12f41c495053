/*
 * Wraps any enum value as a selectable option with an optional title; setting IsSelected raises a
 * change notice so bound views can show the selection.
 */
using MvvmCross.ViewModels;
using System;

namespace Gardaria.Employee.Staff.MVVM.Models.Travels.Card
{
    public class SelectionType : MvxNotifyPropertyChanged
    {
        private bool _isSelected;
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }

        public Enum EnumType { get; set; }
        public string Title { get; set; }

        public SelectionType(Enum enumType)
        {
            EnumType = enumType;
        }

        public SelectionType(Enum enumType, string title)
        {
            EnumType = enumType;
            Title = title;
        }
    }
}
