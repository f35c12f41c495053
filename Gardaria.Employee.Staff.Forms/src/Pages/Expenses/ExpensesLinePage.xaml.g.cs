using System;
using MvvmCross.Commands;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Staff.MVVM.ViewModels.Expenses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Expenses
{
    /// <summary>
    /// Page to display expenses line.
    /// </summary>
    public partial class ExpensesLinePage
    {
        /// <summary>
        /// Method to initialize component.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // The XAML must load first, because the FindByName lookups below only find elements
            // once the page tree exists.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ExpensesLinePage));
            // Each lookup returns null if the XAML has no element with that x:Name, or has one of
            // a different type, so the names here and in the XAML must match.
            this.@this = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Gardaria.Employee.Staff.Forms.Pages.Base.BaseStaffPage>(this, "this");
            Container = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "Container");
            // Date uses the date picker control. The other inputs use the entry control that shows
            // validation errors.
            Date = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Gardaria.Employee.Forms.Controls.Reporting.Common.DatePickerWithYellowLine>(this, "Date");
            ISO = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Gardaria.Employee.Forms.Controls.Reporting.Common.BaseEntryWithErrorControl>(this, "ISO");
            Expedient = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Gardaria.Employee.Forms.Controls.Reporting.Common.BaseEntryWithErrorControl>(this, "Expedient");
            Km = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Gardaria.Employee.Forms.Controls.Reporting.Common.BaseEntryWithErrorControl>(this, "Km");
            Cost = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Gardaria.Employee.Forms.Controls.Reporting.Common.BaseEntryWithErrorControl>(this, "Cost");
        }

        /// <summary>
        /// Getter for MenuTitle. The second tuple item reports whether the path resolved. A null
        /// view model yields (null, false), so the target falls back instead of showing a null
        /// title as a real value.
        /// </summary>
        private static System.ValueTuple<string, bool> mb(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                return new System.ValueTuple<string, bool>(model.MenuTitle, true);
            }
            // default gives (null, false), meaning "no value", which is not the same as an empty
            // title.
            return default(System.ValueTuple<string, bool>);
        }

        /// <summary>
        /// Setter for MenuTitle. A null view model makes it a no-op, so a write arriving before
        /// BindingContext is set is discarded, not kept for later.
        /// </summary>
        private static void mc(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, string value)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                model.MenuTitle = value;
                return;
            }
        }

        /// <summary>
        /// Returns the object that change notifications for the first path step are watched on. The
        /// same single-step source pattern repeats for every binding below.
        /// </summary>
        private static object md(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Reads CmdBack through the BaseStaffViewModel cast, so the command comes from the base
        /// page view model even if ExpensesLineViewModel declares a member with the same name.
        /// There is no setter, so this binding only flows from source to target.
        /// </summary>
        private static System.ValueTuple<MvvmCross.Commands.IMvxAsyncCommand, bool> me(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                return new System.ValueTuple<MvvmCross.Commands.IMvxAsyncCommand, bool>(((global::Gardaria.Employee.Staff.MVVM.ViewModels.Base.BaseStaffViewModel)model).CmdBack, true);
            }
            return default(System.ValueTuple<MvvmCross.Commands.IMvxAsyncCommand, bool>);
        }

        private static object mf(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Getter for IsDateFocused. A null view model reports (false, false), which means
        /// "unresolved", not "not focused".
        /// </summary>
        private static System.ValueTuple<bool, bool> mg(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                return new System.ValueTuple<bool, bool>(model.IsDateFocused, true);
            }
            return default(System.ValueTuple<bool, bool>);
        }

        /// <summary>
        /// Setter for IsDateFocused, so focus changes on the date control can flow back to the view
        /// model. It does nothing when the view model is null.
        /// </summary>
        private static void mh(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, bool value)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                model.IsDateFocused = value;
                return;
            }
        }

        private static object mi(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// MinDateAvailable is read only. A null view model gives default(DateTime), which is
        /// DateTime.MinValue, paired with false, so the picker must rely on the flag rather than on
        /// that date.
        /// </summary>
        private static System.ValueTuple<System.DateTime, bool> mj(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                return new System.ValueTuple<System.DateTime, bool>(model.MinDateAvailable, true);
            }
            return default(System.ValueTuple<System.DateTime, bool>);
        }

        private static object mk(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// MaxDateAvailable is read only. When unresolved, the DateTime part is DateTime.MinValue;
        /// if a picker used it as a real maximum, every date would fall above it.
        /// </summary>
        private static System.ValueTuple<System.DateTime, bool> ml(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                return new System.ValueTuple<System.DateTime, bool>(model.MaxDateAvailable, true);
            }
            return default(System.ValueTuple<System.DateTime, bool>);
        }

        private static object mm(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Getter for the whole Date validatable object. The Nullable&lt;DateTime&gt; inside allows
        /// "no date chosen" separately from validity.
        /// </summary>
        private static System.ValueTuple<Gardaria.Employee.Services.Validation.ValidatableObject<System.Nullable<System.DateTime>>, bool> mn(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                return new System.ValueTuple<Gardaria.Employee.Services.Validation.ValidatableObject<System.Nullable<System.DateTime>>, bool>(model.Date, true);
            }
            return default(System.ValueTuple<Gardaria.Employee.Services.Validation.ValidatableObject<System.Nullable<System.DateTime>>, bool>);
        }

        /// <summary>
        /// Replacing Date through this setter swaps the whole validatable object. Bindings on its
        /// IsValid, Errors and ValidateCommand must then resubscribe, which is why those paths have
        /// their own second-step sources.
        /// </summary>
        private static void mo(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, Gardaria.Employee.Services.Validation.ValidatableObject<System.Nullable<System.DateTime>> value)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                model.Date = value;
                return;
            }
        }

        private static object mp(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Reads Date.IsValid through a two-step path. The bool is true only when both the view
        /// model and its Date object exist; if either is null, default (false, false) is returned,
        /// so the two failure cases cannot be told apart.
        /// </summary>
        private static System.ValueTuple<bool, bool> mq(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<System.Nullable<System.DateTime>> date = viewModel.Date;
                if (date != null)
                {
                    return new System.ValueTuple<bool, bool>(date.IsValid, true);
                }
            }
            return default(System.ValueTuple<bool, bool>);
        }

        /// <summary>
        /// Writes Date.IsValid back. If the view model or its Date is null, the value is dropped
        /// without an exception, so a binding that pushes to this target while Date is unset loses
        /// the write.
        /// </summary>
        private static void mr(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, bool value)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<System.Nullable<System.DateTime>> date = viewModel.Date;
                if (date != null)
                {
                    date.IsValid = value;
                    return;
                }
            }
        }

        private static object ms(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Unlike the two-step getters, this returns viewModel.Date without a null check on
        /// viewModel. It is reached only through the path whose first step returns the view model
        /// itself, and it throws a NullReferenceException if called with null.
        /// </summary>
        private static object mt(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel.Date;
        }

        /// <summary>
        /// Errors for Date. The List&lt;string&gt; is passed by reference, so the control sees the
        /// same list instance the view model holds.
        /// </summary>
        private static System.ValueTuple<System.Collections.Generic.List<string>, bool> mu(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<System.Nullable<System.DateTime>> date = viewModel.Date;
                if (date != null)
                {
                    return new System.ValueTuple<System.Collections.Generic.List<string>, bool>(date.Errors, true);
                }
            }
            return default(System.ValueTuple<System.Collections.Generic.List<string>, bool>);
        }

        /// <summary>
        /// Assigning Errors replaces the list reference on Date. It is skipped when Date is null.
        /// </summary>
        private static void mv(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, System.Collections.Generic.List<string> value)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<System.Nullable<System.DateTime>> date = viewModel.Date;
                if (date != null)
                {
                    date.Errors = value;
                    return;
                }
            }
        }

        private static object mw(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Second source for the Date path, used beside the Errors getter and setter. It carries
        /// the same missing null check on viewModel as the Date source above.
        /// </summary>
        private static object mx(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel.Date;
        }

        /// <summary>
        /// ValidateCommand for Date, which the date control can run to trigger validation. It
        /// resolves to (null, false) when Date is missing.
        /// </summary>
        private static System.ValueTuple<Xamarin.Forms.Command, bool> my(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<System.Nullable<System.DateTime>> date = viewModel.Date;
                if (date != null)
                {
                    return new System.ValueTuple<Xamarin.Forms.Command, bool>(date.ValidateCommand, true);
                }
            }
            return default(System.ValueTuple<Xamarin.Forms.Command, bool>);
        }

        /// <summary>
        /// Lets the target replace Date's ValidateCommand. This only works while both the view
        /// model and Date are non-null.
        /// </summary>
        private static void mz(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, Xamarin.Forms.Command value)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<System.Nullable<System.DateTime>> date = viewModel.Date;
                if (date != null)
                {
                    date.ValidateCommand = value;
                    return;
                }
            }
        }

        private static object na(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Second source for the Date path, used beside the ValidateCommand getter and setter. It
        /// dereferences viewModel without a check.
        /// </summary>
        private static object nb(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel.Date;
        }

        /// <summary>
        /// Getter for the Subtype validatable string, filled from the subtype picker command.
        /// </summary>
        private static System.ValueTuple<Gardaria.Employee.Services.Validation.ValidatableObject<string>, bool> nc(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                return new System.ValueTuple<Gardaria.Employee.Services.Validation.ValidatableObject<string>, bool>(model.Subtype, true);
            }
            return default(System.ValueTuple<Gardaria.Employee.Services.Validation.ValidatableObject<string>, bool>);
        }

        private static void nd(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, Gardaria.Employee.Services.Validation.ValidatableObject<string> value)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                model.Subtype = value;
                return;
            }
        }

        private static object ne(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// CmdDoSubtype opens the subtype picker. It is read only and, unlike CmdBack, is read from
        /// ExpensesLineViewModel directly.
        /// </summary>
        private static System.ValueTuple<MvvmCross.Commands.IMvxAsyncCommand, bool> nf(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                return new System.ValueTuple<MvvmCross.Commands.IMvxAsyncCommand, bool>(model.CmdDoSubtype, true);
            }
            return default(System.ValueTuple<MvvmCross.Commands.IMvxAsyncCommand, bool>);
        }

        private static object ng(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Subtype.IsValid through a two-step path. It returns (false, false) if either the view
        /// model or Subtype is null.
        /// </summary>
        private static System.ValueTuple<bool, bool> nh(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> subtype = viewModel.Subtype;
                if (subtype != null)
                {
                    return new System.ValueTuple<bool, bool>(subtype.IsValid, true);
                }
            }
            return default(System.ValueTuple<bool, bool>);
        }

        /// <summary>
        /// Writes Subtype.IsValid, and is discarded when either link in the path is null.
        /// </summary>
        private static void ni(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, bool value)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> subtype = viewModel.Subtype;
                if (subtype != null)
                {
                    subtype.IsValid = value;
                    return;
                }
            }
        }

        private static object nj(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Second-step source for Subtype, with no null check on viewModel. The same holds for the
        /// other Subtype sources below.
        /// </summary>
        private static object nk(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel.Subtype;
        }

        /// <summary>
        /// Subtype error list, shared by reference with the view model.
        /// </summary>
        private static System.ValueTuple<System.Collections.Generic.List<string>, bool> nl(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> subtype = viewModel.Subtype;
                if (subtype != null)
                {
                    return new System.ValueTuple<System.Collections.Generic.List<string>, bool>(subtype.Errors, true);
                }
            }
            return default(System.ValueTuple<System.Collections.Generic.List<string>, bool>);
        }

        private static void nm(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, System.Collections.Generic.List<string> value)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> subtype = viewModel.Subtype;
                if (subtype != null)
                {
                    subtype.Errors = value;
                    return;
                }
            }
        }

        private static object nn(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        private static object no(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel.Subtype;
        }

        /// <summary>
        /// IsSubtypeAvailable is two-way. A null view model reads as (false, false), so the flag
        /// must be checked before treating the subtype as unavailable.
        /// </summary>
        private static System.ValueTuple<bool, bool> np(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                return new System.ValueTuple<bool, bool>(model.IsSubtypeAvailable, true);
            }
            return default(System.ValueTuple<bool, bool>);
        }

        private static void nq(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, bool value)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                model.IsSubtypeAvailable = value;
                return;
            }
        }

        private static object nr(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Subtype's ValidateCommand. It returns (null, false) when Subtype is not set.
        /// </summary>
        private static System.ValueTuple<Xamarin.Forms.Command, bool> ns(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> subtype = viewModel.Subtype;
                if (subtype != null)
                {
                    return new System.ValueTuple<Xamarin.Forms.Command, bool>(subtype.ValidateCommand, true);
                }
            }
            return default(System.ValueTuple<Xamarin.Forms.Command, bool>);
        }

        private static void nt(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, Xamarin.Forms.Command value)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> subtype = viewModel.Subtype;
                if (subtype != null)
                {
                    subtype.ValidateCommand = value;
                    return;
                }
            }
        }

        private static object nu(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        private static object nv(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel.Subtype;
        }

        /// <summary>
        /// Getter for the ISO validatable string. The ISO number is optional, and whether it is
        /// required comes from IsISONumberRequired, not from this object.
        /// </summary>
        private static System.ValueTuple<Gardaria.Employee.Services.Validation.ValidatableObject<string>, bool> nw(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                return new System.ValueTuple<Gardaria.Employee.Services.Validation.ValidatableObject<string>, bool>(model.ISO, true);
            }
            return default(System.ValueTuple<Gardaria.Employee.Services.Validation.ValidatableObject<string>, bool>);
        }

        private static void nx(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, Gardaria.Employee.Services.Validation.ValidatableObject<string> value)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                model.ISO = value;
                return;
            }
        }

        private static object ny(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// ISO.IsValid through the two-step path. It returns (false, false) when the view model or
        /// ISO is null.
        /// </summary>
        private static System.ValueTuple<bool, bool> nz(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> iso = viewModel.ISO;
                if (iso != null)
                {
                    return new System.ValueTuple<bool, bool>(iso.IsValid, true);
                }
            }
            return default(System.ValueTuple<bool, bool>);
        }

        private static void oa(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, bool value)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> iso = viewModel.ISO;
                if (iso != null)
                {
                    iso.IsValid = value;
                    return;
                }
            }
        }

        private static object ob(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Second-step source for ISO. It dereferences viewModel without a check; the other ISO
        /// sources below do the same.
        /// </summary>
        private static object oc(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel.ISO;
        }

        /// <summary>
        /// ISO error list, passed by reference.
        /// </summary>
        private static System.ValueTuple<System.Collections.Generic.List<string>, bool> od(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> iso = viewModel.ISO;
                if (iso != null)
                {
                    return new System.ValueTuple<System.Collections.Generic.List<string>, bool>(iso.Errors, true);
                }
            }
            return default(System.ValueTuple<System.Collections.Generic.List<string>, bool>);
        }

        private static void oe(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, System.Collections.Generic.List<string> value)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> iso = viewModel.ISO;
                if (iso != null)
                {
                    iso.Errors = value;
                    return;
                }
            }
        }

        private static object of(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        private static object og(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel.ISO;
        }

        /// <summary>
        /// IsISONumberRequired is two-way. An unresolved path reports false together with the false
        /// flag, so "not required" and "unknown" look the same in the value part.
        /// </summary>
        private static System.ValueTuple<bool, bool> oh(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                return new System.ValueTuple<bool, bool>(model.IsISONumberRequired, true);
            }
            return default(System.ValueTuple<bool, bool>);
        }

        private static void oi(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, bool value)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                model.IsISONumberRequired = value;
                return;
            }
        }

        private static object oj(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// ISO's ValidateCommand. It yields (null, false) when ISO is null.
        /// </summary>
        private static System.ValueTuple<Xamarin.Forms.Command, bool> ok(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> iso = viewModel.ISO;
                if (iso != null)
                {
                    return new System.ValueTuple<Xamarin.Forms.Command, bool>(iso.ValidateCommand, true);
                }
            }
            return default(System.ValueTuple<Xamarin.Forms.Command, bool>);
        }

        private static void ol(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, Xamarin.Forms.Command value)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> iso = viewModel.ISO;
                if (iso != null)
                {
                    iso.ValidateCommand = value;
                    return;
                }
            }
        }

        private static object om(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        private static object oo(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel.ISO;
        }

        /// <summary>
        /// Getter for the Expedient validatable string bound to the Expedient entry.
        /// </summary>
        private static System.ValueTuple<Gardaria.Employee.Services.Validation.ValidatableObject<string>, bool> op(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                return new System.ValueTuple<Gardaria.Employee.Services.Validation.ValidatableObject<string>, bool>(model.Expedient, true);
            }
            return default(System.ValueTuple<Gardaria.Employee.Services.Validation.ValidatableObject<string>, bool>);
        }

        /// <summary>
        /// Replaces the whole Expedient object. Bindings on its members resolve again through their
        /// own second-step sources.
        /// </summary>
        private static void oq(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, Gardaria.Employee.Services.Validation.ValidatableObject<string> value)
        {
            global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel model = viewModel;
            if (viewModel != null)
            {
                model.Expedient = value;
                return;
            }
        }

        private static object os(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Expedient.IsValid through the two-step path. It returns (false, false) when either the
        /// view model or Expedient is null.
        /// </summary>
        private static System.ValueTuple<bool, bool> ot(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> expedient = viewModel.Expedient;
                if (expedient != null)
                {
                    return new System.ValueTuple<bool, bool>(expedient.IsValid, true);
                }
            }
            return default(System.ValueTuple<bool, bool>);
        }

        /// <summary>
        /// Writes Expedient.IsValid, and is dropped when either link in the path is null.
        /// </summary>
        private static void ou(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel, bool value)
        {
            if (viewModel != null)
            {
                Gardaria.Employee.Services.Validation.ValidatableObject<string> expedient = viewModel.Expedient;
                if (expedient != null)
                {
                    expedient.IsValid = value;
                    return;
                }
            }
        }

        private static object ov(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel;
        }

        /// <summary>
        /// Second-step source for Expedient, with no null check on viewModel.
        /// </summary>
        private static object ow(global::Gardaria.Employee.Staff.MVVM.ViewModels.Expenses.ExpensesLineViewModel viewModel)
        {
            return viewModel.Expedient;
        }
    }
}
