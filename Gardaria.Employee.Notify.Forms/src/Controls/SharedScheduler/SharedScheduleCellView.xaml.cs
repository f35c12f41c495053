/*
 * Shows one person's row in a shared weekly schedule: a name, a photo decoded from Base64 text,
 * and up to seven day labels placed in a grid. Setting Events or ArrowImage rebuilds the day
 * labels, and setting Photo replaces the image source. Tapping switches the height between
 * CellHeight and -1 (automatic size), rotates the arrow and makes the hosting ViewCell measure
 * again. On iOS it does this through a static event that other code must subscribe to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Helpers;
using Gardaria.Employee.Notify.Entities.DataModel;
using Xamarin.Forms;
using FFImageLoading.Forms;
using Gardaria.Employee.Notify.Forms.Controls.SharedScheduler;
using Application = Xamarin.Forms.Application;

namespace Gardaria.Employee.Notify.Forms.Controls.SharedScheduler
{
    public partial class SharedScheduleCellView : ContentView
    {
        public static readonly BindableProperty NameProperty = BindableProperty.Create(nameof(Name), typeof(string), typeof(SharedScheduleCellView), string.Empty, BindingMode.TwoWay);
        /// <summary>
        /// Photo holds Base64 text, and its change handler decodes it into ProfilePicture.
        /// </summary>
        public static readonly BindableProperty PhotoProperty = BindableProperty.Create(nameof(Photo), typeof(string), typeof(SharedScheduleCellView), string.Empty, BindingMode.TwoWay, propertyChanged: ByteToImage);
        public static readonly BindableProperty EventsProperty = BindableProperty.Create(nameof(Events), typeof(List<SharedScheduleEvent>), typeof(SharedScheduleCellView), Enumerable.Empty<SharedScheduleEvent>().ToList(), BindingMode.TwoWay, propertyChanged: DrawEvents);
        /// <summary>
        /// ArrowImage also triggers DrawEvents, so changing the arrow rebuilds every day label.
        /// </summary>
        public static readonly BindableProperty ArrowImageProperty = BindableProperty.Create(nameof(ArrowImage), typeof(string), typeof(SharedScheduleCellView), "down-2.svg", BindingMode.TwoWay, propertyChanged: DrawEvents);
        /// <summary>
        /// The fixed height Handle_Tapped switches to.
        /// </summary>
        private const int CellHeight = 85;
        private const int DaysInWeek = 7;

        public SharedScheduleCellView()
        {
            InitializeComponent();
        }

        public string ArrowImage
        {
            get => (string)GetValue(ArrowImageProperty);
            set => SetValue(ArrowImageProperty, value);
        }

        public string Photo
        {
            get => (string) GetValue(PhotoProperty);
            set => SetValue(PhotoProperty,value);
        }

        public string Name
        {
            get => (string)GetValue(NameProperty);
            set => SetValue(NameProperty, value);
        }

        public List<SharedScheduleEvent> Events
        {
            get => (List<SharedScheduleEvent>)GetValue(EventsProperty);
            set => SetValue(EventsProperty, value);
        }

        /// <summary>
        /// Static, so all cell instances share one subscriber list. It is raised only on iOS, when
        /// a tapped cell's parent is a ViewCell.
        /// </summary>
        public static event Action ViewCellSizeChangedEvent;

        private static void ByteToImage(BindableObject bindableObject, object oldValue, object newValue)
        {
            if (!(bindableObject is SharedScheduleCellView view)) return;
            if (newValue == null) return;
            // Convert.FromBase64String throws FormatException on text that is not Base64.
            var bytes = Convert.FromBase64String((string) newValue);
            var stream = new MemoryStream(bytes);
            view.ProfilePicture.Source = ImageSource.FromStream(() => stream);
        }

        private static void DrawEvents(BindableObject cell, object oldValue, object newValue)
        {
            var view = cell as SharedScheduleCellView;
            // Groups are keyed by the calendar date of StartTime, in the order each date first
            // appears in Events.
            var eventGroupByDays = view.Events.GroupBy(e => e.StartTime.Date).ToList();
            // Cleared first, so redrawing does not stack new labels over old ones.
            view.WeekWorkSheet.Children.Clear();

            for (int i = 0; i < DaysInWeek; i++)
            {
                // i counts groups, not weekdays, and any groups past the seventh are skipped. The
                // grid column comes from the weekday of the group's first event, shifted so Monday
                // is 0: Monday (1) gives (1+6)%7 = 0, and Sunday (0) gives 6.
                if (eventGroupByDays.Count > i)
                {
                    var label = new ExLabel
                    {
                        Style = view.Resources.GetStyle("SharedScheduler_UserCell_DisplayedEvent_Style")
                    };
                    var labelText = new StringBuilder();
                    // The label reads: start time of the day's first event, each event's
                    // ShortDescription, then the end time of its last event.
                    labelText.AppendLine(eventGroupByDays[i].FirstOrDefault().StartTime.ToString("HH:mm"));
                    for (int x = 0; x < eventGroupByDays[i].Count(); x++)
                    {
                        labelText = labelText.AppendLine(eventGroupByDays[i].ElementAt(x).ShortDescription);
                    }
                    labelText.AppendLine(eventGroupByDays[i].LastOrDefault().Endtime.ToString("HH:mm"));
                    // A line break is added after every hyphen, so "A-B" shows "A-" and "B" on
                    // separate lines.
                    label.Text = labelText.ToString().Replace("-","-\n");
                    //Necesitamos restarle 1 ya que el enum del dotnet cuenta con el domingo como comienzo de la semana. 
                    //Por tanto, no lo necesitariamos, pero como estamos en Europa, si debemos calcularlo.
                   view.WeekWorkSheet.Children.Add(label, 
                       (Convert.ToInt32(eventGroupByDays[i].FirstOrDefault().StartTime.DayOfWeek) + 6) % DaysInWeek, //Convertimos la lista 0->Lunes, 1-> Martes ... 6->Domingo
                       0);
                }
            }
        }

        void Handle_Tapped(object sender, System.EventArgs e)
        {
            double height;
            uint rotation;
            // HeightRequest starts at -1, so the first tap sets 85 with the arrow at 0. Since 85
            // is not below 85, the next tap sets -1 with the arrow at 180.
            if (HeightRequest < CellHeight)
            {
                height = CellHeight;
                rotation = 0;
            } 
            else
            {
                height = -1;
                rotation = 180;
            }
            
            if (height.Equals(HeightRequest)) return;

            HeightRequest = height;
            // The 250 ms rotation is not awaited, so the resize goes ahead while it runs.
            ArrowDown.RotateTo(rotation, 250);

            // Resizing is requested only when the direct parent is a ViewCell.
            if (!(Parent is ViewCell viewCell)) return;
            if (Device.RuntimePlatform == Device.iOS)
            {
                ViewCellSizeChangedEvent?.Invoke();
            }
            else
            {
                // On other platforms the cell measures itself again directly.
                viewCell.ForceUpdateSize();
            }
        }

    }
}
