/*
 * Provides a form field that arranges pairs of buttons and SVG images evenly around a circle
 * inside an absolute layout. CreateElement builds the view, sets its title and stores the question
 * id, question text and answer callback. It then hands the view back inside a FieldControlBase
 * wrapper. DrawButtons positions and rotates each button/image pair. Dispose detaches the images'
 * gesture recognizers and empties the Path layout.
 */
using System;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Controls.Reporting.Sections;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Notify.Forms.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.Reporting.Trajectory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationPathView : ContentView, IDisposable
    {
        // The app's logger, the one its container hands out to every part.
        private readonly ILoggerService logger = MvvmCross.Mvx.IoCProvider.Resolve<ILoggerService>();

        /// <summary>
        /// Paired with planeSvg by index, and each pair is placed at the same spot on the circle.
        /// </summary>
        private Button[] planeButtons;
        private FFImageLoading.Svg.Forms.SvgCachedImage[] planeSvg;
        private Action<string, string> result;
        private string questionId;
        /// <summary>
        /// Added to both coordinates, shifting the whole circle right and down.
        /// </summary>
        private int margin;
        /// <summary>
        /// Scales the circle's center and radius.
        /// </summary>
        private float multiplier;
        private string question;
        #region .ctor and destroy

        public void Dispose()
        {
            for (var i = 0; i < planeSvg.Length; i++)
            {
                var svg = planeSvg[i];
                svg.GestureRecognizers.Clear();
            }
            Path.Children.Clear();
        }

        private void DrawButtons()
        {
            try
            {
                // With multiplier 1, the center is (99, 99) and R = 0.45 * 300 = 135; the Math.Min
                // of two equal values is just 300 * multiplier.
                var center = new Point(99f * multiplier, 99f * multiplier);
                var R = 0.45 * Math.Min(300f * multiplier, 300f * multiplier);
                for (var i = 0; i < planeButtons.Length; i++)
                {
                    // Side of each square button, 45 when R is 135.
                    var W = R / 3;
                    // Spreads the buttons evenly clockwise from the top, because y subtracts the
                    // cosine; with 4 buttons the angles are 0, 90, 180 and 270 degrees.
                    var angle = (i) * 2 * Math.PI / planeButtons.Length;
                    // Subtracting W/2 turns the circle point into the top-left corner of a box
                    // centered on it; for 4 buttons, i = 1, multiplier 1 and margin 0, this gives
                    // x = 99 + 135 - 22.5 = 211.5 and y = 76.5.
                    var x = center.X + R * Math.Sin(angle) - W / 2 + margin;
                    var y = center.Y - R * Math.Cos(angle) - W / 2 + margin;

                    AbsoluteLayout.SetLayoutBounds(planeButtons[i], new Rectangle(x, y, W, W));
                    // Each image sits 5 units inside its button on every side.
                    AbsoluteLayout.SetLayoutBounds(planeSvg[i], new Rectangle(x + 5, y + 5, W - 10, W- 10));

                    // The angle converted to degrees plus 90, animated over 250 ms; it is not
                    // awaited, so the loop keeps going.
                    planeSvg[i].RotateTo(180 * angle / Math.PI + 90, 250);

                }
            }
            catch (Exception e)
            {
                // A failure is logged and swallowed, and any later pairs stay unplaced.
                logger.SaveException(e);
            }
        }
        #endregion

        #region Create Element

        public static FieldControlBase CreateElement(string questionId, string question, bool isMandatory, Action<string, string> result, bool hasHelp = false, string help = null)
        {
            var baseControl = new FieldControlBase(hasHelp, help);
            var customControl = new NavigationPathView();
            Initalize(customControl, question, isMandatory);

            customControl.questionId = questionId;
            customControl.result = result;
            // Stores the unmarked question, because Initalize's mandatory marking only changes its
            // own parameter.
            customControl.question = question;
            baseControl.Container.Children.Add(customControl);

            return baseControl;
        }

        private static NavigationPathView Initalize(NavigationPathView control, string question, bool isMandatory)
        {
            if (isMandatory)
            {
                // The blank check below sees the marked text, not the raw question.
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }

            if (!string.IsNullOrWhiteSpace(question))
            {
                control.Title.Text = question;
            }
            else
            {
                control.Title.IsVisible = false;
            }

            return control;
        }
        #endregion

    }
}
