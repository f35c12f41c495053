/*
 * Models one line-check question, with its section, display order and the qualification options it
 * offers. Section, Qualifications and Questions raise change notifications when replaced.
 * Questions holds more LineCheckQuestion instances, so a question can nest child questions.
 */
using MvvmCross.ViewModels;
using System.Collections.ObjectModel;

namespace Gardaria.Employee.Notify.MVVM.Models.LineCheckModels
{
    public class LineCheckQuestion : MvxNotifyPropertyChanged
    {
        public int Id { get; set; }

        private LineCheckSection _section;
        /// <summary>
        /// Replacing the section notifies bindings; the other scalar fields raise nothing when
        /// changed.
        /// </summary>
        public LineCheckSection Section
        {
            get => _section;
            set => SetProperty(ref _section, value);
        }

        public string QuestionTitle { get; set; }

        public int DisplayOrder { get; set; }

        private ObservableCollection<LineCheckQualification> _qualififcations;
        /// <summary>
        /// Assigning a new collection notifies bindings, and the ObservableCollection itself
        /// reports items added or removed.
        /// </summary>
        public ObservableCollection<LineCheckQualification> Qualifications
        {
            get => _qualififcations;
            set => SetProperty(ref _qualififcations, value);
        }

        //Campo para poder deseleccionar las respuestas
        public LineCheckQualification PreviousSelected { get; set; }

        private ObservableCollection<LineCheckQuestion> _questions;
        /// <summary>
        /// Each child is the same type, so the structure can nest to any depth.
        /// </summary>
        public ObservableCollection<LineCheckQuestion> Questions
        {
            get => _questions;
            set => SetProperty(ref _questions, value);
        }
    }
}
