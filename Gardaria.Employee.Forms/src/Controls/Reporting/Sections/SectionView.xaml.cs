/*
 * Shows one collapsible report section: a header that toggles the body on tap, and a body of field
 * controls built from the section's ReportField list. Setting ItemsSource starts PopulateList on a
 * background task. It groups fields by Order into one grid row each and queues all UI work onto
 * the main thread, filling Controls by field Id. A section that starts collapsed gets its fields
 * only on its first expand. Control changes and header toggles go through Resut to the binding
 * context's ProcessResult, and the response can rebuild the whole accordion, rebuild this section,
 * or push new values into matching controls here and in sibling sections.
 */
using FFImageLoading.Forms;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Contracts;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Domain;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Reporting.Sections
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SectionView : StackLayout, IDisposable
    {
        /// <summary>
        /// Resolved in the constructor and set to null by Dispose.
        /// </summary>
        protected IAlertDialogService MessageService;

        /// <summary>
        /// ILogger Service
        /// </summary>
        protected ILoggerService logger = MvvmCross.Mvx.IoCProvider.Resolve<ILoggerService>();

        /// <summary>
        /// The collapsed and deployed image names are chosen once in the constructor: switch images
        /// for special-collapsable sections, arrow images otherwise. AssignImage copies one of them
        /// into DeployImage.
        /// </summary>
        protected readonly string collapsedImage;
        protected readonly string deployedImage;

        /// <summary>
        /// The ScrollView that hosts this section. ReloadReport and Resut cast it to AccordionView,
        /// and subsections built by CreateSubCategory get null here.
        /// </summary>
        protected ScrollView parent;
        /// <summary>
        /// Keyed by ReportField.Id. Dictionary.Add throws on a repeated Id, and the row's catch in
        /// PopulateList then logs the error and shows an alert.
        /// </summary>
        public Dictionary<string, FieldControlBase> Controls = new Dictionary<string, FieldControlBase>();
        /// <summary>
        /// Set the first time a collapsed section is expanded, so ChangeState hands Section.Fields
        /// to ItemsSource only once.
        /// </summary>
        private bool _fieldsLoaded;
        /// <summary>
        /// Captured at construction because Section.IsCollapsed changes with every toggle, while
        /// the loading indicator depends on the initial state.
        /// </summary>
        private readonly bool _defaultCollapsed;

        /// <summary>
        /// Starts with an empty handler, so Invoke needs no null check. It is raised once for each
        /// row added.
        /// </summary>
        public event EventHandler ControlsLoaded = (sender, args) => { };

        /// <summary>
        /// PopulateList sets this to true while it works, and each queued row sets it to true and
        /// then back to false.
        /// </summary>
        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        public static readonly BindableProperty IsBusyProperty =
            BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(SectionView), false,
                defaultBindingMode: BindingMode.TwoWay);

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Any new list assigned here runs the static PopulateList callback, which rebuilds the
        /// body.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IList), typeof(SectionView),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: PopulateList);

        public string DeployImage
        {
            get => (string)GetValue(DeployImageProperty);
            set => SetValue(DeployImageProperty, value);
        }

        public static readonly BindableProperty DeployImageProperty =
            BindableProperty.Create(nameof(DeployImage), typeof(string), typeof(SectionView),
                defaultBindingMode: BindingMode.TwoWay);

        public ReportSection Section
        {
            get => (ReportSection)GetValue(SectionProperty);
            set => SetValue(SectionProperty, value);
        }

        public static readonly BindableProperty SectionProperty =
            BindableProperty.Create(nameof(Section), typeof(ReportSection), typeof(SectionView),
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Positions the header icon. The default comes from the property's default value, and the
        /// constructor uses a wider and taller box for special-collapsable sections.
        /// </summary>
        public Rectangle HeaderIconLayoutBounds
        {
            get => (Rectangle)GetValue(HeaderIconLayoutBoundsProperty);
            set => SetValue(HeaderIconLayoutBoundsProperty, value);
        }

        public static readonly BindableProperty HeaderIconLayoutBoundsProperty =
            BindableProperty.Create(nameof(HeaderIconLayoutBounds), typeof(Rectangle), typeof(SectionView),
                new Rectangle(0.97, 0.5, 0.15, 0.25), BindingMode.TwoWay);

        /// <summary>
        /// Set to true in the constructor. Together with a default-collapsed section and an empty
        /// body, it decides whether the first load shows LoadingIndicator.
        /// </summary>
        public bool ShowActivitiyIndicator { get; set; }

        /// <summary>
        /// Resolved from the IoC container on every access. Being virtual, a derived view can
        /// supply another builder.
        /// </summary>
        protected virtual IReportBuilder ReportBuilder => MvvmCross.Mvx.IoCProvider.Resolve<IReportBuilder>();

        public SectionView(ReportSection item, ScrollView parent)
        {
            this.parent = parent;
            ShowActivitiyIndicator = true;
            if (item.HasSpecialCollapasable)
            {
                HeaderIconLayoutBounds = new Rectangle(0.97, 0.5, 0.1, 0.5);
                collapsedImage = "sectionview-switchoff.svg";
                deployedImage = "sectionview-switchon.svg";
            }
            else
            {
                collapsedImage = "sectionview-arrowdown.svg";
                deployedImage = "sectionview-arrowup.svg";
            }

            _defaultCollapsed = item.DefaultCollapsed;
            // Copies DefaultCollapsed into the ReportSection that was passed in, so the item
            // itself carries the current state from here on.
            item.IsCollapsed = item.DefaultCollapsed;
            AssignImage(item.DefaultCollapsed);

            // LoadingIndicator, LblTitle, Header, HeaderIcon and Content exist only after
            // InitializeComponent, so every access to them comes after this call.
            InitializeComponent();
            LoadingIndicator.IsVisible = false;
            Section = item;

            MessageService = MvvmCross.Mvx.IoCProvider.Resolve<IAlertDialogService>();
            
            // An expanded-by-default section builds its controls right away. A collapsed one waits
            // until ChangeState sets ItemsSource on the first tap.
            if(!Section.DefaultCollapsed)
            {
                ItemsSource = Section.Fields;
            }

            // Passing true skips the scroll step in ChangeSize, so building the page never scrolls
            // the parent.
            ChangeSize(true);

            if(!item.HasBorder)
            {
                // A borderless section whose Id equals the AllFieldsMantatoryLineCheckNotification
                // resource gets a negative horizontal margin. Any other borderless section with
                // Order 0 or less gets a negative vertical margin and a white background.
                if (item.Id.Equals(AppResources.AllFieldsMantatoryLineCheckNotification))
                {
                    Margin = new Thickness(-10, 10, -10, 0);
                }
                else if(item.Order <= 0)
                {
                    Margin = new Thickness(0, -10, 0, -10);
                    BackgroundColor = Color.White;
                }
            }
            else if (Section.IsSubsection)
            {
                BackgroundColor = Color.Transparent;
                LblTitle.FontAttributes = FontAttributes.None;
                Margin = new Thickness(-5, -5, 0, -5);
            }

            // A section with no title gets a 2-unit header and no tap recognizer, so it can never
            // be toggled.
            if (string.IsNullOrEmpty(Section.Title))
            {
                LblTitle.IsVisible = false;
                HeaderIcon.IsVisible = false;
                Header.HeightRequest = 2;
            }
            else
            {
                Header.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new MvvmCross.Commands.MvxAsyncCommand(ChangeState)
                    
                });
            }

            IsVisible = item.IsVisible;
        }

        private void AssignImage(bool collapsed)
        {
            DeployImage = collapsed ? collapsedImage : deployedImage;
        }

        /// <summary>
        /// Toggles the section. Fields are loaded first if needed, then the change is reported, and
        /// only then is IsCollapsed flipped. Reassigning the same Fields list later does not
        /// rebuild, because the property callback returns when the old and new values are the same.
        /// </summary>
        private async Task ChangeState()
        {
            if(Section.IsCollapsed && !_fieldsLoaded)
            {
                ItemsSource = Section.Fields;
                _fieldsLoaded = true;
            }

            // The values sent differ by kind, and each is read before the flip. A
            // special-collapsable section sends the current IsCollapsed: tapping a collapsed
            // switch sends "True". A plain section sends the negation, which is the state after
            // the flip: tapping a collapsed one sends "False". The id sent is the subsection's own
            // Id, or the first field's Id for a top-level switch (null if it has no fields), or
            // else the section Id.
            if(Section.HasSpecialCollapasable && Section.IsSubsection)
            {
                Resut(Section.IsCollapsed.ToString(), Section.Id);
            }
            else if (Section.HasSpecialCollapasable)
            {
                Resut(Section.IsCollapsed.ToString(), Section.Fields.FirstOrDefault()?.Id);
            }
            else
            {
                Resut((!Section.IsCollapsed).ToString(), Section.Id);
            }

            Section.IsCollapsed = !Section.IsCollapsed;
            AssignImage(Section.IsCollapsed);

            // IsScrollable is passed as isStart, so the scroll in ChangeSize runs only when
            // IsScrollable is false.
            ChangeSize(Section.IsScrollable);
            
        }

        /// <summary>
        /// When collapsed, the body is hidden and given zero height. When expanded, HeightRequest
        /// -1 restores automatic sizing.
        /// </summary>
        private void ChangeSize(bool isStart)
        {
            if (Section.IsCollapsed)
            {
                Content.HeightRequest = 0;
                Content.IsVisible = false;
            }
            else
            {
                Content.HeightRequest = -1;
                Content.IsVisible = true;

                // The scroll needs the hosting ScrollView, a call made after construction, and an
                // element Parent whose own Parent is a VisualElement. It waits 300 ms and then
                // animates the ScrollView to this view's Y position.
                if(parent != null && !isStart && Parent.Parent is VisualElement)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Task.Delay(300);
                        await parent.ScrollToAsync(0, Y, true);
                    });
                }
            }
        }
        /// <summary>
        /// Runs off the main thread, and all view changes are posted with BeginInvokeOnMainThread.
        /// Those posts run in the order they were queued: the clear first, then one action per row,
        /// then hiding the indicator.
        /// </summary>
        private void PopulateList()
        {
            //Fire and forget
            IsBusy = true;
            Task.Run(async () =>
            {
                try
                {
                    
                    // True only for the first load of a section that started collapsed and still
                    // has no children. Later reloads rebuild without the indicator.
                    bool showActivityIndicator = _defaultCollapsed && Content.Children.Count == 0 && ShowActivitiyIndicator;//If DefaultCollapasde is true the Section will be loaded the first time it's called, if Chilndren count is equal to 0
                                                                                                                            //Chow the loading indicator
                    if (showActivityIndicator)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Content.IsVisible = false;
                            LoadingIndicator.IsVisible = true;
                        });
                        // Gives the queued indicator change a short head start before the rows are
                        // queued.
                        await Task.Delay(100);
                    }

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Content.Children.Clear();
                        Controls.Clear();
                    });

                    // One row per distinct Order value. For example, fields with orders 1, 1 and 2
                    // give two rows, the first with two star columns. Anything that is not an
                    // IList<ReportField>, including null, leaves the body empty.
                    var groups = (ItemsSource as IList<ReportField>)?.GroupBy(c => c.Order).ToList();

                    if (groups == null || !groups.Any())
                    {
                        return;
                    }

                    //create every row
                    foreach (var group in groups)
                    {

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                IsBusy = true;

                                CustomObjectContainer coc = new CustomObjectContainer();
                                // The column count uses the whole group, so fields skipped below
                                // still take up a column. Only built controls advance the column
                                // index i.
                                coc.SetColumns(group.Count(), GridUnitType.Star);

                                int i = 0;

                                foreach (var item in group)
                                {
                                    if (item.Blocked == false)
                                    {
                                        // Fields of the CalculatedValue type never get a control,
                                        // blocked or not.
                                        if (item.DataType != (int)EntityRender.CalculatedValue)
                                        {
                                            if (item.DataType.Equals((int)EntityRender.SubCategory))
                                            {
                                                CreateSubCategory(groups, item, coc);
                                            }
                                            else
                                            {
                                                // Fields that belong to a subsection are left out of
                                                // a top-level section. They appear instead inside
                                                // the nested SectionView made by CreateSubCategory.
                                                if (!string.IsNullOrEmpty(item.SubsectionId) && !Section.IsSubsection)
                                                {
                                                    continue;
                                                }

                                                // The builder's callback sends each control's value
                                                // and field Id to Resut, which asks the view model
                                                // what to do with it.
                                                var control = ReportBuilder.BuildControl(item,
                                                    (value, id) => Resut(value, id));

                                                control.Tag = item.Id;
                                                Controls.Add(item.Id, control);
                                                coc.GridToUse.Children.Add(control, i, 0);
                                                i++;
                                            }
                                        }
                                    }
                                    else if (item.Blocked == true)
                                    {
                                        // Blocked fields are built the same way but disabled. This
                                        // branch makes no subcategory or subsection check.
                                        if (item.DataType != (int)EntityRender.CalculatedValue)
                                        {
                                            var control = ReportBuilder.BuildControl(item,
                                                    (value, id) => Resut(value, id));

                                            control.Tag = item.Id;
                                            Controls.Add(item.Id, control);
                                            control.IsEnabled = false;

                                            coc.GridToUse.Children.Add(control, i, 0);
                                            i++;
                                        }
                                    }
                                }
                                Content.Children.Add(coc);

                                //Fire control loaded event handlers, like calculate values coming from other sections
                                ControlsLoaded.Invoke(this, new EventArgs());
                            }
                            catch (Exception e)
                            {
                                logger.SaveException(e);
                                MessageService.ShowAlert(e);
                            }
                            finally
                            {
                                IsBusy = false;
                            }
                        });
                    }
                    if (showActivityIndicator)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Returning false makes the timer fire only once, 0.3 s after the rows
                            // are queued, and then it swaps the indicator back for the body.
                            Device.StartTimer(TimeSpan.FromSeconds(0.3), () =>//Add a litle hidding delay
                            {
                                LoadingIndicator.IsVisible = false;
                                Content.IsVisible = true;
                                return false;
                            });
                        });

                    }
                }
                catch (Exception ex)
                {
                    await logger.SaveException(ex);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        MessageService.ShowAlert(ex);
                    });
                }
                
            });
        }

        /// <summary>
        /// Builds a nested section for a subcategory field. Its fields are all fields of this list
        /// whose SubsectionId equals the subcategory's DefaultValue.
        /// </summary>
        private void CreateSubCategory(IEnumerable<IGrouping<int, ReportField>> groups, ReportField item, CustomObjectContainer coc)
        {
            var subfields =
                groups.ToList().SelectMany(c => from g in c
                                                select g).ToList();

            var subsectionList = subfields.Where(f => f.SubsectionId != null && f.SubsectionId.Equals(item.DefaultValue)).ToList();

            // The nested section is a special-collapsable subsection that starts collapsed, so its
            // own controls are built on its first tap. Its title is the field's Question.
            ReportSection sectionEntity = new ReportSection()
            {
                Id = item.Id,
                Title = item.Question,
                Fields = subsectionList,
                HasSpecialCollapasable = true,
                IsSubsection = true,
                DefaultCollapsed = true
            };

            Device.BeginInvokeOnMainThread(() =>
            {
                // A null parent means the nested section never scrolls and its ReloadReport calls
                // return early. The post is queued, so the subsection joins the row's grid after
                // the current row action finishes.
                SectionView subsection = new SectionView(sectionEntity, null);

                coc.GridToUse.Children.Add(subsection);
            });
        }

        /// <summary>
        /// Bindable property callback. Assigning the same list reference does nothing, and a new
        /// value rebuilds on a worker task.
        /// </summary>
        private static void PopulateList(BindableObject bindable, object oldValue, object newValue)
        {
            //Asyncronous
            if (oldValue == newValue)
                return;

            Task.Run(() => ((SectionView)bindable).PopulateList());
        }

        /// <summary>
        /// async void, so every exception has to be caught here. Nothing happens unless the
        /// BindingContext implements IBaseReportCustomization.
        /// </summary>
        private async void Resut(string result, string questionId)
        {
            try
            {
                if (BindingContext == null)
                {
                    return;
                }

                object viewmodel = BindingContext;
                
                if (viewmodel is IBaseReportCustomization reportCustom)
                {

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            var response = await reportCustom.ProcessResult(result, questionId);
                            if (response == null)
                            {
                                return;
                            }
                            // The response flags are checked in priority order: rebuild the whole
                            // report, then rebuild this section, then update field values. Only
                            // the first flag that is set is acted on.
                            if (response.ReloadReport)
                            {
                                ReloadReport(response.Sections);
                                return;
                            }
                            if (response.ReloadSection)
                            {
                                PopulateList();
                                return;
                            }
                            if (response.ReloadFieldValues)
                            {
                                if (response.Fields == null)
                                {
                                    return;
                                }
                                // Fields are matched against this section's controls first.
                                var updatedCount = CheckControls(response.Fields, this);
                                if (updatedCount > response.Fields.Count())
                                {
                                    return;
                                }

                                // For each row container in the body, sibling SectionViews in the
                                // accordion's Container are also updated. The loop stops once the
                                // running count reaches the number of returned fields. For
                                // example, with 3 fields, 1 matched here and 2 in a sibling gives
                                // 1 + 2 = 3, which ends the search.
                                foreach (var content in Content.Children)
                                {
                                    //Check childeren sections
                                    if(content is CustomObjectContainer)
                                    {
                                        foreach (var child in ((AccordionView)parent).Container.Children)
                                        {
                                            if(child is SectionView view && view != this)
                                            {
                                                updatedCount += CheckControls(response.Fields, view);
                                                if (updatedCount >= response.Fields.Count())
                                                {
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                                return;
                            }
                        }
                        catch (Exception ex)
                        {
                            await logger.SaveException(ex);
                            await MessageService.ShowAlert(ex);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                await logger.SaveException(ex);
                Device.BeginInvokeOnMainThread(() =>
                {
                    MessageService.ShowAlert(ex);
                });
            }

            
        }

        /// <summary>
        /// Pushes each non-null field's DefaultValue and OptionValues into the control with the
        /// same Id, and sets enabled from Blocked and visible from IsVisible. It returns how many
        /// fields matched, so a field listed twice counts twice.
        /// </summary>
        private static int CheckControls(IEnumerable<ReportField> fields, SectionView view)
        {

            int updatedCount = 0;
            foreach (var field in fields)
            {
                if (field == null)
                {
                    continue;
                }
                
                if (view.Controls.ContainsKey(field.Id))
                {
                    view.Controls[field.Id].SetValue(new ReportControlValue()
                    {
                        Value = field.DefaultValue,
                        Options = field.OptionValues
                    });

                    view.Controls[field.Id].IsEnabled = !field.Blocked;
                    view.Controls[field.Id].IsVisible = field.IsVisible;
                    updatedCount += 1;
                }
            }

            return updatedCount;
        }

        private void ReloadReport(IEnumerable<ReportSection> sections)
        {
            // Casting a null parent yields null, so subsections and any section without a host
            // return here.
            AccordionView accordionView = (AccordionView)parent;
            if (accordionView == null)
            {
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                // The accordion gets a new ObservableCollection built from the returned sections,
                // which replaces every section it shows.
                accordionView.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<ReportSection>(sections);
            });
        }

        private void ShowHelp(object sender, EventArgs e)
        {
            // Shows the section's HelpResourceName in an alert, after a "Help:" line.
            MessageService.ShowAlert("Help:\n" + Section.HelpResourceName);
        }

        public void Dispose()
        {
            // Only direct children of Content are checked, and each one that implements
            // IDisposable is disposed.
            foreach (var child in this.Content.Children)
            {
                if(child is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }

            Header.GestureRecognizers.Clear();
            Controls.Clear();
            // Once this runs, later alerts and parent lookups find null, so the view should not be
            // used after Dispose.
            MessageService = null;
            parent = null;
        }
    }
}
