/*
 * A Xamarin.Forms attachment field that lets the user pick a gallery photo, take a photo, or
 * optionally pick a file, then shows the result as an image preview or, for other file types, as a
 * document icon. CreateElement wraps the control in a FieldControlBase, sets its title and applies
 * a parameter dictionary to the inner views by reflection. Setting Info, from a picker or a
 * binding, runs LoadAttachment, which picks image or document display from the last three letters
 * of the file name; setting Source loads a base64 image instead. Tapping opens the current
 * attachment, or, when the field is editable and empty, requests permissions and shows
 * AttachDialog; UnLoadImage resets the view. Picker callbacks run on the main thread through
 * TryLoad, whose _loaded flag turns away a load that starts while another is running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Dialogs;
using Gardaria.Employee.Forms.Styles;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Services.IServices;

using MvvmCross;

using Rg.Plugins.Popup.Extensions;

using Xamarin.Essentials;
using static Xamarin.Essentials.Permissions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ActivityIndicator = Xamarin.Forms.ActivityIndicator;

namespace Gardaria.Employee.Forms.Controls.Reporting.FileAttachment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachImageViewWithParameters : ContentView
    {
        /// <summary>
        /// Caption for the delete button; the constructor fills it with a translated string, and
        /// ShowDelete copies it into DeleteButton.Text only when the delete state turns on, so a
        /// later change does not reach a button that is already showing.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text),
            typeof(string),
            typeof(AttachImageViewWithParameters),
            string.Empty,
            BindingMode.OneWay);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// Two-way, so picker results written to Info flow back to the bound model; each non-null
        /// value is rendered through Info_Changed, while null is ignored there and the visuals are
        /// reset only by UnLoadImage.
        /// </summary>
        public static readonly BindableProperty InfoProperty = BindableProperty.Create(
            nameof(Info),
            typeof(AttachmentFile),
            typeof(AttachImageViewWithParameters),
            default(AttachmentFile),
            BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
                ((AttachImageViewWithParameters)bindable).Info_Changed(bindable, oldValue, newValue));

        public AttachmentFile Info
        {
            get => (AttachmentFile)GetValue(InfoProperty);
            set => SetValue(InfoProperty, value);
        }

        /// <summary>
        /// When false, tapping an empty field does nothing and loading an attachment does not
        /// switch the delete text on.
        /// </summary>
        public static readonly BindableProperty IsEditableProperty = BindableProperty.Create(
            nameof(IsEditable),
            typeof(bool),
            typeof(AttachImageViewWithParameters),
            true,
            BindingMode.TwoWay);

        public bool IsEditable
        {
            get => (bool)GetValue(IsEditableProperty);
            set => SetValue(IsEditableProperty, value);
        }

        /// <summary>
        /// When true, the attach dialog also receives the PickFile action.
        /// </summary>
        public static readonly BindableProperty IsFilePickerProperty = BindableProperty.Create(
            nameof(IsFilePicker),
            typeof(bool),
            typeof(AttachImageViewWithParameters),
            false,
            BindingMode.TwoWay);

        public bool IsFilePicker
        {
            get => (bool)GetValue(IsFilePickerProperty);
            set => SetValue(IsFilePickerProperty, value);
        }

        public static readonly BindableProperty IsLoadingVisibleProperty = BindableProperty.Create(
            nameof(IsLoadingVisible),
            typeof(bool),
            typeof(AttachImageViewWithParameters),
            false,
            BindingMode.OneWay);

        public bool IsLoadingVisible
        {
            get => (bool)GetValue(IsLoadingVisibleProperty);
            set => SetValue(IsLoadingVisibleProperty, value);
        }

        /// <summary>
        /// The callback copies the colour to DeleteButton only on change, so the red default is not
        /// pushed to the button unless the property is set.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
            nameof(TextColor),
            typeof(Color),
            typeof(AttachImageViewWithParameters),
            Color.Red,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => ((AttachImageViewWithParameters)bindable).DeleteButton.TextColor = (Color)newValue);

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public static readonly BindableProperty LoadingColorProperty = BindableProperty.Create(
            nameof(LoadingColor),
            typeof(Color),
            typeof(AttachImageViewWithParameters),
            Color.Gray,
            BindingMode.OneWay);

        public Color LoadingColor
        {
            get => (Color)GetValue(LoadingColorProperty);
            set => SetValue(LoadingColorProperty, value);
        }

        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
            nameof(FontSize),
            typeof(double),
            typeof(AttachImageViewWithParameters),
            14.0,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => ((AttachImageViewWithParameters)bindable).DeleteButton.FontSize = (double)newValue);

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(
            nameof(FontFamily),
            typeof(string),
            typeof(AttachImageViewWithParameters),
            string.Empty,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => ((AttachImageViewWithParameters)bindable).DeleteButton.FontFamily = (string)newValue);

        public string FontFamily
        {
            get => (string)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }

        /// <summary>
        /// Held as a string and parsed to the FontAttributes enum, e.g. "Bold" or "Bold, Italic"; a
        /// null or unknown name makes Enum.Parse throw, which is swallowed and leaves the button as
        /// it was.
        /// </summary>
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(
            nameof(FontAttributes),
            typeof(string),
            typeof(AttachImageViewWithParameters),
            "None",
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var control = (AttachImageViewWithParameters)bindable;

                try
                {
                    control.DeleteButton.FontAttributes = (FontAttributes)Enum.Parse(typeof(FontAttributes), (string)newValue);
                }
                catch (Exception)
                {
                }
            });

        public string FontAttributes
        {
            get => (string)GetValue(FontAttributesProperty);
            set => SetValue(FontAttributesProperty, value);
        }

        /// <summary>
        /// Does not hide the button; ShowDelete swaps its text between Text and a single space.
        /// </summary>
        public static readonly BindableProperty IsDeleteVisibleProperty = BindableProperty.Create(
            nameof(IsDeleteVisible),
            typeof(bool),
            typeof(AttachImageViewWithParameters),
            false,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => ((AttachImageViewWithParameters)bindable).ShowDelete(bindable, oldValue, newValue));

        public bool IsDeleteVisible
        {
            get => (bool)GetValue(IsDeleteVisibleProperty);
            set => SetValue(IsDeleteVisibleProperty, value);
        }

        /// <summary>
        /// A non-null value is decoded as base64 and shown as an image; null leaves the current
        /// image in place. Decoding happens inside the stream factory, so bad base64 fails when the
        /// image loads, not when this is set.
        /// </summary>
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(
            nameof(Source),
            typeof(string),
            typeof(AttachImageViewWithParameters),
            null,
            BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var imageView = (AttachImageViewWithParameters)bindable;
                if (newValue != null)
                {
                    imageView.LoadFromBase64((string)newValue);
                }
            });

        public string Source
        {
            get => (string)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        /// <summary>
        /// Icon shown while the field is empty; LoadDoc replaces it with PdfImage and UnLoadImage
        /// restores _defaultIcon.
        /// </summary>
        public static readonly BindableProperty IconProperty = BindableProperty.Create(
            nameof(Icon),
            typeof(string),
            typeof(AttachImageViewWithParameters),
            "camera.svg");

        public string Icon
        {
            get => (string)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        /// <summary>
        /// Changing this updates both Icon and _defaultIcon, so a cleared field shows the custom
        /// icon rather than the camera.
        /// </summary>
        public static readonly BindableProperty DefaultIconProperty = BindableProperty.Create(
            nameof(DefaultIcon),
            typeof(string),
            typeof(AttachImageViewWithParameters),
            "camera.svg",
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => ((AttachImageViewWithParameters)bindable).ChangeDefaultIcon(bindable, oldValue, newValue));

        public string DefaultIcon
        {
            get => (string)GetValue(DefaultIconProperty);
            set => SetValue(DefaultIconProperty, value);
        }

        private string _defaultIcon = AttachImage;

        /// <summary>
        /// Set while a TryLoad body runs, so a second picker callback arriving meanwhile returns
        /// without loading.
        /// </summary>
        private bool _loaded;
        private readonly IFileService<AttachmentFile> _fileService;
        private readonly IPermissionsService _permissionService;
        private readonly ITranslationService _translationService;
        private readonly IAlertDialogService _messageService;
        private string _questionId;

        /// <summary>
        /// Passed with _questionId to the photo pickers of the file service; PickFile does not
        /// receive it.
        /// </summary>
        private Action<string, string> _result;
        private const string AttachImage = "camera.svg";
        private const string Close = "fileattachment-close.svg";
        private const string PdfImage = "insert-drive.svg";

        /// <summary>
        /// Set by LoadAttachment; decides whether tapping a loaded field opens the document or the
        /// photo viewer.
        /// </summary>
        private bool _isDoc;

        /// <summary>
        /// Services come from the MvvmCross container, so they must be registered before this
        /// control is created, including when it is built from XAML.
        /// </summary>
        public AttachImageViewWithParameters()
        {
            InitializeComponent();
            _translationService = Mvx.IoCProvider.Resolve<ITranslationService>();
            _permissionService = Mvx.IoCProvider.Resolve<IPermissionsService>();
            _messageService = Mvx.IoCProvider.Resolve<IAlertDialogService>();
            _fileService = Mvx.IoCProvider.Resolve<IFileService<AttachmentFile>>();
            Text = _translationService.Translate("Delete_Attached_Image", null);
        }

        /// <summary>
        /// Builds the field for a question: the control is nested in the FieldControlBase
        /// container, and that wrapper, not the control, is returned; the object initializer can
        /// set private fields because it runs inside this class.
        /// </summary>
        public static FieldControlBase CreateElement(
            string questionId,
            string question,
            bool isMandatory,
            Action<string, string> result,
            Dictionary<string, object> parameters,
            bool hasHelp = false,
            string help = default)
        {
            var baseControl = new FieldControlBase(hasHelp, help);
            var control = new AttachImageViewWithParameters
            {
                _result = result,
                _questionId = questionId
            };

            // Shows the question, marked mandatory when required.
            Initalize(control, question, isMandatory);

            ProcessAttributtes(baseControl, control, parameters);

            baseControl.Container.Children.Add(control);

            return baseControl;
        }

        /// <summary>
        /// A null or whitespace question hides the title label; the mandatory mark is added before
        /// that check.
        /// </summary>
        private static AttachImageViewWithParameters Initalize(AttachImageViewWithParameters control, string question, bool isMandatory)
        {
            if (isMandatory)
            {
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }

            control.Title.Text = question;
            control.Title.IsVisible = !string.IsNullOrWhiteSpace(question);
            return control;
        }

        /// <summary>
        /// Async void because it is an event handler. A loaded attachment is opened according to
        /// _isDoc; an empty one leads to permission requests and the attach dialog.
        /// </summary>
        public async void ShowPopUp(object sender, EventArgs e)
        {
            if (Info != null)
            {
                if (_isDoc)
                {
                    ShowDoc();
                }
                else
                {
                    ShowPhoto();
                }
            }
            else
            {
                if (!IsEditable)
                {
                    return;
                }

                // Photo and then storage read permissions are requested, and their statuses are
                // stored on the file service for its own use; the dialog opens whatever the
                // results.
                _fileService.PhotoStatus = await _permissionService.RequestPermission(new Photos());
                _fileService.StorageStatus = await _permissionService.RequestPermission(new StorageRead());

                if (IsFilePicker)
                {
                    await ShowAlert(PickPhoto, TakePhoto, PickFile);
                }
                else
                {
                    await ShowAlert(PickPhoto, TakePhoto);
                }
            }
        }

        /// <summary>
        /// Returns the field to its empty state: preview hidden, default icon back, border and
        /// background reset.
        /// </summary>
        public void UnLoadImage(object sender, EventArgs e)
        {
            ImageView.Source = null;
            iconToLoad.IsVisible = true;
            ImageView.IsVisible = false;
            // With IsEditable true this forces false; with it false the value is kept, e.g. false
            // &= false stays false.
            IsDeleteVisible &= !IsEditable;
            // Info_Changed ignores null, so the visual reset above must be done here.
            Info = null;
            Button.StrokeColor = (Color)Resources["TabbTextMenuColor"];
            ImageStack.BackgroundColor = Color.Transparent;
            var converter = new EmployeeStringToImageSourceConverter();
            Icon = _defaultIcon;
        }

        /// <summary>
        /// Runs one load at a time and routes any exception to the file service's ProcessError
        /// instead of letting it escape an async lambda; the finally block clears the flag so the
        /// next load can start. newThread moves the body to the thread pool, though callers here
        /// use the default.
        /// </summary>
        private async Task TryLoad(Func<Task> body, bool newThread = false)
        {
            try
            {
                if (_loaded)
                {
                    return;
                }

                _loaded = true;

                if (newThread)
                {
                    await Task.Run(body);
                }
                else
                {
                    await body();
                }
            }
            catch (Exception ex)
            {
                _fileService.ProcessError(ex);
            }
            finally
            {
                _loaded = false;
            }
        }

        /// <summary>
        /// Shows AttachDialog as a popup over the main page; PDFAction is null when IsFilePicker is
        /// off.
        /// </summary>
        private async Task ShowAlert(Action gallery, Action camera, Action PDFAction = null)
        {
            var popup = new AttachDialog(gallery, camera, PDFAction);
            await Application.Current.MainPage.Navigation.PushPopupAsync(popup);
        }

        /// <summary>
        /// The dialog action returns at once; the load is queued on the main thread because setting
        /// Info fires Info_Changed, which updates views.
        /// </summary>
        private void PickPhoto()
        {
            Device.BeginInvokeOnMainThread(async () => await TryLoad(async () =>
            {
                // Setting Info fires Info_Changed and LoadAttachment, so the preview is drawn
                // before the border colour changes below.
                Info = await _fileService.PickPhoto(_questionId, _result);

                if (Info != null)
                {
                    Button.StrokeColor = (Color)Resources["DashedSelectedGrayColor"];
                }
            }));
        }

        /// <summary>
        /// No border change here, because LoadImage and LoadDoc both set it when Info is rendered.
        /// </summary>
        private void PickFile()
        {
            Device.BeginInvokeOnMainThread(async () => await TryLoad(async () =>
            {
                Info = await _fileService.PickFile();
            }));
        }

        private void TakePhoto()
        {
            Device.BeginInvokeOnMainThread(async () => await TryLoad(async () =>
            {
                Info = await _fileService.TakePhoto(_questionId, _result);

                if (Info != null)
                {
                    Button.StrokeColor = (Color)Resources["DashedSelectedGrayColor"];
                }
            }));
        }

        /// <summary>
        /// Not awaited, so ShowPopUp returns while the viewer opens on the thread pool.
        /// </summary>
        private void ShowPhoto()
        {
            Task.Run(async () =>
                await _fileService.ShowPhoto(Info)
            );
        }

        private void ShowDoc()
        {
            _fileService.ShowDoc(Info);
        }

        /// <summary>
        /// Shows the image only; Info and _isDoc are left unchanged.
        /// </summary>
        private void LoadFromBase64(string base64Image)
        {
            var imageSource = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(base64Image)));
            LoadImage(imageSource);
        }

        private void LoadImage(ImageSource source)
        {
            ImageView.Source = source;
            iconToLoad.IsVisible = false;
            ImageView.IsVisible = true;
            // Turns the delete text on when editable; otherwise keeps the current value, e.g.
            // false |= false stays false.
            IsDeleteVisible |= IsEditable;
            Button.StrokeColor = (Color)Resources["DashedSelectedGrayColor"];
        }

        /// <summary>
        /// Hands the bytes to the file picker plugin's SaveFile, using the file name as both name
        /// and path, then shows the document look. It runs on the caller's thread, unlike the image
        /// path.
        /// </summary>
        private void LoadDoc()
        {
            var byteArray = new MemoryStream(Info.ByteArray);
            var fileData = new Plugin.FilePicker.Abstractions.FileData(Info.Name, Info.Name, () => byteArray);
            Plugin.FilePicker.CrossFilePicker.Current.SaveFile(fileData);
            
            ImageStack.BackgroundColor = (Color)Resources["LightGrey"];
            Icon = PdfImage;
            IsDeleteVisible |= IsEditable;
            Button.StrokeColor = (Color)Resources["DashedSelectedGrayColor"];
        }

        private void LoadAttachment(AttachmentFile file)
        {
            // Uses the last three characters, upper-cased: "scan.png" gives "PNG" and shows an
            // image, but "photo.jpeg" gives "PEG" and is treated as a document. A name shorter
            // than three characters makes Substring throw.
            var extension = file.Name.Substring(file.Name.Length - 3).ToUpper();
            if (extension.Equals("GIF") || extension.Equals("PNG") || extension.Equals("JPG"))
            {
                _isDoc = false;
                var byteArray = new MemoryStream(file.ByteArray);
                // Image display is queued on the main thread because Info may be set from any
                // thread; the stream is built beforehand and the same instance is returned by the
                // factory.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        var imageSource = ImageSource.FromStream(() => byteArray);
                        LoadImage(imageSource);
                    }
                    catch (Exception ex)
                    {
                        _fileService.ProcessError(ex);
                    }
                });
            }
            else
            {
                _isDoc = true;
                LoadDoc();
            }
        }

        /// <summary>
        /// For each entry, sets the property with that name on each inner view that has one, so a
        /// key such as "HeightRequest" reaches every view defining it and views without it are
        /// skipped. A value of the wrong type makes SetValue throw; a null dictionary changes
        /// nothing.
        /// </summary>
        private static void ProcessAttributtes(FieldControlBase baseControl, AttachImageViewWithParameters control, Dictionary<string, object> parameters)
        {
            if (parameters == null)
            {
                return;
            }

            foreach (var parameter in parameters)
            {
                control.Button.GetType().GetProperty(parameter.Key)?.SetValue(control.Button, parameter.Value);
                control.ImageView.GetType().GetProperty(parameter.Key)?.SetValue(control.ImageView, parameter.Value);
                control.ButtonContainer.GetType().GetProperty(parameter.Key)?.SetValue(control.ButtonContainer, parameter.Value);
                control.ImageView.GetType().GetProperty(parameter.Key)?.SetValue(control.ImageView, parameter.Value);
                control.ImageStack.GetType().GetProperty(parameter.Key)?.SetValue(control.ImageStack, parameter.Value);
            }
        }

        /// <summary>
        /// Each child added sets the dashed border resource back to the menu text colour.
        /// </summary>
        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            Resources["DashedBorderLineResource"] = (Color)Resources["TabbTextMenuColor"];
        }

        /// <summary>
        /// Virtual so subclasses can change how a new attachment is rendered; null values are
        /// skipped.
        /// </summary>
        public virtual void Info_Changed(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                var AttachmentFile = newValue as AttachmentFile;
                LoadAttachment(AttachmentFile);
            }
        }

        /// <summary>
        /// Blanking with a space keeps the button in the layout while hiding its caption.
        /// </summary>
        public virtual void ShowDelete(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                var view = (AttachImageViewWithParameters)bindable;
                if ((bool)newValue)
                {
                    view.DeleteButton.Text = view.Text;
                }
                else
                {
                    view.DeleteButton.Text = " ";
                }
            }
        }

        /// <summary>
        /// Icon is updated at once, even when a document icon is showing.
        /// </summary>
        public virtual void ChangeDefaultIcon(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                Icon = (string)newValue;
                _defaultIcon = (string)newValue;
            }
        }
    }
}
