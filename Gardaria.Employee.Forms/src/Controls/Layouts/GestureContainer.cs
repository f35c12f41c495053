/*
 * Wraps a single child view so the user can pinch to zoom it, pan it while zoomed, and tap to
 * reset it. Pinch and pan move Content through its Scale and translation. When either gesture
 * completes, the translation is pulled back inside bounds with a bounce animation. xOffset and
 * yOffset carry the settled translation from one gesture to the next, and currentScale carries the
 * settled scale. OnSizeAllocated records the container size and the unscaled child size, which the
 * bounds checks rely on.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Forms.Controls.Layouts
{ 
    public class GestureContainer : ContentView
    {
        /// <summary>
        /// Lower limit for currentScale during a pinch; the upper limit applied there is the
        /// literal 5.
        /// </summary>
        private const double MIN_SCALE = 1;
        private const double MAX_SCALE = 8;
        private const double OVERSHOOT = 0.15;
        /// <summary>
        /// Settled translation of Content: pan adds its running totals to it, and pinch offsets the
        /// new translation from it.
        /// </summary>
        private double xOffset = 0;
        private double yOffset = 0;
        /// <summary>
        /// Content.Scale captured when a pinch starts; it scales each incremental pinch step and
        /// the origin maths.
        /// </summary>
        private double startScale = 0;
        private double currentScale = 0;
        /// <summary>
        /// Child size divided by its Scale, so it stays the unzoomed size even if allocation
        /// happens while zoomed.
        /// </summary>
        private double originalWidth = 0;
        private double originalHeight = 0;
        /// <summary>
        /// Container size from the last allocation; besides feeding the bounds maths, it is
        /// compared against new sizes to detect a real change.
        /// </summary>
        private double ScreenWidth = 0;
        private double ScreenHeight = 0;
        public bool IsPanBusy;
        public bool IsPinchBusy;

        /// <summary>
        /// All recognizers sit on the container itself, so each handler's sender is this view and
        /// is cast to ContentView.
        /// </summary>
        public GestureContainer()
        {
            var panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += OnPanUpdated;
            var pinchGesture = new PinchGestureRecognizer();
            pinchGesture.PinchUpdated += OnPinchUpdated;
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTap;
            GestureRecognizers.Add(panGesture);
            GestureRecognizers.Add(pinchGesture);
            GestureRecognizers.Add(tapGestureRecognizer);
            
        }

        /// <summary>
        /// Only acts when zoomed in: it animates scale and translation back to identity over 250 ms
        /// and clears the stored state, so the next gesture starts from scratch.
        /// </summary>
        void OnTap(object sender, EventArgs e)
        {

            if (this.Content.Scale > 1)
            {
                this.Content.ScaleTo(1, 250, Easing.CubicInOut);
                currentScale = 1;
                xOffset = 0;
                yOffset = 0;
                this.Content.TranslateTo(0, 0, 250, Easing.CubicInOut);
            }
            
        }

        /// <summary>
        /// Resets Content to scale 1, no translation and a top-left anchor before the base measure
        /// runs, so measurement sees the untransformed child.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            this.Content.Scale = 1;
            this.Content.TranslationX = this.Content.TranslationY = 0;
            this.Content.AnchorX = this.Content.AnchorY = 0;
            return base.OnMeasure(widthConstraint, heightConstraint);
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            var img = (ContentView)sender;

            if (e.Status == GestureStatus.Started)
            {

                // A top-left anchor makes scaling grow right and down, which the translation maths
                // below assumes.
                startScale = Content.Scale;
                Content.AnchorX = 0;
                Content.AnchorY = 0;

            }

            if (e.Status == GestureStatus.Running)
            {
                // Calculate the scale factor to be applied.
                currentScale += (e.Scale - 1) * startScale;
                // e.Scale is the change since the previous update, so it is added in steps; e.g.
                // startScale 2 with e.Scale 1.1 adds 0.2.
                currentScale = Math.Max(MIN_SCALE, currentScale);
               

               
                // e.g. a computed 6.3 is cut to 5.
                currentScale = Math.Min(currentScale, 5);

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the X pixel coordinate.
                double renderedX = Content.X + xOffset;
                double deltaX = renderedX / ScreenWidth;
                double deltaWidth = ScreenWidth / (Content.Width * startScale);
                // Turns the pinch origin into a fraction of the child's width, allowing for where
                // the child is currently drawn.
                double originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the Y pixel coordinate.
                double renderedY = Content.Y + yOffset;
                double deltaY = renderedY / ScreenHeight;
                double deltaHeight = ScreenHeight / (Content.Height * startScale);
                double originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                // Calculate the transformed element pixel coordinates.
                double targetX = xOffset - (originX * Content.Width) * (currentScale - startScale);
                // Shifts the child back by the growth at the origin so the pinched point stays
                // under the fingers; e.g. originX 0.5, width 400 and growth 0.5 move it 100 left.
                double targetY = yOffset - (originY * Content.Height) * (currentScale - startScale);

                // Clamp the translation to the limits of the image.
                double translateX = targetX.Clamp(-Content.Width * (currentScale - 1), 0);
                // Clamp comes from Xamarin.Forms.Internals; width 400 at scale 2 limits translateX
                // to between -400 and 0.
                double translateY = targetY.Clamp(-Content.Height * (currentScale - 1), 0);

                // Apply translation and scale.
                
                img.Content.TranslateTo(translateX , translateY , 50, Easing.Linear);
                // The translation animates over 50 ms, while the scale is applied at once.
                img.Content.Scale = currentScale;
            }

            if (e.Status == GestureStatus.Completed)
            {

                
                // Store the translation delta's of the wrapped user interface element.
                xOffset = this.Content.TranslationX;
                yOffset = this.Content.TranslationY;

                
                // In landscape, content narrower than the container is centred, less its layout X,
                // because translation is relative to that position.
                if (originalWidth * currentScale < ScreenWidth && ScreenWidth > ScreenHeight)
                {
                    xOffset = (ScreenWidth - originalWidth * currentScale) / 2 - this.Content.X; 
                }
                else
                {
                    // Otherwise it keeps the right edge from pulling inside; e.g. width 400 at
                    // scale 2 in a 500-wide container allows -300 to 0.
                    xOffset = Math.Max(Math.Min(0, xOffset), -Math.Abs(originalWidth * currentScale - ScreenWidth));
                }

                if (originalHeight * currentScale < ScreenHeight && ScreenHeight > ScreenWidth)
                {
                    yOffset = (ScreenHeight - originalHeight * currentScale) / 2 - this.Content.Y;
                }
                else
                {
                    // e.g. height 600, container 800, scale 2 bounds yOffset to between -500 and
                    // -100.
                    yOffset = Math.Max(Math.Min((originalHeight - ScreenHeight) / 2, yOffset), -Math.Abs(originalHeight * currentScale - ScreenHeight - (originalHeight - ScreenHeight) / 2));
                }

                this.Content.TranslateTo(xOffset, yOffset, 250, Easing.BounceOut); 


            }
            
        }

        /// <summary>
        /// Stored values are refreshed only when the allocated size actually changes.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Respond to a sizing change.
            if (ScreenWidth != width || ScreenHeight != height)
            {
                // Store the unscaled width and height of the wrapped user interface element.
                originalWidth = this.Content.Width / this.Content.Scale;
                originalHeight = this.Content.Height / this.Content.Scale;

                // Store the width and height of the visible display area.
                ScreenWidth = width;
                ScreenHeight = height;

                // Store the translation delta's of the wrapped user interface element.
                xOffset = this.Content.TranslationX;
                yOffset = this.Content.TranslationY;

                currentScale = this.Content.Scale;
            }
        }

        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            var img = (ContentView)sender;
            // Panning does nothing unless zoomed in.
            if (this.Content.Scale <= 1) return;

            switch (e.StatusType)
            {
                

                case GestureStatus.Running:
                    // Translate the wrapped user interface element by the pan distance.
                    double x = xOffset + (e.TotalX);
                    // TotalX and TotalY are cumulative since the pan began, so they are added to
                    // the settled offset rather than accumulated.
                    double y = yOffset + (e.TotalY);

                    this.Content.TranslateTo(x, y, 50, Easing.Linear);
                    break;

                case GestureStatus.Completed:


                    // Store the translation applied during the pan 
                    xOffset = img.Content.TranslationX;
                    // Reads the translation the Running animations reached, then bounds it like
                    // pinch completion does.
                    yOffset = img.Content.TranslationY;


                    
                    if (originalWidth * currentScale < ScreenWidth && ScreenWidth > ScreenHeight)
                    {
                        xOffset = (ScreenWidth - originalWidth * currentScale) / 2;
                    }
                    else
                    {
                        xOffset = Math.Max(Math.Min(0, xOffset), -Math.Abs(originalWidth * currentScale - ScreenWidth));
                    }
                    
                    if (originalHeight * currentScale < ScreenHeight && ScreenHeight > ScreenWidth)
                    {
                        yOffset = (ScreenHeight - originalHeight * currentScale) / 2;
                    }
                    else
                    {
                        yOffset = Math.Max(Math.Min((originalHeight - ScreenHeight) / 2, yOffset), -Math.Abs(originalHeight * currentScale - ScreenHeight - (originalHeight - ScreenHeight) / 2));
                    }
                    

                    // Animates to the bounded offset with a 250 ms bounce.
                    this.Content.TranslateTo(xOffset, yOffset, 250, Easing.BounceOut);
                    break;
            }
        }
    }
}
