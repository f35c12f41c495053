/*
 * Holds one line-check section's identifying and ordering data plus its questions; only
 * reassigning Questions raises a property-change notification.
 */
using System.Collections.ObjectModel;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.Models.LineCheckModels
{
    public class LineCheckSection:MvxNotifyPropertyChanged
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Sector { get; set; }
        public string SectionName { get; set; }
        public int DisplayOrder { get; set; }

        private ObservableCollection<LineCheckQuestion> _questions;
        public ObservableCollection<LineCheckQuestion> Questions
        {
            get => _questions;
            // SetProperty raises PropertyChanged only when a different collection is assigned;
            // item additions and removals are reported by the ObservableCollection itself.
            set => SetProperty(ref _questions, value);
        }
    }
}
