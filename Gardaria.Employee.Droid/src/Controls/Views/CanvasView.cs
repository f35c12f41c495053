/*
 * A drawing control: CanvasView inflates a hint, an error label, a bordered content area and a
 * clear icon, and places a DrawableCanvasView inside the content area. The inner view records each
 * touch stroke as a list of CanvasPoints in the shared CanvasModel and repaints all strokes as one
 * black path. After the finger lifts, it encodes the surface to a Base64 image stored on the
 * model. Setting CanvasResult on either view pushes it to the other, and a reference check ends
 * the round trip. Changes are reported through OnContentBase64Changed and
 * OnBase64ContentChangedCommand.
 */
using System;
using System.IO;
using SkiaSharp;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using SkiaSharp.Views.Android;
using Android.Views;
using Android.Util;
using Xamarin.Forms;
using Gardaria.Employee.MVVM.Extensions;
using MvvmCross.Commands;
using Gardaria.Employee.MVVM.Models.Canvas;
using System.Collections.Generic;
using System.Linq;
using FFImageLoading;
using FFImageLoading.Extensions;
using WelsaLin.CrossCutting;
using Gardaria.Employee.Droid.Controls.Images;

namespace Gardaria.Employee.Droid.Controls.Views
{
    public class CanvasView : LinearLayout
    {
        private TextView _hintTextView;
        private TextView _errorsTextView;
        private LinearLayout _content;
        private SvgImageView _clearCanvasSvg;
        private IEnumerable<string> _errors;
        private string _error;
        private DrawableCanvasView _skCanvasView;
        /// <summary>
        /// The model shared with the inner view; strokes and the Base64 image are written into it.
        /// </summary>
        private CanvasModel _canvasResult;

        public event EventHandler OnContentBase64Changed;

        public IMvxCommand OnBase64ContentChangedCommand { get; set; }
        public CanvasModel CanvasResult
        {
            get
            {
                return _canvasResult;
            }
            set
            {
                // The field is set before the push, so the inner view's reference check finds the
                // values equal and does not call back.
                this._canvasResult = value;
                this._skCanvasView.CanvasResult = this._canvasResult;
                // Any newly assigned result hides the error label.
                this._errorsTextView.Visibility = ViewStates.Invisible;
                if (this._canvasResult?.ContentBase64 != value?.ContentBase64 || this._canvasResult?.CanvasPoints?.Count() != value?.CanvasPoints?.Count())
                {
                    _clearCanvasSvg.SvgName = "close_circle_enabled.svg";
                }
                else
                {
                    _clearCanvasSvg.SvgName = "close_circle_disabled.svg";
                }
                // Raised with null event args on every assignment, followed by the command.
                this.OnContentBase64Changed?.Invoke(this, null);
                this.OnBase64ContentChangedCommand?.ExecuteAsyncAndForgetIfAble();

            }
        }
        public string Hint
        {
            get
            {
                return this._hintTextView.Text;
            }
            set
            {
                this._hintTextView.Text = value;
            }
        }
        public IEnumerable<string> Errors
        {
            get
            {
                return _errors;
            }
            set
            {
                this._errors = value;
                // Null and empty are treated alike: the label is hidden and its text cleared.
                if (this._errors.IsNullOrEmpty())
                {
                    this._errorsTextView.Visibility = ViewStates.Invisible;
                    this._errorsTextView.Text = string.Empty;
                }
                else
                {
                    this._errorsTextView.Visibility = ViewStates.Visible;
                    this._errorsTextView.Text = this._errors.FirstOrDefault();
                }
            }
        }

        public TextView HintTextView
        {
            get
            {
                return _hintTextView;
            }
        }

        #region Constructors
        public CanvasView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public CanvasView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }

