/*
 * Binds file attachments to rows of a file list, inflating the item_file layout for every
 * position. Binding gives each holder its AttachmentFile as DataContext, along with a reference to
 * the FilePicker the adapter received at construction.
 */
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.MVVM.Models.Utils;

namespace Gardaria.Employee.Droid.Controls.Media.Files
{
    public class FilePickerAdapter : MvxRecyclerAdapter
    {
        private readonly FilePicker _control;

        public FilePickerAdapter(FilePicker control)
        {
            _control = control;
        }

        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var itemBindingContext = InflateViewForHolder(parent, Resource.Layout.item_file, bindingContext);
            return new FileItemViewHolder(itemBindingContext, bindingContext);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is FileItemViewHolder self == false)
            {
                return;
            }

            // Items that are not AttachmentFile values leave the holder as it was, including any
            // data from a previous binding.
            var item = GetItem(position);
            if (item is AttachmentFile == false)
            {
                return;
            }

            var model = (AttachmentFile)item;
            ApplyStyles(self, model, position);
        }

        private void ApplyStyles(FileItemViewHolder viewHolder, AttachmentFile model, int position)
        {
            viewHolder.DataContext = model;
            // Every holder shares the single FilePicker passed to the constructor.
            viewHolder.Control = _control;
        }
    }
}
