/*
 * A FrameLayout control that inflates a placeholder, an add button, an error label and a
 * horizontal recycler of attachments. Tapping add opens a bottom sheet with camera, gallery and
 * document commands. Each command awaits FilePickerService, and a successful result is appended to
 * ItemsSource. Rows call DeleteFile to remove items that are not blocked. After each add or delete
 * the adapter is fully refreshed and the recycler's width is recomputed from the item count. Both
 * services are resolved from the MvvmCross IoC container while the control is built, so they must
 * be registered before it is inflated.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using FFImageLoading.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.ViewModels;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Forms.Services;
using Gardaria.Employee.MVVM.Extensions;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Services.IModels;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using View = Android.Views.View;
using Gardaria.Employee.Forms.Enums;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Commands;
using Xamarin.Forms;
using LinearLayout = Android.Widget.LinearLayout;
using MvvmCross.Binding.BindingContext;
using FFImageLoading.Svg.Platform;
using Gardaria.Employee.Droid.Controls.Images;
using FFImageLoading;
using FFImageLoading.Forms;
using MvvmCross.Binding.Extensions;

namespace Gardaria.Employee.Droid.Controls.Media.Files
{
    public class FilePicker : FrameLayout
    {
        MvxRecyclerView _fileRecyclerView;
        FilePickerAdapter _adapter;
        FilePickerService _filePickerService;
        IBottomSheetDialogService _bottomSheetDialogService;
        IEnumerable<string> _errors;
        TextView Placeholder { get; set; }
        TextView ErrorLabel { get; set; }
        public string PlaceholderText
        {
            get
            {
                return Placeholder.Text;
            }
            set
            {
                Placeholder.Text = value;
            }
        }
        /// <summary>
        /// Only the first message is shown; a null or empty sequence hides the label.
        /// </summary>
        public IEnumerable<string> Errors
        {
            get
            {
                return _errors;
            }
            set
            {
                _errors = value;
                this.SetError(_errors?.FirstOrDefault());
            }
        }

        /// <summary>
        /// The getter casts the adapter's source, so anything assigned must be an
        /// MvxObservableCollection&lt;AttachmentFile&gt;.
        /// </summary>
        public MvxObservableCollection<AttachmentFile> ItemsSource
        {
            get { return (MvxObservableCollection<AttachmentFile>)_adapter.ItemsSource; }
            set { _adapter.ItemsSource = value; }
        }

        public FilePicker(Context context) : base(context)
        {
            InitializeControl();
        }

        public FilePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitializeControl();
        }

        public FilePicker(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InitializeControl();
        }

        public FilePicker(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            InitializeControl();
        }

        /// <summary>
        /// The JNI handle constructor skips InitializeControl, so views and services stay unset on
        /// this path.
        /// </summary>
        protected FilePicker(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }


        private void InitializeControl()
        {
            this._filePickerService = MvvmCross.Mvx.IoCProvider.Resolve<FilePickerService>();
            this._bottomSheetDialogService = MvvmCross.Mvx.IoCProvider.Resolve<IBottomSheetDialogService>();

            // Inflating with this as root attaches the layout directly to the picker.
            var view = Android.Views.View.Inflate(Context, Resource.Layout.UIControlFilePicker, this);

            Placeholder = view.FindViewById<TextView>(Resource.Id.file_picker_placeholder);
            LinearLayout _addFileButton = view.FindViewById<LinearLayout>(Resource.Id.file_picker_add_file_button);
            _addFileButton.Click += AddFileEvent;
            ErrorLabel = view.FindViewById<TextView>(Resource.Id.file_picker_error);
            // Invisible rather than Gone keeps the label's space reserved, so the layout does not
            // shift when an error appears.
            ErrorLabel.Visibility = Android.Views.ViewStates.Invisible;



            this._fileRecyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.file_picker_file_recycler);
            // The adapter receives this picker so that its rows can reach it.
            this._adapter = new FilePickerAdapter(this);
            // An empty collection is set up front so the casts in DeleteFile and AddAttachedFile
            // work before any binding supplies one.
            ItemsSource = new MvxObservableCollection<AttachmentFile>();
            this._fileRecyclerView.SetLayoutManager(new LinearLayoutManager(base.Context, LinearLayoutManager.Horizontal, false));
            this._fileRecyclerView.Adapter = _adapter;
            // Disabled so the horizontal list does not take part in an enclosing scroll.
            _fileRecyclerView.NestedScrollingEnabled = false;

        }

        private void SetError(string error)
        {
            bool noError = string.IsNullOrEmpty(error);
            // Empty or null text hides the label but still clears its text.
            ErrorLabel.Visibility = noError ? Android.Views.ViewStates.Invisible : Android.Views.ViewStates.Visible;
            ErrorLabel.Text = error;
        }

        private void AddFileEvent(object sender, EventArgs e)
        {
            this.AddFile();
        }

        /// <summary>
        /// Only shows the sheet and returns; the picking and adding happen later inside the chosen
        /// command.
        /// </summary>
        public async void AddFile()
        {
            this._bottomSheetDialogService.ShowBottomSheet(new List<IBottomSheetItem>
            {
                new BottomSheetItem{ Command = new Command(TakePhoto), Title = "Camera" },
                new BottomSheetItem{ Command = new Command(PickPhoto), Title = "Gallery" },
                new BottomSheetItem{ Command = new Command(PickDocument), Title = "Documento" }
            }, cancelButtonText: "Cancelar");
        }

        public void DeleteFile(AttachmentFile attachmentFile)
        {
            // Blocked files cannot be removed, matching the hidden delete icon on their rows.
            if (attachmentFile.IsBlocked)
            {
                return;
            }
            ((MvxObservableCollection<AttachmentFile>)_adapter.ItemsSource).Remove(attachmentFile);
            // A full refresh redraws every row, not just the removed position.
            _adapter.NotifyDataSetChanged();
            RefrehsRecyclcerViewWidth();
        }

        private void AddAttachedFile(OperationResult<AttachmentFile> resFile)
        {
            // Results with IsSuccess false are dropped without feedback.
            if (!resFile.IsSuccess)
            {
                return;
            }
            ((MvxObservableCollection<AttachmentFile>)_adapter.ItemsSource).Add(resFile.Data);
            _adapter.NotifyDataSetChanged();
            RefrehsRecyclcerViewWidth();
        }
        private void RefrehsRecyclcerViewWidth()
        {
            // Copies the current parameters so the height is kept while only the width changes.
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(_fileRecyclerView.LayoutParameters);
            // The width is 124dp per item, for example 3 files give 372dp converted to pixels;
            // with no files the width becomes 0.
            layoutParams.Width = _adapter.ItemsSource.Count() * UnitsExtensions.DpToPixels(124);
            _fileRecyclerView.LayoutParameters = layoutParams;
        }
        /// <summary>
        /// These async void methods are the bottom sheet commands; each awaits the service and then
        /// adds the result.
        /// </summary>
        async void TakePhoto()
        {
            AddAttachedFile(await this._filePickerService.TakePhoto());
        }

        async void PickPhoto()
        {
            AddAttachedFile(await this._filePickerService.PickPhoto());
        }

        async void PickDocument()
        {
            AddAttachedFile(await this._filePickerService.PickFile());
        }
    }
}
