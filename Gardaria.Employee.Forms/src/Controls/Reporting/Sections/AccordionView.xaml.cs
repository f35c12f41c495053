/*
 * Renders a bindable list of report sections as a vertical stack inside a scroll view, one section
 * view per item. Assigning ItemsSource fires a change callback that starts PopulateList without
 * awaiting it. PopulateList hides the stack, shows the loading indicator, clears the old children
 * and builds new ones on the main thread. A one-shot timer then swaps the indicator back for the
 * stack. Dispose releases any disposable children and detaches the content.
 */
using System;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MvvmCross;
using System.Collections;
using System.Collections.Generic;

namespace Gardaria.Employee.Forms.Controls.Reporting.Sections
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccordionView: ScrollView, IDisposable
    {
        /// <summary>
        /// The change callback re-runs population only when the new list is a different object from
        /// the old one.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(
                propertyName: nameof(ItemsSource),
                returnType: typeof(IList),
                declaringType: typeof(SectionView),
                defaultValue: null,
                defaultBindingMode: BindingMode.OneWay,
                validateValue: null,
                propertyChanged: PopulateList);

        public IList ItemsSource
        {
            get { return (IList)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// After population this holds the layout's own live child list, not a copy.
        /// </summary>
        public IList<View> Sections { get; set; }

        public StackLayout Container
        {
            get
            {
                return layout;
            }
        }

        /// <summary>
        /// Starting with an empty delegate lets the event be raised without a null check.
        /// </summary>
        public event EventHandler ListPopulated = delegate { };

      
        private readonly ILoggerService logger = Mvx.IoCProvider.Resolve<ILoggerService>();

       
        public AccordionView()
        {
            this.InitializeComponent();
        }

        public async Task PopulateList()
        {
            try
            {
                this.layout.IsVisible = false;
                this.LoadingIndicator.IsVisible = true;

                // Waits 50 ms after the indicator is shown and before the old children are
                // removed.
                await Task.Delay(50);
                layout.Children.Clear();

                Device.BeginInvokeOnMainThread(() =>
                {
                    // Each item is cast to ReportSection by the loop, so every item must be one.
                    // If one section fails to build, the error is logged and the remaining items
                    // are still added.
                    if (ItemsSource != null)
                    {
                        foreach (Entities.DataModel.ReportSection reportSection in ItemsSource)
                        {
                            try
                            {
                                var v = GetReportSectionContainer(reportSection);

                                layout.Children.Add(v);
                                Sections = layout.Children;
                            }
                            catch (Exception ex)
                            {
                                logger.SaveException(ex);
                            }
                        }

                        // Returning false makes this timer fire once, 0.3 s after the sections
                        // were added.
                        Device.StartTimer(TimeSpan.FromSeconds(0.3), () =>
                        {

                            Device.BeginInvokeOnMainThread(() =>
                            {
                                try
                                {
                                    this.LoadingIndicator.IsVisible = false;
                                    this.layout.IsVisible = true;
                                    layout.ForceLayout();
                                }
                                catch (Exception ex)
                                {
                                    logger.SaveException(ex);
                                }

                            });

                            return false;
                        });
                    }

                    // This is raised even when ItemsSource is null, and before the timer reveals
                    // the stack.
                    ListPopulated(this, new EventArgs());
                });


            }
            catch (Exception ex)
            {
                await logger.SaveException(ex);
            }
        }

        public void Dispose()
        {
            foreach(View v in layout.Children)
            {
                if (v is IDisposable)
                {
                    (v as IDisposable).Dispose();
                }
            }
            layout.Children.Clear();
            // Setting a previously non-null list to null also fires the change callback, which
            // runs PopulateList again with no items.
            ItemsSource = null;
            Content = null;
        }

        /// <summary>
        /// Subclasses can override this to supply a different section view for each ReportSection.
        /// The accordion passes itself to each section.
        /// </summary>
        protected virtual SectionView GetReportSectionContainer(ReportSection rs)
        {
            return new SectionView(rs, this);
        }

        static void PopulateList(BindableObject bindable, object oldValue, object newValue)
        {
            if (oldValue == newValue)
            {
                return;
            }

            (bindable as AccordionView)?.PopulateList();
        }
    }
}
