/*
 * Builds a Xamarin.Forms screen at run time from a bound, validatable form model. Each section
 * becomes a collapsible container and each field becomes a typed input control, all bound two-way
 * to the model. Setting FormModel rebuilds everything: a scroll view holds the optional Header
 * plus either the sections or a flat list of fields, and a button bar sits below it. With more
 * than one section, the save button walks the user through the sections one at a time and
 * validates each before opening the next; the submit button appears at the last one and runs
 * SubmitCommand once the whole model validates. Behaviors on the field controls validate values
 * when focus is lost and write them back into the model; dynamic pickers add child fields below
 * themselves for the chosen item.
 */
using Behaviors;
using MvvmCross;
using MvvmCross.Commands;
using SignaturePad.Forms;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Gardaria.Employee.Entities.DataModel.Forms;
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Common.PressableControls;
using Gardaria.Employee.Forms.Controls.Layouts;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.Forms.Controls.Reporting.Common;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.MVVM.Models.Forms;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Validation;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Forms
{
    /// <summary>
    ///     The DynamicForm class
    /// </summary>
    public class DynamicForm : ContentView
    {
        #region Static BindableProperties

        /// <summary>
        /// Each assignment, including one made through a binding, calls BuildForm with the new
        /// value, so the whole visual tree is rebuilt. A null value reaches BuildForm, where
        /// reading formModel.Value throws inside its try block, and the generic error snack is
        /// shown.
        /// </summary>
        public static readonly BindableProperty FormModelProperty =
            BindableProperty.Create(
                nameof(FormModel),
                typeof(ValidatableObject<FormModel>),
                typeof(DynamicForm),
                null,
                BindingMode.TwoWay,
                null,
                (bindable, oldValue, newValue) =>
                {
                    ((DynamicForm) bindable).BuildForm(newValue as ValidatableObject<FormModel>);
                });

        /// <summary>
        /// Executed by the submit button with FormModel as its parameter, and only after
        /// FormModel.Validate() returns true.
        /// </summary>
        public static readonly BindableProperty SubmitCommandProperty =
            BindableProperty.Create(nameof(SubmitCommand), typeof(IMvxAsyncCommand), typeof(object), null,
                BindingMode.OneWay);

        /// <summary>
        /// Read only while BuildForm runs, and it has no change callback, so setting Header alone
        /// does not rebuild the form. When present it is the first child of the scrolled content,
        /// which shifts every section index by one (see startIndex and sectionOffset).
        /// </summary>
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(View), typeof(DynamicForm), null, BindingMode.TwoWay);

        #endregion

        #region Const

        /// <summary>
        /// Compared with the current culture's two-letter language name. Only "es" picks the _ES
        /// texts; every other language, not only English, gets the _EN texts.
        /// </summary>
        private const string ES = "es";
        private const string EN = "en";
        /// <summary>
        /// Handed to EventHandlerBehavior as event names. nameof makes each value equal to its own
        /// identifier, e.g. "OnFocusLostEvent", so each must match an event declared by the
        /// controls it is attached to.
        /// </summary>
        private const string OnFocusLostEvent = nameof(OnFocusLostEvent);
        private const string PickerSelectedItem = nameof(PickerSelectedItem);
        private const string LostFocusEvent = nameof(LostFocusEvent);
        private const string DrawnEvent = nameof(DrawnEvent);

        #endregion

        #region Private Fields

        /// <summary>
        /// Resolved once in the constructor. It shows the build error, whole-form invalid and
        /// section invalid messages.
        /// </summary>
        protected readonly ISnackBarService _snackBarService;
        /// <summary>
        /// Root content of the control: the scroll view first, then the button bar. The same
        /// instance is reused and cleared on every rebuild.
        /// </summary>
        private StackLayout _stackGeneralLayoutConatiner = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0),
            Padding = new Thickness(0),
            Spacing = 0,
            BackgroundColor = Color.Transparent
        };

        /// <summary>
        /// Holds the optional Header followed by one container per section, in model order.
        /// CollapseAllSectionsExcept walks it, and SaveButton_clicked indexes into it, so that
        /// order must hold. It is filled only for sectioned forms.
        /// </summary>
        private StackLayout _stackLayoutInsideScrollViewConatiner = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0),
            Padding = new Thickness(0),
            Spacing = 0,
            BackgroundColor = Color.Transparent
        };

        /// <summary>
        /// Captured once at construction, so a later culture change does not affect the texts of a
        /// form that is already built.
        /// </summary>
        private CultureInfo _cultureInfo;
        /// <summary>
        /// The section the user is filling in. It moves together with _currentFormSection (its
        /// model) and _currentSectionIndex (its zero-based position among sections). All three are
        /// set in BuildForm and advanced in SaveButton_clicked.
        /// </summary>
        private SectionContainerWithImage _currentSection;
        /// <summary>
        /// Overwritten by every BuildField call, including nested fields built for dynamic pickers,
        /// so it holds the last view built.
        /// </summary>
        private View _currentField;
        private ValidatableObject<SectionModel> _currentFormSection;
        private int _currentSectionIndex;
        private ValidatableObject<FieldModel> _currentFormField;
        /// <summary>
        /// Created only when the model has RememberData. It starts hidden and is shown when the
        /// wizard reaches the last section.
        /// </summary>
        private PressableCheckBox _rememberCheckbox;
        private Button _saveButton;
        private Button _submitButton;

        #endregion

        #region BindableProperties

        public ValidatableObject<FormModel> FormModel
        {
            get => (ValidatableObject<FormModel>) GetValue(FormModelProperty);
            set => SetValue(FormModelProperty, value);
        }

        public IMvxAsyncCommand SubmitCommand
        {
            get => (IMvxAsyncCommand) GetValue(SubmitCommandProperty);
            set => SetValue(SubmitCommandProperty, value);
        }

        /// <summary>
        ///     Gets or sets the header view shown above the form content.
        /// </summary>
        /// <value>The header.</value>
        public View Header
        {
            get => (View) GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }
        #endregion


        #region Constructors

        /// <summary>
        /// Needs ISnackBarService registered in the MvvmCross IoC container before this control is
        /// created.
        /// </summary>
        public DynamicForm() : base()
        {
            _snackBarService = Mvx.IoCProvider.Resolve<ISnackBarService>();
            _cultureInfo = CultureInfo.CurrentCulture;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Any child removed from this view detaches the Clicked handlers from the buttons
        /// currently held in _saveButton and _submitButton.
        /// </summary>
        protected override void OnChildRemoved(Element child)
        {
            RemoveListeners();
            base.OnChildRemoved(child);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Runs from the FormModel change callback. It resets state, lays out sections or fields
        /// inside a new scroll view, creates the button bar and hooks the button handlers. Any
        /// exception from the sub-builders ends here and is reported with a snack instead of a
        /// partial screen.
        /// </summary>
        private void BuildForm(ValidatableObject<FormModel> formModel)
        {
            try
            {
                // Clearing both containers and resetting the index and checkbox lets a rebuild
                // start again at the first section, without children left over from the previous
                // model.
                _stackLayoutInsideScrollViewConatiner.Children.Clear();
                _stackGeneralLayoutConatiner.Children.Clear();
                _currentSectionIndex = 0;
                _rememberCheckbox = null;

                var scrollView = new ScrollView()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    BackgroundColor = Color.Transparent
                };

                // Sectioned forms take precedence: with at least one section, the form-level
                // Fields list is ignored.
                if (formModel.Value.Sections.Count > 0)
                {
                    var sections = formModel.Value.Sections;

                    if (sections != null)
                    {
                        // Position of the first section among the scroll content's children: 1
                        // when the Header was added in front, otherwise 0.
                        var startIndex = 0;

                        if (Header != null)
                        {
                            startIndex = 1;
                            _stackLayoutInsideScrollViewConatiner.Children.Add(Header);
                        }

                        foreach (var validateSection in sections)
                        {
                            var section = BuildSection(validateSection);
                            _stackLayoutInsideScrollViewConatiner.Children.Add(section);
                        }

                        // Makes the first section current. Example: with a Header and three
                        // sections the children are [Header, S0, S1, S2] and startIndex is 1, so
                        // _currentSection is S0. The cast holds because BuildSection returns
                        // SectionContainerWithImage.
                        _currentFormSection = sections.FirstOrDefault();
                        _currentSection = (SectionContainerWithImage)_stackLayoutInsideScrollViewConatiner.Children[startIndex];

                        scrollView.Content = _stackLayoutInsideScrollViewConatiner;

                        _stackGeneralLayoutConatiner.Children.Add(scrollView);
                    }
                }
                else
                {
                    // Flat form: all fields are shown at once inside a padded layout, with no
                    // section wizard.
                    if (formModel.Value.Fields.Count > 0)
                    {
                        var fieldsLayoutcontainer = new StackLayout
                        {
                            Padding = new Thickness(10),
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand
                        };

                        if (Header != null)
                        {
                            fieldsLayoutcontainer.Children.Add(Header);
                        }

                        foreach (var validateField in formModel.Value.Fields)
                        {
                            var fields = BuildField(validateField);
                            fieldsLayoutcontainer.Children.Add(fields);
                        }

                        scrollView.Content = fieldsLayoutcontainer;
                        _stackGeneralLayoutConatiner.Children.Add(scrollView);
                    }
                }

                var stackLayoutButtonsContainer = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.End,
                    Spacing = 0,
                    Padding = new Thickness(10),
                    Margin = new Thickness(0),
                    BackgroundColor = Color.White
                }; 

                // The checkbox is bound two-way to Value.RememberDataChecked on the form model, so
                // ticking it updates the model directly.
                if (formModel.Value.RememberData)
                {
                    _rememberCheckbox = new PressableCheckBox()
                    {
                        Margin = new Thickness(0, 5, 0, 10),
                        CheckBoxText = AppResources.Forms_RememberMe_Label,
                        IsVisible = false
                    };

                    _rememberCheckbox.SetBinding(
                        PressableCheckBox.PressedProperty,
                        new Binding("Value." + nameof(FormModel.Value.RememberDataChecked), mode: BindingMode.TwoWay, source: formModel));

                    stackLayoutButtonsContainer.Children.Add(_rememberCheckbox);
                }

                // Text is read from the FormModel property. Inside the change callback that
                // property already holds formModel. Submit is enabled and visible only when there
                // are at most one section, i.e. a flat form or a single section. Otherwise
                // SaveButton_clicked reveals it at the last section.
                _submitButton = new Button
                {
                    Text = (_cultureInfo.TwoLetterISOLanguageName == ES)
                    ? FormModel.Value.SubmitButtonText_ES
                    : FormModel.Value.SubmitButtonText_EN,
                    FontSize = 20,
                    CornerRadius = 5,
                    IsEnabled = formModel.Value.Sections.Count <= 1,
                    IsVisible = formModel.Value.Sections.Count <= 1,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.FromHex("#FF333333")
                };

                // The complement of submit: shown only with more than one section. Example: 3
                // sections gives save visible and submit hidden; 1 section gives submit only.
                _saveButton = new Button
                {
                    Text = (_cultureInfo.TwoLetterISOLanguageName == ES)
                    ? FormModel.Value.SaveButtonText_ES
                    : FormModel.Value.SaveButtonText_EN,
                    FontSize = 20,
                    CornerRadius = 5,
                    IsEnabled = formModel.Value.Sections.Count > 1,
                    IsVisible = formModel.Value.Sections.Count > 1,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.FromHex("#FF333333")
                };

                // Posted to the main thread, so these adds run after BuildForm returns. The bar is
                // still appended after the scroll view and ends up at the bottom of the root.
                Device.BeginInvokeOnMainThread(() =>
                {
                    stackLayoutButtonsContainer.Children.Add(_saveButton);
                    stackLayoutButtonsContainer.Children.Add(_submitButton);
                    _stackGeneralLayoutConatiner.Children.Add(stackLayoutButtonsContainer);
                });

                // Handlers attach to the button objects themselves, so it does not matter that the
                // buttons are not in the tree yet. Each build creates new buttons and hooks those.
                AddListeners();

                Content = _stackGeneralLayoutConatiner;
            }
            catch (Exception)
            {
                // A form that could not be built whole is not shown as if it were: the user is
                // told that something went wrong.
                _snackBarService.ShowSnack(message: AppResources.SnackBar_Generic_Error, duration: 5000, null, string.Empty, Color.FromRgb(210, 70, 12));
            }
        }

        /// <summary>
        /// Builds one collapsible container for a section, bound to the section's model. ClassId is
        /// set to the localized title, and CollapseAllSectionsExcept uses it as the section's
        /// identity, so two sections with the same title are treated as one.
        /// </summary>
        private SectionContainerWithImage BuildSection(ValidatableObject<SectionModel> formSection)
        {
            var section = new SectionContainerWithImage
            {
                BindingContext = formSection,
                ClassId = (_cultureInfo.TwoLetterISOLanguageName == ES) ? formSection.Value.Title_ES : formSection.Value.Title_EN,
                BorderColor = Color.FromHex("#cccccc"),
                ContentMargin = new Thickness(10),
                HeaderHeight = 50,
                HeaderLeftImage = formSection.Value.SectionHeaderLeftSvgIcon,
                HeaderLeftImageIsVisible = true,
                HeaderPadding = new Thickness(15, 0, 15, 0),
                HeaderRightImage = formSection.Value.SectionHeaderRightSvgIcon,
                BackgroundColor = Color.FromHex("#FFFFFF"),
                HeaderRightImageIsVisible = false,
                IsHeaderSeparatorVisible = true,
                TitleColor = Color.FromHex("#4d4d4d"),
                TitleSize = 16,
                Margin = new Thickness(10, 10, 10, 0),
                TitleText = (_cultureInfo.TwoLetterISOLanguageName == ES) ? formSection.Value.Title_ES : formSection.Value.Title_EN
            };
            // Two-way, so collapsing from code (wizard, accordion) updates the model's
            // IsCollapsed, and a change in the model moves the view.
            section.SetBinding(BaseExpandableContainer.IsCollapsedProperty, new Binding($"{nameof(formSection.Value)}.{nameof(formSection.Value.IsCollapsed)}", mode: BindingMode.TwoWay, source: formSection));

            // The IsEnabled flag drives both Opacity, through BoolToOpacityConverter, and
            // IsEnabled. The accordion handler below relies on the resulting Opacity.
            section.SetBinding(OpacityProperty, new Binding($"{nameof(formSection.Value)}.{nameof(formSection.Value.IsEnabled)}", mode: BindingMode.TwoWay, source: formSection, converter: new BoolToOpacityConverter()));

            section.SetBinding(IsVisibleProperty, new Binding($"{nameof(formSection.Value)}.{nameof(formSection.Value.IsVisible)}", mode: BindingMode.TwoWay, source: formSection));
            section.SetBinding(IsEnabledProperty, new Binding($"{nameof(formSection.Value)}.{nameof(formSection.Value.IsEnabled)}", mode: BindingMode.TwoWay, source: formSection));


            // Gives accordion behaviour: a change in the collapsed state of a section at full
            // opacity collapses every other section. Only a section whose Opacity is exactly 1
            // triggers this; SaveButton_clicked sets Opacity to 1 on the section it opens.
            section.OnCollapsedChanged += (s, e) =>
            {
                if (s is SectionContainer sectionContainer && sectionContainer.Opacity == 1)
                    CollapseAllSectionsExcept(sectionContainer);
            };

            var layoutContainer = new StackLayout
            {
                Padding = new Thickness(10, 10, 10, 20),
                BackgroundColor = Color.White
            };

            // Fields are built in model order. An exception from BuildField propagates out to
            // BuildForm's catch.
            try
            {
                foreach (var validateFormField in formSection.Value.Fields)
                {
                    var field = BuildField(validateFormField);
                    layoutContainer.Children.Add(field);
                }

                section.ContentContainer = layoutContainer;

                return section;
            }
            catch(Exception ex)
            {
                throw ex;
            }


        }

        /// <summary>
        /// Maps the field's FieldType to a control, binds it two-way to the field model and
        /// attaches validation behaviors. For any type not handled below, view stays null and null
        /// is returned.
        /// </summary>
        private View BuildField(ValidatableObject<FieldModel> field)
        {
            View view = null;
            EventHandlerBehavior eventHandlerBehavior = null;
            switch (field.Value.FieldType)
            {
                // Static text only: no bindings, behaviors or validation.
                case FieldTypes.Label:
                    view = new ExLabel()
                    {
                        BindingContext = field,
                        Text = (_cultureInfo.TwoLetterISOLanguageName == ES)
                        ? field.Value.Name_ES
                        : field.Value.Name_EN,
                        FontSize = 10,
                        Margin = new Thickness(0, 10, 0, 10),
                        TextColor = Color.FromHex("#4d4d4d")
                    };
                    break;
                // The Date is set once from the model and then also bound two-way. On focus loss
                // the behavior runs field.ValidateCommand, then calls
                // SaveValue_In_FormModel_OnFocusLostEvent to write the value into the form model.
                case FieldTypes.Date:
                    view = new DatePickerWithYellowLine()
                    {
                        BindingContext = field,
                        PlaceholderPicker = (_cultureInfo.TwoLetterISOLanguageName == ES) ? field.Value.Name_ES : field.Value.Name_EN,
                        Date = field.Value.FieldValue.Value,
                        Margin = new Thickness(0, 10, 0, 10),
                        DateHorizontalTextAlignment = TextAlignment.Start
                    };
                    view.SetBinding(DatePickerWithYellowLine.DateProperty, new Binding("Value.FieldValue.Value", mode: BindingMode.TwoWay, source: field));
                    SetDefaultsBindingProperties(field, view);
                    eventHandlerBehavior = new EventHandlerBehavior
                    {
                        EventName = OnFocusLostEvent
                    };
                    eventHandlerBehavior.Actions.Add(new InvokeCommandAction
                    {
                        Command = field.ValidateCommand
                    });
                    // InvokeMethodAction looks the method up by name on TargetObject. nameof keeps
                    // that name in step if the method is renamed, and the method's (object,
                    // FocusEventArgs) shape must fit the event it receives.
                    eventHandlerBehavior.Actions.Add(new InvokeMethodAction
                    {
                        MethodName = nameof(SaveValue_In_FormModel_OnFocusLostEvent),
                        TargetObject = this,
                        BindingContext = field
                    });
                    view.Behaviors.Add(eventHandlerBehavior);
                    break;
                // Same validate-then-save flow on focus loss as the date field. The keyboard type
                // comes from the model.
                case FieldTypes.Entry:
                    view = new BaseEntryWithErrorControl
                    {
                        BindingContext = field,
                        IsEditable = true,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Margin = new Thickness(0, 10, 0, 10),
                        IsCheckIconVisible = false,
                        IsNextIconVisible = false,
                        KeyboardType = field.Value.Keyboard,
                        PlaceholderText = (_cultureInfo.TwoLetterISOLanguageName == ES) ? field.Value.Name_ES : field.Value.Name_EN
                    };
                    view.SetBinding(BaseEntryWithErrorControl.TextProperty, new Binding("Value.FieldValue.Value", mode: BindingMode.TwoWay, source: field));
                    SetDefaultsBindingProperties(field, view);
                    eventHandlerBehavior = new EventHandlerBehavior
                    {
                        EventName = OnFocusLostEvent
                    };
                    eventHandlerBehavior.Actions.Add(new InvokeCommandAction
                    {
                        Command = field.ValidateCommand
                    });
                    eventHandlerBehavior.Actions.Add(new InvokeMethodAction
                    {
                        MethodName = nameof(SaveValue_In_FormModel_OnFocusLostEvent),
                        TargetObject = this,
                        BindingContext = field
                    });
                    view.Behaviors.Add(eventHandlerBehavior);
                    break;
                // Items and selection are set directly and also bound. A selection change only
                // validates; focus loss validates and saves.
                case FieldTypes.Picker:
                    view = new FloatingPicker
                    {
                        BindingContext = field,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Placeholder = (_cultureInfo.TwoLetterISOLanguageName == ES) ? field.Value.Name_ES : field.Value.Name_EN,
                        SelectedItem = field.Value.FieldValue.Value,
                        IsValid = field.IsValid,
                        Errors = field.Errors,
                        Margin = new Thickness(0, 20, 0, 10),
                        ItemsSource = (_cultureInfo.TwoLetterISOLanguageName == ES) ? field.Value.DataListItems_ES.ToList() : field.Value.DataListItems_EN.ToList()
                    };
                    // The path is chosen by language so that it matches the list assigned just
                    // above.
                    view.SetBinding(FloatingPicker.ItemsSourceProperty, new Binding((_cultureInfo.TwoLetterISOLanguageName == ES) ? "Value.DataListItems_ES" : "Value.DataListItems_EN", mode: BindingMode.TwoWay, source: field));
                    view.SetBinding(FloatingPicker.SelectedItemProperty, new Binding("Value.FieldValue.Value", mode: BindingMode.TwoWay, source: field));
                    SetDefaultsBindingProperties(field, view);
                    eventHandlerBehavior = new EventHandlerBehavior
                    {
                        EventName = PickerSelectedItem
                    };
                    eventHandlerBehavior.Actions.Add(new InvokeCommandAction
                    {
                        Command = field.ValidateCommand
                    });
                    view.Behaviors.Add(eventHandlerBehavior);

                    var pickerLostFocus = new EventHandlerBehavior
                    {
                        EventName = OnFocusLostEvent
                    };
                    pickerLostFocus.Actions.Add(new InvokeCommandAction
                    {
                        Command = field.ValidateCommand
                    });
                    pickerLostFocus.Actions.Add(new InvokeMethodAction
                    {
                        MethodName = nameof(SaveValue_In_FormModel_OnFocusLostEvent),
                        TargetObject = this,
                        BindingContext = field
                    });
                    view.Behaviors.Add(pickerLostFocus);
                    break;
                // Built separately because this field adds child fields when an item is picked.
                case FieldTypes.DynamicPicker:
                    view = BuildDynamicFloatingPicker(field);
                    break;
                // Android gets a larger bottom margin (30 instead of 15). Validation here uses the
                // inner FieldValue.ValidateCommand and listens on LostFocusEvent rather than
                // OnFocusLostEvent. Suggestions flow one-way from the model.
                case FieldTypes.AutoCompleteEntry:
                    view = new AutoCompleteEntry()
                    {
                        BindingContext = field,
                        Margin = (Device.RuntimePlatform == Device.Android)
                            ? new Thickness(0, 10, 0, 30)
                            : new Thickness(0, 10, 0, 15),
                        DisplayMemberPath = field.Value.AutoCompleteDisplayMemberPath,
                        MaxSuggestions = 7,
                        PlaceHolder = (_cultureInfo.TwoLetterISOLanguageName == ES) ? field.Value.Name_ES : field.Value.Name_EN,
                        SuggestionHasUnevenRows = false
                    };
                    view.SetBinding(AutoCompleteEntry.SuggestionsProperty, new Binding((_cultureInfo.TwoLetterISOLanguageName == ES) ? "Value.Suggestions_ES" : "Value.Suggestions_EN", mode: BindingMode.OneWay, source: field));
                    view.SetBinding(AutoCompleteEntry.TextProperty, new Binding("Value.FieldValue.Value", mode: BindingMode.TwoWay, source: field));
                    SetDefaultsBindingProperties(field, view);
                    eventHandlerBehavior = new EventHandlerBehavior
                    {
                        EventName = LostFocusEvent
                    };
                    eventHandlerBehavior.Actions.Add(new InvokeCommandAction
                    {
                        Command = field.Value.FieldValue.ValidateCommand
                    });
                    eventHandlerBehavior.Actions.Add(new InvokeMethodAction
                    {
                        MethodName = nameof(SaveValue_In_FormModel_OnFocusLostEvent),
                        TargetObject = this,
                        BindingContext = field
                    });
                    view.Behaviors.Add(eventHandlerBehavior);
                    break;
                // Validity is tied to SignaturePointsBase64 rather than FieldValue, so
                // SetDefaultsBindingProperties is not used; visibility, enabled state, validity
                // and errors are bound here instead. Finishing a stroke validates; focus loss
                // validates and saves.
                case FieldTypes.Signature:
                    view = new SignatureViewWithEffects()
                    {
                        BindingContext = field,
                        TitleText = (_cultureInfo.TwoLetterISOLanguageName == ES) ? field.Value.Name_ES : field.Value.Name_EN,
                        Margin = new Thickness(0, 10, 0, 10),
                        Stroke = field.Value.SignaturePoints,
                        Base64Image = field.Value.SignaturePointsBase64.Value
                    };
                    view.SetBinding(SignatureView.StrokeProperty, new Binding("Value.SignaturePoints", mode: BindingMode.TwoWay, source: field));
                    view.SetBinding(SignatureView.Base64ImageProperty, new Binding("Value.SignaturePointsBase64.Value", mode: BindingMode.TwoWay, source: field));
                    view.SetBinding(SignatureView.IsMandatoryProperty, new Binding("Value.IsMandatory", mode: BindingMode.TwoWay, source: field));
                    view.SetBinding(IsVisibleProperty, new Binding($"{nameof(field.Value)}.{nameof(field.Value.Visible)}", mode: BindingMode.TwoWay, source: field));
                    view.SetBinding(IsEnabledProperty, new Binding($"{nameof(field.Value)}.{nameof(field.Value.Enable)}", mode: BindingMode.TwoWay, source: field));
                    view.SetBinding(ValidatableControl.IsValidProperty, new Binding("Value.SignaturePointsBase64.IsValid", mode: BindingMode.TwoWay, source: field));
                    view.SetBinding(ValidatableControl.ErrorsProperty, new Binding("Value.SignaturePointsBase64.Errors", mode: BindingMode.TwoWay, source: field));
                    eventHandlerBehavior = new EventHandlerBehavior
                    {
                        EventName = DrawnEvent
                    };
                    eventHandlerBehavior.Actions.Add(new InvokeCommandAction
                    {
                        Command = field.Value.SignaturePointsBase64.ValidateCommand
                    });
                    view.Behaviors.Add(eventHandlerBehavior);

                    var signatureLostFocus = new EventHandlerBehavior
                    {
                        EventName = OnFocusLostEvent
                    };
                    signatureLostFocus.Actions.Add(new InvokeCommandAction
                    {
                        Command = field.Value.SignaturePointsBase64.ValidateCommand
                    });
                    signatureLostFocus.Actions.Add(new InvokeMethodAction
                    {
                        MethodName = nameof(SaveValue_In_FormModel_OnFocusLostEvent),
                        TargetObject = this,
                        BindingContext = field
                    });
                    view.Behaviors.Add(signatureLostFocus);
                    break;
                // Display-only link with texts before and after it. NavigateCommand's binding path
                // is the model's Command string, resolved against this DynamicForm's
                // BindingContext as it is when the field is built.
                case FieldTypes.UriLink:
                    view = new UriLink()
                    {
                        BindingContext = field,
                        LinkText = (_cultureInfo.TwoLetterISOLanguageName == ES) ? field.Value.Name_ES : field.Value.Name_EN,
                        VerticalOptions = LayoutOptions.Center,
                        BeforeLinkText = (_cultureInfo.TwoLetterISOLanguageName == ES) ? field.Value.BeforeLinkText_ES : field.Value.BeforeLinkText_EN,
                        AfterLinkText = (_cultureInfo.TwoLetterISOLanguageName == ES) ? field.Value.AfterLinkText_ES : field.Value.AfterLinkText_EN,
                        ContainerPadding = new Thickness(5),
                        LinkTextColor = Color.FromHex("#0081cd"),
                        LinkBackgroundClickedColor = Color.FromHex("#f3f3f3"),
                        LinkClickedColor = Color.FromHex("#005c92"),
                        LinkTextDecorations = TextDecorations.Underline
                    };
                    view.SetBinding(UriLink.UriProperty, new Binding("Value." + nameof(field.Value.Uri), mode: BindingMode.TwoWay, source: field));
                    view.SetBinding(UriLink.NavigateCommandProperty, new Binding(field.Value.Command, mode: BindingMode.TwoWay, source: BindingContext));
                    view.SetBinding(IsVisibleProperty, new Binding($"{nameof(field.Value)}.{nameof(field.Value.Visible)}", mode: BindingMode.TwoWay, source: field));
                    view.SetBinding(IsEnabledProperty, new Binding($"{nameof(field.Value)}.{nameof(field.Value.Enable)}", mode: BindingMode.TwoWay, source: field));

                    // The parameter's binding path is the CommandParameter text, resolved against
                    // the field object.
                    if (field.Value.CommandParameter != null)
                        view.SetBinding(UriLink.NavigateCommandParameterProperty,new Binding(field.Value.CommandParameter.ToString(), BindingMode.TwoWay, source: field));
                    break;
                default:
                    break;
            }

            _currentField = view;
            return view;
        }

        /// <summary>
        /// Reached through the InvokeMethodAction behaviors. e.VisualElement is the control that
        /// lost focus, and its BindingContext is the field that BuildField assigned. For signatures
        /// the canvas strokes are copied into the model first, and the whole field is then handed
        /// to the form model through SetFieldModelValue.
        /// </summary>
        public void SaveValue_In_FormModel_OnFocusLostEvent(object sender, FocusEventArgs e)
        {
            if (e.VisualElement is View view)
            {
                var field = view.BindingContext as ValidatableObject<FieldModel>;
                if (field.Value.FieldType == FieldTypes.Signature)
                {
                    field.Value.SignaturePoints = ((SignaturePadCanvasView)view).Strokes;
                }

                FormModel.Value.SetFieldModelValue(field);
            }
        }

        /// <summary>
        /// Wraps the picker in a StackLayout whose optional second child holds the fields for the
        /// selected item. OnAddDynamicContentWithSelectedItem manages that child. Visible and
        /// Enable are set at once and also bound.
        /// </summary>
        private View BuildDynamicFloatingPicker(ValidatableObject<FieldModel> field)
        {
            var validatableDynamicFloatingPicker = new StackLayout
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                BackgroundColor = Color.White,
                Spacing = 0
            };

            var view = new FloatingPicker
            {
                BindingContext = field,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Placeholder = (_cultureInfo.TwoLetterISOLanguageName == ES) ? field.Value.Name_ES : field.Value.Name_EN,
                SelectedItem = field.Value.FieldValue.Value,
                Margin = new Thickness(0, 20, 0, 10),
                IsValid = field.IsValid,
                Errors = field.Errors,
                LineColor = Color.FromHex("#dddddd"),
                ItemsSource = (_cultureInfo.TwoLetterISOLanguageName == ES) ? field.Value.DataListItems_ES.ToList() : field.Value.DataListItems_EN.ToList(),
                IsVisible = field.Value.Visible,
                IsEnabled = field.Value.Enable
            };
            view.SetBinding(FloatingPicker.ItemsSourceProperty, new Binding((_cultureInfo.TwoLetterISOLanguageName == ES) ? "Value.DataListItems_ES" : "Value.DataListItems_EN", mode: BindingMode.TwoWay, source: field));
            view.SetBinding(FloatingPicker.SelectedItemProperty, new Binding("Value.FieldValue.Value", mode: BindingMode.TwoWay, source: field));
            SetDefaultsBindingProperties(field, view);
            var eventHandlerBehavior = new EventHandlerBehavior
            {
                EventName = PickerSelectedItem
            };
            eventHandlerBehavior.Actions.Add(new InvokeCommandAction
            {
                Command = field.ValidateCommand
            });
            view.Behaviors.Add(eventHandlerBehavior);

            var pickerLostFocus = new EventHandlerBehavior
            {
                EventName = OnFocusLostEvent
            };
            pickerLostFocus.Actions.Add(new InvokeCommandAction
            {
                Command = field.ValidateCommand
            });
            pickerLostFocus.Actions.Add(new InvokeMethodAction
            {
                MethodName = nameof(SaveValue_In_FormModel_OnFocusLostEvent),
                TargetObject = this,
                BindingContext = field
            });
            view.Behaviors.Add(pickerLostFocus);

            validatableDynamicFloatingPicker.Children.Add(view);

            // Each new selection rebuilds the child fields beneath the picker.
            view.PickerSelectedItem += OnAddDynamicContentWithSelectedItem;

            // The sender is the inner element named "CustomPicker", so the handler gets a Picker
            // to read. The null EventArgs is never read.
            if (view.SelectedItem != null) //Se ejecuta al inicializar si hay algún objeto precargado
                OnAddDynamicContentWithSelectedItem(view.FindByName("CustomPicker"), null);

            return validatableDynamicFloatingPicker;
        }

        /// <summary>
        /// Rebuilds the child fields for the picker's current selection. It climbs four Parent
        /// levels from the inner Picker to reach the wrapper from BuildDynamicFloatingPicker. If
        /// child content already exists (two children), it removes those fields' results from the
        /// form model and drops the layout. It then builds the fields listed at the selected index
        /// of DynamicsFieldValues; e.g. index 2 uses the third entry. Children go through
        /// BuildField, so a nested dynamic picker nests further.
        /// </summary>
        private void OnAddDynamicContentWithSelectedItem(object sender, EventArgs e)
        {
            var contentToAdd = new StackLayout
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                BackgroundColor = Color.White,
                Spacing = 0
            };

            if (sender is Picker picker)
            {
                var pickerSelectedIndex = picker.SelectedIndex;
                var field = picker.BindingContext as ValidatableObject<FieldModel>;
                var father = picker.Parent?.Parent?.Parent?.Parent as StackLayout;

                if (father.Children.Count == 2)
                {
                    //El contenido padre ya ha sido creado, hay que eliminarlo de la lista de FieldResults y 
                    //eliminarlo del contenedor

                    //Eliminando los hijos del padre de la lista de FieldResults
                    foreach (var child in ((father.Children[1] as StackLayout).Children))
                    {
                        // BuildField set each child control's BindingContext to its field, which
                        // is how the field model is recovered here.
                        var fieldChild = child.BindingContext as ValidatableObject<FieldModel>;
                        FormModel.Value.RemoveFieldFormResults(fieldChild);
                    }

                    //Eliminando los hijos padre del Layout
                    father.Children.RemoveAt(1);
                }


                foreach (var fieldChild in field.Value.DynamicsFieldValues.ElementAt(pickerSelectedIndex).Value)
                {
                    var dynamicView = BuildField(fieldChild);
                    contentToAdd.Children.Add(dynamicView);
                }

                father.Children.Add(contentToAdd);
            }
        }

        /// <summary>
        /// Paired with RemoveListeners; both act on the buttons currently held in the fields.
        /// </summary>
        private void AddListeners()
        {
            _saveButton.Clicked += SaveButton_clicked;
            _submitButton.Clicked += SubmitButton_clicked;
        }

        /// <summary>
        /// Binds the shared properties of a field control. Visible and Enable map to IsVisible and
        /// IsEnabled. nameof(field.IsValid) and nameof(field.Errors) give just "IsValid" and
        /// "Errors", so the paths are "Value.FieldValue.IsValid" and "Value.FieldValue.Errors".
        /// They read the inner value's validation state, not the outer field's.
        /// </summary>
        private static void SetDefaultsBindingProperties(ValidatableObject<FieldModel> field, View fieldView)
        {
            fieldView.SetBinding(IsVisibleProperty, new Binding($"{nameof(field.Value)}.{nameof(field.Value.Visible)}", mode: BindingMode.TwoWay, source: field));
            fieldView.SetBinding(IsEnabledProperty, new Binding($"{nameof(field.Value)}.{nameof(field.Value.Enable)}", mode: BindingMode.TwoWay, source: field));

            fieldView.SetBinding(ValidatableControl.IsValidProperty, new Binding($"{nameof(field.Value)}.{nameof(field.Value.FieldValue)}.{nameof(field.IsValid)}", mode: BindingMode.TwoWay, source: field));
            fieldView.SetBinding(ValidatableControl.ErrorsProperty, new Binding($"{nameof(field.Value)}.{nameof(field.Value.FieldValue)}.{nameof(field.Errors)}", mode: BindingMode.TwoWay, source: field));
        }

        /// <summary>
        /// Matches sections by ClassId (the localized title). Every other section container in the
        /// scroll content is collapsed; the Header and non-section children are skipped.
        /// </summary>
        private void CollapseAllSectionsExcept(SectionContainer section)
        {
            foreach (var control in _stackLayoutInsideScrollViewConatiner.Children)
            {
                if (control is SectionContainer sectionControl)
                {
                    if (section.ClassId != sectionControl.ClassId)
                    {
                        sectionControl.IsCollapsed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Validates the whole form model. On success the current section's header shows its right
        /// icon, made visible only if that section is valid, and the section collapses before
        /// SubmitCommand runs with FormModel. On failure a general invalid-form snack is shown and
        /// nothing is submitted.
        /// </summary>
        private void SubmitButton_clicked(object sender, EventArgs e)
        {
            if (FormModel.Validate())
            {
                if (_currentSection != null)
                {
                    _currentSection.HeaderRightImage = _currentFormSection.Value.SectionHeaderRightSvgIcon;
                    _currentSection.HeaderRightImageIsVisible = _currentFormSection.IsValid;
                    _currentSection.IsCollapsed = true;
                }

                SubmitCommand.Execute(FormModel);
            }
            else
            {                
                _snackBarService.ShowSnack(message: AppResources.Form_General_Invalid_Error, duration: 5000, null, string.Empty, Color.FromRgb(210, 70, 12));
            }
        }

        /// <summary>
        /// One wizard step: validates only the current section. If it is valid, the section is
        /// closed and the next one is opened and enabled; if not, the section is marked with an
        /// alert icon.
        /// </summary>
        private void SaveButton_clicked(object sender, EventArgs e)
        {
            if (_currentFormSection.Validate())
            {
                _currentSection.HeaderRightImage =_currentFormSection.Value.SectionHeaderRightSvgIcon;
                _currentSection.HeaderRightImageIsVisible = _currentFormSection.IsValid;

                // Keeps child indices aligned with section indices when a Header sits first in the
                // scroll content.
                var sectionOffset = Header != null ? 1 : 0;

                // True when the section about to open is the last one. Example: Header and 3
                // sections gives 4 children and offset 1, so the test is index + 1 == 2; saving
                // section 1 opens section 2, hides save and shows submit. Without a Header, 3
                // children and offset 0 give the same result.
                if (_currentSectionIndex +1 == _stackLayoutInsideScrollViewConatiner.Children.Count() -1 - sectionOffset)
                {
                    _saveButton.IsVisible = false;
                    if (_rememberCheckbox != null)
                        _rememberCheckbox.IsVisible = true;
                    _submitButton.IsVisible = true;
                    _submitButton.IsEnabled = true;                    
                }
                
                _currentSection.IsCollapsed = true;

                // Advances by one; the assignment stores the already incremented value.
                _currentSectionIndex = ++_currentSectionIndex;
                _currentFormSection = FormModel.Value.Sections.ToList()[_currentSectionIndex];
                _currentSection = (SectionContainerWithImage)_stackLayoutInsideScrollViewConatiner.Children[_currentSectionIndex + sectionOffset];
                // Expanding, enabling and giving full opacity makes the new section take part in
                // the accordion handler. Setting the model's IsEnabled keeps the bound opacity and
                // enabled state in line with these direct assignments.
                _currentSection.IsCollapsed = false;
                _currentSection.IsEnabled = true;
                _currentSection.Opacity = 1;
                _currentFormSection.Value.IsEnabled = true;

            }
            else
            {
                // The message is always formatted with Title_EN, whatever the culture.
                _currentSection.HeaderRightImageIsVisible = true;
                _currentSection.HeaderRightImage = "alert.svg";
                _snackBarService.ShowSnack(message: string.Format(AppResources.Form_Invalid_Section_Error, _currentFormSection.Value.Title_EN), duration: 5000, null, string.Empty, Color.FromRgb(210, 70, 12));               
            }
        }

        /// <summary>
        /// Detaches the handlers that AddListeners attached to the current buttons.
        /// </summary>
        private void RemoveListeners()
        {
            _saveButton.Clicked -= SaveButton_clicked;
            _submitButton.Clicked -= SubmitButton_clicked;
        }

        #endregion
    }
}
