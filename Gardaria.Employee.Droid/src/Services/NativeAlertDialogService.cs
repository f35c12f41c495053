using Xamarin.Essentials;
using Android.App;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Widget;
using Gardaria.Employee.Droid.Dialogs;
using Gardaria.Employee.Notify.Services.IServices;
using System.Linq;
using Android.Content;
using Gardaria.Employee.MVVM.Services;
using System;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Gardaria.Employee.Droid.Services
{
    /// <summary>
    /// Shows a two-column picker dialog on the current activity and returns the chosen pair
    /// asynchronously. A TaskCompletionSource links the dialog's callbacks to the awaiting caller:
    /// cancel gives (null, null), and confirm maps each picker's Value to the item at that position
    /// in its source.
    /// </summary>
    public class NativeAlertDialogService : INativeAlertDialogService
    {
        public async Task<(object first, object second)> ShowDoublePickerDialog(string confirmText, IEnumerable<object> firstItemsSource, IEnumerable<object> seconItemsSource, bool isCancelable = true)
        {
            var tcs = new TaskCompletionSource<(object first, object second)>();

            var activity = Platform.CurrentActivity;

            var dialog = new DoublePickerDialog(
                activity,
                Resource.Style.DoublePickerTheme,
                confirmText,
                onCancel: (pickers) =>
                {
                    // TrySetResult keeps a later callback from throwing once the task has a
                    // result.
                    tcs.TrySetResult((null, null));
                },
                onConfirm: (pickers) =>
                {
                    // Picker values are zero-based indexes, so value 2 gives the third item;
                    // ElementAt walks the sequence and throws when the index is past its end.
                    tcs.TrySetResult((
                            firstItemsSource
                            .ElementAt(pickers.FirstPicker.Value),
                            seconItemsSource
                            .ElementAt((pickers.SecondPicker.Value))
                        ));
                },
                firstItemsSource,
                seconItemsSource,
                isCancelable
                );

            dialog.Show();

            return await tcs.Task;
        }
    }
}
