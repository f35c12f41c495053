/*
 * Decodes the Base64 text every time Base64Source is set. The decoded bytes are passed to the
 * FFImageLoading service, which crops them to a circle and puts them into this view. If there is
 * nothing to show, the image is cleared.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Transformations;

namespace Gardaria.Employee.Droid.Controls.Images
{
    /// <summary>
    /// Round crew photo given as Base64 text (the encoded image file); no text or text that is
    /// not Base64 shows no photo.
    /// </summary>
    public class PhotoImageView : ImageView
    {
        private string _base64Source;

        public string Base64Source
        {
            get => _base64Source;
            set
            {
                // Setting the same text again still decodes and loads it again.
                _base64Source = value;
                LoadPhoto();
            }
        }

        public PhotoImageView(Context context) : base(context)
        {
        }

        public PhotoImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected PhotoImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void LoadPhoto()
        {
            byte[] photo = null;
            // Null, empty or whitespace-only text skips decoding and clears the image.
            if (!string.IsNullOrWhiteSpace(_base64Source))
            {
                try
                {
                    photo = Convert.FromBase64String(_base64Source);
                }
                catch (FormatException)
                {
                    photo = null;
                }
            }

            // This single check covers both undecodable text and a decode that yields no bytes.
            if (photo == null || photo.Length == 0)
            {
                SetImageDrawable(null);
                return;
            }

            // The loader gets a function that wraps the same byte array in a new MemoryStream on
            // every call, so it can read the photo again.
            ImageService.Instance.LoadStream(token => Task.FromResult<Stream>(new MemoryStream(photo)))
                .Transform(new CircleTransformation())
                .Into(this);
        }
    }
}
