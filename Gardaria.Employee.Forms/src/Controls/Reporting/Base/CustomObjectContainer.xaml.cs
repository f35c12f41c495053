/*
 * A Grid-based container for report controls that can lay out its columns from a count or from a
 * ready-made collection, and that disposes its disposable children when it is disposed. Both
 * column setters clear the current column definitions first.
 */
using MvvmCross;
using MvvmCross.Logging;
using MvvmCross.ViewModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Reporting.Base
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomObjectContainer : Grid, IDisposable
    {
        private readonly IMvxLog _log;

        public CustomObjectContainer()
        {
            InitializeComponent();

            // The logger is resolved from the MvvmCross IoC container at construction, so that
            // container must be set up before this control is created.
            _log = Mvx.IoCProvider.Resolve<IMvxLog>();
        }


        #region properties

        public Grid GridToUse => this;

        #endregion


        #region public methods

        public void Dispose()
        {
            // Children are disposed but not removed from the grid.
            foreach (var reportControl in Children)
            {
                if (reportControl is IDisposable)
                    (reportControl as IDisposable).Dispose();
            }
        }

        public void SetColumns([Range(0, int.MaxValue)]int numberColumnsWanted = 1, GridUnitType unitTypeWanted = GridUnitType.Auto)
        {
            CheckAndCleanColumDefinition(ColumnDefinitions);

            if (numberColumnsWanted == 0)
                return;

            // A GridLength of 1 in Absolute units would make each column one unit wide, so
            // Absolute falls back to Auto.
            if (unitTypeWanted == GridUnitType.Absolute)
                unitTypeWanted = GridUnitType.Auto;

            // For example, 3 with Star gives three equal-width star columns.
            for (int i = 0; i < numberColumnsWanted; i++)
            {
                ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, unitTypeWanted) });
            }
        }

        public void SetColumns(ColumnDefinitionCollection columsDefinition)
        {
            CheckAndCleanColumDefinition(ColumnDefinitions);

            // A null or empty collection leaves the grid with no column definitions.
            if (columsDefinition is null || !columsDefinition.Any())
                return;

            ColumnDefinitions = columsDefinition;
        }

        #endregion

        #region private methods

        private void CheckAndCleanColumDefinition(ColumnDefinitionCollection columnDefinitions)
        {
            if (columnDefinitions is null)
            {
                columnDefinitions = new ColumnDefinitionCollection();
                return;
            }
            // Clearing the grid's own collection drops all columns before new ones are added.
            columnDefinitions.Clear();
        }
        #endregion

    }
}
