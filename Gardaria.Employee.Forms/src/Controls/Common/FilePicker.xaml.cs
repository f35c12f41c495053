/*
 * Xamarin.Forms control that lets a user attach photos and documents to two bound collections and
 * reports attachment problems through the validation it inherits. FilePickerType flags decide
 * which of the two add buttons is shown. The image button opens a bottom sheet offering camera or
 * gallery, the document button opens a file picker, and both paths request permissions first and
 * then ask the file service for an AttachmentFile. Every add or delete goes through
 * CollectionsChanged, which recomputes AttachmentsLabelVisibility and raises CollectionChanged.
 * When CanAddFiles is false, pressing a button marks the control invalid instead, and
 * IsValidChanged copies the first error into the error label.
 */
using FFImageLoading.Svg.Forms;
using MvvmCross;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.Models.Enums;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IModels;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilePicker : ValidatableControl
    {
        #region Constructors

        /// <summary>
        /// Resolves its three services from the MvvmCross IoC container, so they must be registered
        /// before any FilePicker is built, including one created from XAML.
        /// </summary>
        public FilePicker()
        {
            InitializeComponent();

            // Points these two elements at the control itself, so their bindings use the control's
            // own properties (such as the delete commands) rather than the binding context
            // inherited from the page.
            PressablePhotos.BindingContext = this;
            PressableDocuments.BindingContext = this;

            _bottomSheetDialogService = Mvx.IoCProvider.Resolve<IBottomSheetDialogService>();
            _fileService = Mvx.IoCProvider.Resolve<IFileService<AttachmentFile>>();
            _permissionService = Mvx.IoCProvider.Resolve<IPermissionsService>();

            // The button commands are wired here in code and take no parameter; each one starts a
            // handler that checks CanAddFiles before adding anything.
            UploadImageButton.Command = new Command(UploadImage);
            AttachDocumentButton.Command = new Command(AttachDocument);
        }

        #endregion

        #region BindableProperties

        /// <summary>
        /// Defaults to Either. Xamarin.Forms does not call propertyChanged for a default value, so
        /// FilePickerTypeChanged only adjusts the buttons and grid once a different value is set.
        /// </summary>
        public static readonly BindableProperty FilePickerTypeProperty = BindableProperty.Create(nameof(FilePickerType),
                                                                                                typeof(FilePickerTypeEnum),
                                                                                                typeof(FilePicker),
                                                                                                FilePickerTypeEnum.Either,
                                                                                                BindingMode.OneWay,
                                                                                                propertyChanged: FilePickerTypeChanged);

        /// <summary>
        /// The change handler fires only when the whole collection is replaced, not when items are
        /// added or removed. Changes to items are covered by CollectionsChanged in this class. Add
        /// and delete call the collection directly, so it must be bound to a non-null instance
        /// before the user adds or removes files.
        /// </summary>
        public static readonly BindableProperty PhotosUploadedProperty = BindableProperty.Create(nameof(PhotosUploaded),
                                                                                                 typeof(ObservableCollection<AttachmentFile>),
                                                                                                 typeof(FilePicker),
                                                                                                 default(ObservableCollection<AttachmentFile>),
                                                                                                 BindingMode.TwoWay,
                                                                                                 null,
                                                                                                 OnPhotosUploadedPropertyChanged);

        public static readonly BindableProperty DocumentsUploadedProperty = BindableProperty.Create(nameof(DocumentsUploaded),
                                                                                                    typeof(ObservableCollection<AttachmentFile>),
                                                                                                    typeof(FilePicker),
                                                                                                    default(ObservableCollection<AttachmentFile>),
                                                                                                    BindingMode.TwoWay,
                                                                                                    null,
                                                                                                    OnDocumentsUploadedPropertyChanged);

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title),
                                                                                        typeof(string),
                                                                                        typeof(FilePicker),
                                                                                        string.Empty,
                                                                                        BindingMode.OneWay,
                                                                                        null,
                                                                                        TitlePropertyChanged);

        /// <summary>
        /// The text is applied only to UploadImageButton; the document button's text is not touched
        /// by this property.
        /// </summary>
        public static readonly BindableProperty FileButtonTextProperty = BindableProperty.Create(nameof(FileButtonText),
                                                                                                 typeof(string),
                                                                                                 typeof(FilePicker),
                                                                                                 string.Empty,
                                                                                                 BindingMode.OneWay,
                                                                                                 null,
                                                                                                 FileButtonTextPropertyChanged);

        public static readonly BindableProperty AttachementPlaceholderProperty = BindableProperty.Create(nameof(AttachementPlaceholder),
                                                                                                 typeof(string),
                                                                                                 typeof(FilePicker),
                                                                                                 string.Empty,
                                                                                                 BindingMode.OneWay,
                                                                                                 null,
                                                                                                 AttachementPlaceholderPropertyChanged);

        public static readonly BindableProperty MaxFilesProperty = BindableProperty.Create(nameof(MaxFiles),
                                                                                           typeof(int),
                                                                                           typeof(FilePicker),
                                                                                           int.MaxValue,
                                                                                           BindingMode.OneWay);

        /// <summary>
        /// When false, add attempts show no picker and set IsValid to false, so the error from
        /// Errors appears in the label.
        /// </summary>
        public static readonly BindableProperty CanAddFilesProperty = BindableProperty.Create(nameof(CanAddFiles),
                                                                                              typeof(bool),
                                                                                              typeof(FilePicker),
                                                                                              true,
                                                                                              BindingMode.OneWay);

        /// <summary>
        /// Passed to the bottom sheet as the label of its cancel option.
        /// </summary>
        public static readonly BindableProperty CancelTextProperty = BindableProperty.Create(nameof(CancelText),
                                                                                             typeof(string),
                                                                                             typeof(FilePicker),
                                                                                             AppResources.Dialog_CancelButton,
                                                                                             BindingMode.OneWay);

        #endregion

        #region Events

        /// <summary>
        /// Raised at the very start of both add handlers, before the CanAddFiles check, with null
        /// sender and null arguments.
        /// </summary>
        public event EventHandler ClickEvent;
        /// <summary>
        /// Raised with null sender and null arguments after each add or delete made through this
        /// control. It is not raised when a bound collection is replaced as a whole.
        /// </summary>
        public event EventHandler CollectionChanged;

        #endregion

        #region Properties

        public FilePickerTypeEnum FilePickerType
        {
            get => (FilePickerTypeEnum)GetValue(FilePickerTypeProperty);
            set => SetValue(FilePickerTypeProperty, value);
        }

        public ObservableCollection<AttachmentFile> PhotosUploaded
        {
            get => (ObservableCollection<AttachmentFile>)GetValue(PhotosUploadedProperty);
            set => SetValue(PhotosUploadedProperty, value);
        }

        public ObservableCollection<AttachmentFile> DocumentsUploaded
        {
            get => (ObservableCollection<AttachmentFile>)GetValue(DocumentsUploadedProperty);
            set => SetValue(DocumentsUploadedProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string FileButtonText
        {
            get => (string)GetValue(FileButtonTextProperty);
            set => SetValue(FileButtonTextProperty, value);
        }

        public string AttachementPlaceholder
        {
            get => (string)GetValue(AttachementPlaceholderProperty);
            set => SetValue(AttachementPlaceholderProperty, value);
        }

        public int MaxFiles
        {
            get => (int)GetValue(MaxFilesProperty);
            set => SetValue(MaxFilesProperty, value);
        }

        public bool CanAddFiles
        {
            get => (bool)GetValue(CanAddFilesProperty);
            set => SetValue(CanAddFilesProperty, value);
        }

        public string CancelText
        {
            get => (string)GetValue(CancelTextProperty);
            set => SetValue(CancelTextProperty, value);
        }
        /// <summary>
        /// A plain backing field rather than a bindable property. It raises PropertyChanged on
        /// every set, even when the value is the same, and its value is computed in
        /// CheckTextVisibility.
        /// </summary>
        public bool AttachmentsLabelVisibility
        {
            get => _attachmentsLabelVisibility;
            set
            {
                _attachmentsLabelVisibility = value;
                this.OnPropertyChanged(nameof(AttachmentsLabelVisibility));
            } 
        }

        /// <summary>
        /// Each read of the getter builds a new MvxCommand that wraps DeletePhoto and takes the
        /// file to remove as its parameter.
        /// </summary>
        public ICommand DeletePhotoCommand => new MvxCommand<AttachmentFile>(DeletePhoto);
        public ICommand DeleteDocumentCommand => new MvxCommand<AttachmentFile>(DeleteDocument);

        #endregion

        #region Variables

        private readonly IBottomSheetDialogService _bottomSheetDialogService;
        private readonly IFileService<AttachmentFile> _fileService;
        private readonly IPermissionsService _permissionService;
        private bool _attachmentsLabelVisibility;

        #endregion

        #region Override Methods

        /// <summary>
        /// Runs the base logic first, then updates the error label so it matches the new IsValid
        /// value.
        /// </summary>
        public override void IsValidChanged()
        {
            base.IsValidChanged();
            ShowError(IsValid);
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Maps the flags to button visibility and collapses the grid column of a hidden button to
        /// zero width, so the visible button fills the row. Example: with JustImages only, column 0
        /// is Star and column 1 gets width 0.
        /// </summary>
        private static void FilePickerTypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var filePickerType = (FilePickerTypeEnum)newValue;

            if (!(bindable is FilePicker filePickerControl))
                return;

            filePickerControl.UploadImageButton.IsVisible = filePickerType.HasFlag(FilePickerTypeEnum.JustImages);
            filePickerControl.AttachDocumentButton.IsVisible = filePickerType.HasFlag(FilePickerTypeEnum.JustDocuments);
            filePickerControl.ButtonGrid.ColumnDefinitions[0].Width = filePickerControl.UploadImageButton.IsVisible ? GridLength.Star : new GridLength(0);
            filePickerControl.ButtonGrid.ColumnDefinitions[1].Width = filePickerControl.AttachDocumentButton.IsVisible ? GridLength.Star : new GridLength(0);
        }

        private static void TitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is FilePicker filePickerControl))
                return;
            filePickerControl.TitleLabel.Text = newValue?.ToString();
        }

        private static void FileButtonTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is FilePicker filePickerControl))
                return;
            filePickerControl.UploadImageButton.Text = newValue?.ToString();
        }
        
        private static void AttachementPlaceholderPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is FilePicker filePickerControl))
                return;
            filePickerControl.AttachementPlaceholderLabel.Text = newValue?.ToString();
        }

        /// <summary>
        /// With valid set to true the label is cleared. Otherwise it shows the first entry of
        /// Errors, or null if Errors is empty, which also leaves the label blank.
        /// </summary>
        public void ShowError(bool valid)
        {
            if (valid)
                LblError.Text = string.Empty;
            else
                LblError.Text = Errors.FirstOrDefault();
        }

        private void CollectionsChanged()
        {
            CheckTextVisibility();

            CollectionChanged?.Invoke(null, null);
        }

        /// <summary>
        /// The label is shown only for the collection types the picker offers. Example: with
        /// FilePickerType set to JustDocuments, two photos and zero documents give false. A null
        /// collection yields false, because a lifted comparison with null is false.
        /// </summary>
        private void CheckTextVisibility()
        {
            AttachmentsLabelVisibility =
                this.FilePickerType.HasFlag(FilePickerTypeEnum.JustImages) && PhotosUploaded?.Count > 0 ||
                this.FilePickerType.HasFlag(FilePickerTypeEnum.JustDocuments) && DocumentsUploaded?.Count > 0;
        }

        /// <summary>
        /// A blocked file is left in place with no feedback. Resetting IsValid before removing
        /// clears an error left by an earlier CanAddFiles rejection once the user deletes
        /// something.
        /// </summary>
        private void DeletePhoto(AttachmentFile param)
        {
            if (param.IsBlocked)
                return;

            if (!this.IsValid)
                this.IsValid = true;
            PhotosUploaded.Remove(param);
            CollectionsChanged();
        }

        private void DeleteDocument(AttachmentFile param)
        {
            if (param.IsBlocked)
                return;

            if (!this.IsValid)
                this.IsValid = true;
            DocumentsUploaded.Remove(param);
            CollectionsChanged();
        }

        /// <summary>
        /// Runs the work on the main thread because it changes validation state, which updates the
        /// error label, and opens UI. IsValid is reset first, so each press starts from a clean
        /// state before the CanAddFiles check can set it false again.
        /// </summary>
        private async void UploadImage()
        {
            ClickEvent?.Invoke(null, null);
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!this.IsValid)
                    this.IsValid = true;

                if (!CanAddFiles)
                {
                    this.IsValid = false;
                    return;
                }

                _bottomSheetDialogService.ShowBottomSheet(new List<IBottomSheetItem>
                {
                    new BottomSheetItem
                    {
                        // Each option starts its own flow (TakePhoto or PickPhoto). CanAddFiles
                        // was already checked when the sheet opened and is not checked again
                        // there.
                        Command = new Command(TakePhoto),
                        Title = "Camera"
                    },
                    new BottomSheetItem
                    {
                        Command = new Command(PickPhoto),
                        Title = "Gallery"
                    }
                },
                null,
                null,
                null,
                CancelText);
            });
        }

        /// <summary>
        /// Permissions are requested on every attempt. A null result from the file service ends the
        /// method with no change to the collection and no event.
        /// </summary>
        private async void PickPhoto()
        {
            if (!await RequestPermissions()) return;
            var file = await _fileService.PickPhoto();

            if (file == null)
                return;
            
            PhotosUploaded.Add(file);
            CollectionsChanged();
        }

        /// <summary>
        /// Same flow as PickPhoto, but the file comes from the camera through the file service.
        /// </summary>
        private async void TakePhoto()
        {
            if (!await RequestPermissions()) return;
            var file = await _fileService.TakePhoto();

            if (file == null)
                return;
            
            PhotosUploaded.Add(file);
            CollectionsChanged();
        }

        /// <summary>
        /// The main-thread lambda is async, so it can await the permission request and the file
        /// picker. Validation is reset and CanAddFiles is checked before any permission prompt is
        /// shown.
        /// </summary>
        private void AttachDocument()
        {
            ClickEvent?.Invoke(null, null);
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (!this.IsValid)
                    this.IsValid = true;

                if (!CanAddFiles)
                {
                    this.IsValid = false;
                    return;
                }

                // If either permission is denied, nothing is picked and no error is shown.
                if (!await RequestPermissions()) return;
                var filePicked = await _fileService.PickFile();

                if (filePicked == null)
                    return;

                DocumentsUploaded.Add(filePicked);
                CollectionsChanged();
            });
        }

        /// <summary>
        /// Requests the Photos permission and then the StorageRead permission. Each result is
        /// stored on the file service as it is received, so the service keeps both statuses. The
        /// second request is made even if the first is denied. The non-short-circuit &amp; returns
        /// true only when both are granted.
        /// </summary>
        private async Task<bool> RequestPermissions()
        {
            var camera = _fileService.PhotoStatus = await _permissionService.RequestPermission(new Permissions.Photos());
            var storage = _fileService.StorageStatus = await _permissionService.RequestPermission(new Permissions.StorageRead());
            return camera & storage;
        }

        /// <summary>
        /// Re-evaluates label visibility when a new collection is bound. The result can change,
        /// because an already populated collection may be bound.
        /// </summary>
        private static void OnPhotosUploadedPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            ((FilePicker)bindable).CheckTextVisibility();
        }

        private static void OnDocumentsUploadedPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            ((FilePicker)bindable).CheckTextVisibility();
        }

        #endregion
    }

}