        /// <summary>
        /// The JNI handle constructor skips Initialize, so no child views exist on this path.
        /// </summary>
        protected CanvasView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        #endregion
        protected virtual void Initialize(Context context, IAttributeSet attrs = null)
        {
            // Inflated without a root and added at the end with match-parent width and
            // wrap-content height.
            var view = Android.Views.View.Inflate(this.Context, Resource.Layout.UIControlCanvasView, null);

            this._hintTextView = view.FindViewById<TextView>(Resource.Id.canvas_view_hint);
            this._errorsTextView = view.FindViewById<TextView>(Resource.Id.canvas_view_error);
            this._content = view.FindViewById<LinearLayout>(Resource.Id.canvas_view_content);
            this._clearCanvasSvg = view.FindViewById<SvgImageView>(Resource.Id.canvas_view_clear);
            var drawable = new Android.Graphics.Drawables.GradientDrawable();
            drawable.SetShape(Android.Graphics.Drawables.ShapeType.Rectangle);
            drawable.SetColor(Android.Graphics.Color.White);
            // A white background with 8dp corners and a 1dp grey border frames the drawing area.
            drawable.SetCornerRadius(8.DpToPixels());
           
            drawable.SetStroke(1.DpToPixels(), "#8D8D8D".ToColor());
            this._content.Background = drawable;

            // The inner view keeps this control so it can push CanvasResult back and run the
            // command after encoding.
            _skCanvasView = new DrawableCanvasView(this.Context, this);
            _skCanvasView.LayoutParameters = new ViewGroup.LayoutParams(
                                                        ViewGroup.LayoutParams.MatchParent,
                                                        ViewGroup.LayoutParams.MatchParent);
            this._content.AddView(_skCanvasView);
            // Touch fires for every motion event of a tap, so Clear can run several times per
            // press.
            this._clearCanvasSvg.Touch -= ClearCanvas;
            this._clearCanvasSvg.Touch += ClearCanvas;
            this.AddView(view, new ViewGroup.LayoutParams(
                ViewGroup.LayoutParams.MatchParent,
                ViewGroup.LayoutParams.WrapContent));
        }

