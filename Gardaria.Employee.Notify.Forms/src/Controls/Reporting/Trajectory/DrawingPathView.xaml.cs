using System;
using Gardaria.Employee.Notify.Forms.Pages.Reports;
using Gardaria.Employee.Notify.Forms.Helpers;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.Reporting.Trajectory
{
    /// <summary>
    /// Drawing path view
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrawingPathView : ContentView, IDisposable
    {
        /// <summary>
        /// set result value and question id
        /// </summary>
        private Action<string, string> result;

        /// <summary>
        /// question ID
        /// </summary>
        private string questionId;

        /// <summary>
        /// icon string
        /// </summary>
        /// <value>The icon.</value>
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets the source of the drawn image.
        /// </summary>
        /// <value>The image source.</value>
        public ImageSource ImgSource { get; set; } = null;

        /// <summary>
        /// icon string
        /// </summary>
        /// <value>The icon.</value>
        public string Airplane { get; set; } = "trajectoryAirplane.svg";

        /// <summary>
        /// icon string
        /// </summary>
        /// <value>The icon.</value>
        public string EditIcon { get; set; } = "pencil.svg";

        /// <summary>
        /// Constructor
        /// </summary>
        public DrawingPathView()
        {
            Icon = "pencil.svg";
            // Utils.DrawnImage is static and shared by every instance; clearing it here means a
            // new field starts with no image, and creating another field also drops an image drawn
            // for an earlier one.
            Utils.DrawnImage = null;

            this.InitializeComponent();
        }

        /// <summary>
        /// Set actions and values to null. Needed method for prevent detached handlers
        /// </summary>
        public void Dispose()
        {
            ImgSource = null;
            this.ImagePath.PropertyChanged -= ImagePath_PropertyChanged;
            this.result = null;
            // Clearing Content releases the visual tree so its handlers and bindings no longer
            // hold this view.
            this.Content = null;
        }

        /// <summary>
        /// Raises the parent set event.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            // The preview is set here rather than in the constructor so that an image already held
            // in Utils when the view is attached is shown straight away.
            bool hasImage = this.CheckIfImageExist();
            this.AssignImageAndVisibility(hasImage);
            // This subscribes again every time the parent is set, and Dispose removes only one
            // subscription.
            this.ImagePath.PropertyChanged += ImagePath_PropertyChanged;
        }

        private void ImagePath_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Create Quesionable Element.
        /// </summary>
        /// <returns>FieldControlBase element.</returns>
        /// <param name="questionId">question id.</param>
        /// <param name="question">Question.</param>
        /// <param name="isMandatory">If set to <c>true</c> is mandatory.</param>
        /// <param name="result">Save to value retrieved an refresh UI.</param>
        /// <param name="hasHelp">If set to <c>true</c> has help.</param>
        /// <param name="help">Help Text Description.</param>
        public static FieldControlBase CreateElement(string questionId, string question, bool isMandatory, Action<string, string> result, bool hasHelp = false, string help = null)
        {
            var control = new FieldControlBase(hasHelp, help);

            var trajectoryControl = new DrawingPathView();
            trajectoryControl.questionId = questionId;
            Initalize(trajectoryControl, question, isMandatory);

            trajectoryControl.result = result;

            control.Container.Children.Add(trajectoryControl);
            return control;
        }

        #region "methods"

        /// <summary>
        /// Initalize the specified control, question and isMandatory.
        /// </summary>
        /// <returns>The initialized control.</returns>
        /// <param name="control">Drawing path control.</param>
        /// <param name="question">  question .</param>
        /// <param name="isMandatory">If set to <c>true</c> is mandatory.</param>
        private static DrawingPathView Initalize(DrawingPathView control, string question, bool isMandatory)
        {
            if (isMandatory)
            {
                // The mandatory mark is applied before the blank check, so the title visibility
                // depends on the marked text.
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }

            if (!string.IsNullOrWhiteSpace(question))
            {
                control.Title.Text = question;
            }
            else
            {
                // With no question text the title is hidden rather than left as an empty label.
                control.Title.IsVisible = false;
            }

            return control;
        }

        /// <summary>
        /// Bttns the navigate clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void BtnNavigate_Clicked(object sender, EventArgs e)
        {
            // The page receives IntermediateResult as its callback, so saving a drawing refreshes
            // this view and forwards the value.
            this.Navigation.PushAsync(new DrawingTrajectoryPage(this.IntermediateResult));
        }

        /// <summary>
        /// Intermediate Result
        /// </summary>
        /// <param name="valueDrawable">string of base64</param>
        private void IntermediateResult(string valueDrawable)
        {
            // The check runs on the calling thread, but visibility and source changes are
            // marshalled to the main thread because this callback may arrive from the drawing page
            // off the UI thread.
            var hasImage = this.CheckIfImageExist();

            Device.BeginInvokeOnMainThread(() =>
            {
                this.AssignImageAndVisibility(hasImage);
            });

            // The caller's callback is invoked even when no image exists, so an empty or cleared
            // drawing still reports its value for this question.
            result?.Invoke(valueDrawable, this.questionId);
        }

        /// <summary>
        ///  Check whether imag eexist
        /// </summary>
        /// <returns>IF image exist return true.</returns>
        private bool CheckIfImageExist()
        {
            // A null or zero-length stream counts as no image, which shows the draw prompt instead
            // of the preview.
            return (Utils.DrawnImage != null) && (Utils.DrawnImage.Length > 0);
        }

        /// <summary>
        ///  Assigns the image to ImagePath object
        /// </summary>
        /// <param name="hasImage">show or not the image.</param>
        private void AssignImageAndVisibility(bool hasImage)
        {
            if (hasImage)
            {
                this.PathImage.IsVisible = true;
                this.DrawingPath.IsVisible = false;
                this.CancelButton.IsVisible = true;
                // The stream is shared and may have been read to its end by an earlier preview or
                // by the drawing page; rewinding lets the image decode from the start each time it
                // is shown.
                Utils.DrawnImage.Position = 0;

                // FromStream wraps a factory that returns the same Utils.DrawnImage each call, so
                // the source always shows whatever stream Utils holds at load time, not a copy
                // taken here.
                this.ImgSource = ImageSource.FromStream(() => Utils.DrawnImage);
                this.ImagePath.Source = this.ImgSource;
            }
            else
            {
                this.PathImage.IsVisible = false;
                this.DrawingPath.IsVisible = true;
                this.CancelButton.IsVisible = false;
            }
        }

        #endregion
    }
}
