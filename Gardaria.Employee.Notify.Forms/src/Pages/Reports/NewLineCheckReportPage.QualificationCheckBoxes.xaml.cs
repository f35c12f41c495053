/*
 * Builds the row templates for a report page's question list, where each question shows its title
 * beside a single-selection column of qualification check boxes. CreateQuestionTemplate makes each
 * row's grid and, inside the factory, calls CreateQualificationTemplate so every row's collection
 * gets its own item template. Titles and items are bound by property name against each row's
 * binding context, and each check box state is bound two-way to its item.
 */
using System;
using System.Linq;
using MvvmCross.Forms.Views;
using MvvmCross.ViewModels;
using Gardaria.Employee.Forms.Controls.Common.PressableControls;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.@base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Models;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.Reports;
using Gardaria.Employee.Notify.MVVM.ViewModels.Base;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    public partial class NewLineCheckReportPage : BaseNotifyPage
    {
        private static DataTemplate CreateQuestionTemplate()
        {
            return new DataTemplate(() =>
            {
                // The factory runs once per cell created, so every row gets fresh controls instead
                // of sharing one view tree.
                var questionGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                questionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The star column takes whatever width remains after this fixed 30-unit column,
                // which matches the 30x30 check box size.
                questionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });

                var questionTitleLabel = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    FontSize = 16,
                    TextColor = new Color(0.4, 0.4, 0.4, 1)
                };
                Grid.SetColumn(questionTitleLabel, 0);
                questionTitleLabel.SetBinding(Label.TextProperty, "QuestionTitle");
                questionGrid.Children.Add(questionTitleLabel);

                var cellQuestion = new PressableScrollableCollection
                {
                    StyleId = "CellQuestion",
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(cellQuestion, 1);
                // The row's item must expose a Qualifications collection; the item template below
                // then binds against each element of it.
                cellQuestion.SetBinding(PressableScrollableCollection.ItemsSourceProperty, "Qualifications");
                // Single mode lets only one qualification per question be chosen, as the container
                // interprets it.
                cellQuestion.SetValue(BasePressableContainer.SelectionModeProperty, PresableSelectionModeEnum.Single);
                cellQuestion.SetValue(PressableScrollableCollection.DataTemplateProperty, CreateQualificationTemplate());
                questionGrid.Children.Add(cellQuestion);

                return new ViewCell { View = questionGrid };
            });
        }

        private static DataTemplate CreateQualificationTemplate()
        {
            return new DataTemplate(() =>
            {
                var qualificationCheckBox = new PressableCheckBox
                {
                    WidthRequest = 30,
                    HeightRequest = 30,
                    VerticalOptions = LayoutOptions.Center
                };
                // TwoWay makes a press write back into the item's IsSelected, while model changes
                // also update the check box.
                qualificationCheckBox.SetBinding(BasePressable.PressedProperty, "IsSelected", BindingMode.TwoWay);

                return new ViewCell { View = qualificationCheckBox };
            });
        }
    }
}
