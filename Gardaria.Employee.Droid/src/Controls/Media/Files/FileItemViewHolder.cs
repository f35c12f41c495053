/*
 * Shows one attachment as a row in the picker's horizontal file list. The binding set pushes the
 * row's whole data context into File, and File's setter restyles the row. A document gets a 40dp
 * icon, a visible name and a grey border. An image is decoded from its bytes into a 120x80dp
 * bitmap, with the name hidden and a transparent stroke. Two ConstraintSets cloned at construction
 * let a recycled holder switch between the two looks, and the delete tap is forwarded to the
 * owning picker through Control.
 */
using Android.Content;
using Android.Graphics;
using AndroidX.ConstraintLayout.Widget;
using FFImageLoading;
using FFImageLoading.Extensions;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Work;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.MVVM.Models.Utils;
using Xamarin.Forms;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.MVVM.Extensions;
using View = Android.Views.View;
using Gardaria.Employee.Forms.Enums;
using FFImageLoading.Views;
using FFImageLoading.Forms.Platform;
using System.IO;
using System;

namespace Gardaria.Employee.Droid.Controls.Media.Files
{
    public class FileItemViewHolder : MvxRecyclerViewHolder
    {

        AttachmentFile _file;
        /// <summary>
        /// Copy of the inflated constraints with the image shrunk to 40x40dp, applied for
        /// documents.
        /// </summary>
        ConstraintSet _documentSet;
        /// <summary>
        /// Untouched copy of the inflated constraints, used to restore full image size for
        /// pictures.
        /// </summary>
        ConstraintSet _originalSet;

        public ImageView Image { get; private set; }
        public ConstraintLayout BorderLayout { get; private set; }
        public SvgImageView DeleteAction { get; private set; }
        public TextView FileName { get; private set; }
        /// <summary>
        /// The delete handler calls through this picker reference, which this class never assigns
        /// itself.
        /// </summary>
        public FilePicker Control { get; set; }
        public AttachmentFile File
        {
            get
            {
                return _file;
            }
            set
            {
                _file = value;
                // A null file returns before any view changes, so a recycled row keeps the look of
                // its previous item.
                if (_file == null)
                    return;
                // Blocked files hide the delete icon; FilePicker.DeleteFile ignores blocked files
                // as well.
                this.DeleteAction.Visibility = _file.IsBlocked ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
                if (_file.IsDoc)
                {
                    FileName.Text = this.File.Name;
                    FileName.Visibility = Android.Views.ViewStates.Visible;
                    // Must run on every document bind, because a recycled holder may still carry
                    // the image layout.
                    this._documentSet.ApplyTo(this.ItemView as ConstraintLayout);
                    // The generic upload icon is rasterised at 40x40 to match the size constraints
                    // set above.
                    ImageService.Instance.LoadFileFromAssembly(ResourceAssembly.Images, "icon_subir_adjunto.svg")
                        .WithCustomDataResolver(new SvgDataResolver(40,40)).Into(this.Image);
                    var drawable = new Android.Graphics.Drawables.GradientDrawable();
                    drawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
                    drawable.SetColor(Android.Graphics.Color.White);
                    drawable.SetCornerRadius(5.DpToPixels());
                    // A 2dp light-grey stroke with 5dp corners frames documents.
                    drawable.SetStroke(2.DpToPixels(), Android.Graphics.Color.ParseColor("#E5E5E5"));
                    this.BorderLayout.Background = drawable;
                }
                else
                {
                    // Restores the original sizes in case this holder last showed a document with
                    // the 40dp constraints.
                    this._originalSet.ApplyTo(this.ItemView as ConstraintLayout);
                    Bitmap bitmap = BitmapFactory.DecodeByteArray(_file.ByteArray, 0, _file.ByteArray.Length);
                    // The bitmap is stretched to exactly 120x80dp converted to pixels without
                    // filtering, so the aspect ratio is not kept.
                    this.Image.SetImageBitmap(Bitmap.CreateScaledBitmap(bitmap, 120.DpToPixels(), 80.DpToPixels(), false));
                    this.FileName.Visibility = Android.Views.ViewStates.Gone;
                    var drawable = new Android.Graphics.Drawables.GradientDrawable();
                    drawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
                    drawable.SetColor(Android.Graphics.Color.White);
                    drawable.SetCornerRadius(5.DpToPixels());
                    // The same shape as for documents but with a fully transparent stroke, so
                    // images show no visible frame.
                    drawable.SetStroke(2.DpToPixels(), Android.Graphics.Color.ParseColor("#00FFFFFF"));
                    this.BorderLayout.Background = drawable;
                }
                    
            }
        }
        public FileItemViewHolder(View itemView, MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext context) : base(itemView, context)
        {
            this.Image = itemView.FindViewById<ImageView>(Resource.Id.file_item_image);
            this.FileName = itemView.FindViewById<TextView>(Resource.Id.file_item_name);
            this.DeleteAction = itemView.FindViewById<SvgImageView>(Resource.Id.file_item_delete_action);
            this.BorderLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.file_item_image_border);
            // Removing before adding keeps exactly one DeleteFile subscription on the icon.
            this.DeleteAction.Click -= DeleteFile;
            this.DeleteAction.Click += DeleteFile;
            this._documentSet = new ConstraintSet();
            // Clone snapshots the inflated layout's constraints, so both sets must be built before
            // any ApplyTo changes them.
            this._documentSet.Clone(this.ItemView as ConstraintLayout);
            this._documentSet.ConstrainHeight(Resource.Id.file_item_image, 40.DpToPixels());
            this._documentSet.ConstrainWidth(Resource.Id.file_item_image, 40.DpToPixels());
            this._originalSet = new ConstraintSet();
            this._originalSet.Clone(this.ItemView as ConstraintLayout);

            // Binding is deferred until the binding context exists; vm => vm binds the whole
            // AttachmentFile, so each new data context runs the File setter.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FileItemViewHolder, AttachmentFile>();
                set.Bind(this).For(v => v.File).To(vm => vm);
                set.Apply();
            });

        }
        private void DeleteFile(object sender, EventArgs e)
        {
            // Uses the current DataContext rather than _file, so it removes whichever item is
            // bound at tap time.
            this.Control.DeleteFile(this.DataContext as AttachmentFile);
        }
    }
}
