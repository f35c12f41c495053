/*
 * Turns a RefreshView into a layout with its own bindable on/off switch and refresh command. Each
 * property only forwards its new value: IsPullToRefreshEnabled goes into IsEnabled and
 * RefreshCommand goes into Command, and RefreshView's own pull handling does the rest.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Layouts
{
    /// <summary>
    /// Wraps a scrolling view (e.g. a flight list) so pulling it down refreshes: the pull runs
    /// <see cref="RefreshCommand"/> and shows the spinner while <see cref="RefreshView.IsRefreshing"/>
    /// is true. While <see cref="IsPullToRefreshEnabled"/> is false a pull does nothing.
    /// </summary>
    public class PullToRefreshLayout : RefreshView
    {
        /// <summary>
        /// Forwarding happens only on a change, so while the default true is in place IsEnabled
        /// keeps its own value. The mirroring is one-way: setting IsEnabled directly is not
        /// reflected back into this property.
        /// </summary>
        public static readonly BindableProperty IsPullToRefreshEnabledProperty = BindableProperty.Create(nameof(IsPullToRefreshEnabled),
                                                                                                         typeof(bool),
                                                                                                         typeof(PullToRefreshLayout),
                                                                                                         true,
                                                                                                         propertyChanged: (bindable, oldValue, newValue) => ((PullToRefreshLayout)bindable).IsEnabled = (bool)newValue);

        /// <summary>
        /// A null command is forwarded as well, which leaves a pull with nothing to run. Setting
        /// Command directly is not reflected back into RefreshCommand.
        /// </summary>
        public static readonly BindableProperty RefreshCommandProperty = BindableProperty.Create(nameof(RefreshCommand),
                                                                                                 typeof(ICommand),
                                                                                                 typeof(PullToRefreshLayout),
                                                                                                 null,
                                                                                                 propertyChanged: (bindable, oldValue, newValue) => ((PullToRefreshLayout)bindable).Command = (ICommand)newValue);

        public bool IsPullToRefreshEnabled
        {
            get => (bool)GetValue(IsPullToRefreshEnabledProperty);
            set => SetValue(IsPullToRefreshEnabledProperty, value);
        }

        public ICommand RefreshCommand
        {
            get => (ICommand)GetValue(RefreshCommandProperty);
            set => SetValue(RefreshCommandProperty, value);
        }
    }
}
