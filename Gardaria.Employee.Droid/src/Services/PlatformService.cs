using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using AndroidX.Core.Content;
using Gardaria.Employee.MVVM.Services;
using HtmlAgilityPack;
using SkiaSharp;

namespace Gardaria.Employee.Droid.Services
{
    /// <summary>
    /// PDF services of the Android app: an HTML document printed to an A4 PDF (its text and its
    /// data-URI images, page after page) and a PDF opened in the device's PDF viewer.
    /// </summary>
    public class PlatformService : IPlatformService
    {
        private const string FileProviderAuthority = "com.gardaria.people.fileprovider";
        private const string PdfMimeType = "application/pdf";

        // A4 in points, with 2 cm margins.
        private const float PageWidth = 595f;
        private const float PageHeight = 842f;
        private const float PageMargin = 57f;
        private const float FontSize = 11f;
        private const float LineSpacing = 1.4f;

        // An image given in its src as data ("data:image/png;base64,..."), drawn where it stands.
        private static readonly Regex DataImage = new Regex(@"<\s*img\b[^>]*?\bsrc\s*=\s*[""']data:image/[^;""']*;base64,([^""']*)[""'][^>]*>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private const char ImageMark = '\u0001';
        private static readonly Regex BlockEnd = new Regex(@"<\s*(br\s*/?|/p|/div|/tr|/li|/h[1-6]|/table)\s*>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex CellEnd = new Regex(@"<\s*/t[dh]\s*>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly Regex Tag = new Regex(@"<[^>]*>", RegexOptions.Compiled);
        private static readonly Regex Spaces = new Regex(@"[ \t\r\f\v]+", RegexOptions.Compiled);

        /// <summary>
        /// Prints the HTML to a PDF and passes its bytes to <paramref name="PDFHandleTaskOk"/>; when
        /// there is no HTML or printing fails, <paramref name="PDFHandleTaskCancel"/> runs instead.
        /// </summary>
        public void HTMLToPDF(string html, string fileName, Func<byte[], Task> PDFHandleTaskOk, Func<Task> PDFHandleTaskCancel = null)
        {
            Task.Run(async () =>
            {
                byte[] pdf;
                try
                {
                    pdf = string.IsNullOrWhiteSpace(html) ? null : Print(ToLines(html));
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError($"{nameof(PlatformService)}: {fileName} not printed: {ex.Message}");
                    pdf = null;
                }

                if (pdf == null)
                {
                    if (PDFHandleTaskCancel != null)
                    {
                        await PDFHandleTaskCancel();
                    }

                    return;
                }

                await PDFHandleTaskOk(pdf);
            });
        }

        /// <summary>
        /// Saves the PDF in the app's download folder and asks the device to show it.
        /// </summary>
        public void OpenPdf(byte[] pdfData, string fileName)
        {
            var context = Android.App.Application.Context;
            var folder = context.GetExternalFilesDir(Android.OS.Environment.DirectoryDownloads);
            var file = new Java.IO.File(Path.Combine(folder.Path, Path.GetFileName(fileName)));
            File.WriteAllBytes(file.Path, pdfData);

            var intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(FileProvider.GetUriForFile(context, FileProviderAuthority, file), PdfMimeType);
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            intent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(intent);
        }

        /// <summary>
        /// The document's text, one entry per paragraph, row or line break (cells of a row are
        /// separated by tabs), and its data-URI images, each an entry of its own (an image that does
        /// not decode is left out).
        /// </summary>
        private static IEnumerable<object> ToLines(string html)
        {
            var images = new List<SKBitmap>();
            var text = DataImage.Replace(html, image =>
            {
                images.Add(SKBitmap.Decode(Convert.FromBase64String(HtmlEntity.DeEntitize(image.Groups[1].Value))));
                return $"\n{ImageMark}{images.Count - 1}\n";
            });
            text = BlockEnd.Replace(text, "\n");
            text = CellEnd.Replace(text, "\t");
            text = HtmlEntity.DeEntitize(Tag.Replace(text, string.Empty));

            foreach (var line in text.Split('\n'))
            {
                var trimmed = Spaces.Replace(line, " ").Replace("\t", "    ").Trim();
                if (trimmed.Length > 1 && trimmed[0] == ImageMark)
                {
                    if (images[int.Parse(trimmed.Substring(1))] is SKBitmap bitmap)
                    {
                        yield return bitmap;
                    }
                }
                else
                {
                    yield return trimmed;
                }
            }
        }

        private static byte[] Print(IEnumerable<object> lines)
        {
            using (var stream = new MemoryStream())
            {
                using (var document = SKDocument.CreatePdf(stream))
                using (var paint = new SKPaint { TextSize = FontSize, IsAntialias = true, Color = SKColors.Black })
                {
                    var lineHeight = FontSize * LineSpacing;
                    var maxWidth = PageWidth - 2 * PageMargin;
                    SKCanvas canvas = null;
                    var y = 0f;

                    foreach (var line in Wrap(lines, paint, maxWidth))
                    {
                        // An image keeps its size in points, shrunk to fit the page's width and height.
                        var bitmap = line as SKBitmap;
                        var scale = bitmap == null ? 1f : Math.Min(1f, Math.Min(maxWidth / bitmap.Width, (PageHeight - 2 * PageMargin) / bitmap.Height));
                        var height = bitmap == null ? lineHeight : bitmap.Height * scale;
                        if (canvas == null || y + height > PageHeight - PageMargin)
                        {
                            if (canvas != null)
                            {
                                document.EndPage();
                            }

                            canvas = document.BeginPage(PageWidth, PageHeight);
                            y = PageMargin;
                        }

                        if (bitmap != null)
                        {
                            canvas.DrawBitmap(bitmap, SKRect.Create(PageMargin, y, bitmap.Width * scale, height));
                            y += height;
                            continue;
                        }

                        y += lineHeight;
                        canvas.DrawText((string)line, PageMargin, y, paint);
                    }

                    if (canvas == null)
                    {
                        document.BeginPage(PageWidth, PageHeight);
                    }

                    document.EndPage();
                    document.Close();
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Breaks each line at spaces so no piece is wider than <paramref name="maxWidth"/>; a
        /// single word wider than that stays whole. Images pass as they are.
        /// </summary>
        private static IEnumerable<object> Wrap(IEnumerable<object> lines, SKPaint paint, float maxWidth)
        {
            foreach (var item in lines)
            {
                if (!(item is string line))
                {
                    yield return item;
                    continue;
                }

                var current = string.Empty;
                foreach (var word in line.Split(' '))
                {
                    var candidate = current.Length == 0 ? word : current + " " + word;
                    if (current.Length > 0 && paint.MeasureText(candidate) > maxWidth)
                    {
                        yield return current;
                        current = word;
                    }
                    else
                    {
                        current = candidate;
                    }
                }

                yield return current;
            }
        }
    }
}