        private void ClearCanvas(object sender, EventArgs eventArgs)
        {
            _skCanvasView.Clear();
        }
    }
    public class DrawableCanvasView : SKCanvasView
    {
        /// <summary>
        /// Set on Up and cleared on Down; it lets OnPaintSurface encode the image only after a
        /// stroke ends, not on every move.
        /// </summary>
        private bool _isTouchedEnded;
        private CanvasView _control;

        private CanvasModel _canvasResult;
        public CanvasModel CanvasResult
        {
            get
            {
                return this._canvasResult;
            }
            set
            {
                this._canvasResult = value;
                // Reference comparison; it stops the mutual updates between the two views after
                // one round.
                if (_control.CanvasResult != _canvasResult)
                {
                    _control.CanvasResult = value;
                }
            }
        }

        #region Constructors
        public DrawableCanvasView(Context context, CanvasView control) : base(context)
        {
            this._control = control;
            // With pixel scaling ignored, the canvas size differs from the view's pixel size, so
            // touches are mapped by GetProportionalPositionInCanvas.
            this.IgnorePixelScaling = true;
        }
        #endregion Constructors

        public void Clear()
        {
            // Invalidate only schedules a redraw, so the paint runs after the model below is
            // emptied and then clears the surface.
            this.Invalidate();
            // Needs a non-null CanvasResult.
            this.CanvasResult.ContentBase64 = string.Empty;
            this.CanvasResult.CanvasPoints = Enumerable.Empty<List<CanvasPoint>>().ToList();
        }

        public (int X, int Y) GetProportionalPositionInCanvas(MotionEvent touch)
        {
            // Without scaling, touch pixels and canvas pixels match directly.
            if (!IgnorePixelScaling)
            {
                return ((int)touch.GetX(), (int)touch.GetY());
            }
            // Example: a 1080px-wide view with a 360-unit canvas maps a touch at x 540 to ratio
            // 0.5, giving canvas x 180.
            float xDeviceRatio = touch.GetX() / this.Width;
            float yDeviceRatio = touch.GetY() / this.Height;

            return ((int)(this.CanvasSize.Width * xDeviceRatio),
                   (int)(this.CanvasSize.Height * yDeviceRatio));
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            var coordinate = GetProportionalPositionInCanvas(e);
            if (e.Action == MotionEventActions.Down)
            {
                // Stops parent scroll containers from taking over the gesture while drawing.
                this.Parent?.RequestDisallowInterceptTouchEvent(true);
                // A Down opens a new stroke list, so the point appended below starts that stroke.
                CanvasResult.CanvasPoints
                                .Add(new List<CanvasPoint>());
                this._isTouchedEnded = false;
                System.Console.WriteLine($"Down X :{coordinate.X} Y: {coordinate.Y} ");
            }
            else if (e.Action == MotionEventActions.Move)
            {
                this.Parent?.RequestDisallowInterceptTouchEvent(true);
                System.Console.WriteLine($"Move X :{coordinate.X} Y: {coordinate.Y} ");
            }
            else if (e.Action == MotionEventActions.PointerUp)
            {
                // PointerUp and Up hand touch handling back to the parent.
                this.Parent?.RequestDisallowInterceptTouchEvent(false);
                System.Console.WriteLine($"PointerUp X :{coordinate.X} Y: {coordinate.Y} ");
            }
            else if (e.Action == MotionEventActions.Up)
            {
                this.Parent?.RequestDisallowInterceptTouchEvent(false);
                this._isTouchedEnded = true;
                System.Console.WriteLine($"Up X :{coordinate.X} Y: {coordinate.Y} ");
            }
            // The point is appended for every action, including Up and PointerUp, to the most
            // recent stroke.
            CanvasResult.CanvasPoints.LastOrDefault().Add(new CanvasPoint { X = coordinate.X, Y = coordinate.Y });
            this.Invalidate();
            // Returning true keeps the following Move and Up events coming to this view.
            return true;
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            base.OnPaintSurface(e);
            SKPaint strokePaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Android.Graphics.Color.Black.ToSKColor(),
                StrokeWidth = 1,
                StrokeCap = SKStrokeCap.Round
            };
            // With no model or no strokes, the surface is cleared and nothing is drawn or encoded.
            if (CanvasResult?.CanvasPoints.IsNullOrEmpty() ?? true)
            {
                e.Surface.Canvas.Clear();
                return;
            }
            var path = new SKPath();
            // All strokes go into one path: MoveTo starts each stroke at its first point without
            // joining it to the previous stroke.
            foreach (var spotList in CanvasResult.CanvasPoints)
            {
                var firstPoint = spotList.FirstOrDefault();
                path.MoveTo((int)firstPoint.X, (int)firstPoint.Y);
                foreach (var spot in spotList)
                {
                    path.LineTo((int)spot.X, (int)spot.Y);
                }
            }
            e.Surface.Canvas.DrawPath(path, strokePaint);

            // Encoding only after Up avoids building a Base64 image on every repaint during a
            // stroke.
            if (this._isTouchedEnded)
            {
                this.SurfaceToBase64(e.Surface);
            }
        }
        private void SurfaceToBase64(SKSurface surface)
        {
            using (var expStream = new MemoryStream())
            {
                using (Stream fileStream = surface.Snapshot().Encode().AsStream(true))
                {
                    var imageByteArray = fileStream.AsByteArray();
                    // The image bytes are stored as Base64 on the model.
                    CanvasResult.ContentBase64 = Convert.ToBase64String(imageByteArray);
                    // The command is run directly; the CanvasResult setter is not involved, so
                    // OnContentBase64Changed is not raised here.
                    this._control.OnBase64ContentChangedCommand?.ExecuteAsyncAndForgetIfAble();
                }
            }
        }
    }
}
