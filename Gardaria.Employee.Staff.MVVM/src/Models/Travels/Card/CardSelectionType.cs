/*
 * Wraps a card type as an option in a selectable list; setting IsSelected raises a change notice
 * so bound views update, and the second constructor also sets a display name.
 */
using Gardaria.Employee.Staff.Entities.Enums;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Staff.MVVM.Models.Travels.Card
{
    public class CardSelectionType : MvxNotifyPropertyChanged
    {
        private bool _isSelected;
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
        public CardType CardType { get; set; }
        public string CardTypeName { get; set; }
        /// <summary>
        /// CardTypeName stays null with this constructor.
        /// </summary>
        public CardSelectionType(CardType cardType)
        {
            CardType = cardType;
        }

        public CardSelectionType(CardType cardType, string cardTypeName)
        {
            CardType = cardType;
            CardTypeName = cardTypeName;
        }
    }
}
