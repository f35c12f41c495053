/*
 * Shows one procedure as a tappable tile with an image, a title, a loading animation, and overlay
 * icons for no connection and for errors. Bound HasConnection and HasErrors changes update the
 * overlays and dim the tile. They animate when the holder is fully visible in the RecyclerView
 * passed to the constructor, and apply at once when it is not. The tile counts as enabled only
 * with a connection and no errors: full opacity and elevation 4, otherwise 0.6 opacity and no
 * elevation. A tap passes the bound item to the adapter's OnSelectedProcedure command.
 */
using System;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.TextView;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Com.Airbnb.Lottie;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures.Models;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures
{
    public class ProceduresViewHolder : MvxRecyclerViewHolder
    {
        bool _hasErrors;
        bool _hasConnection;

        SvgImageView _procedureImage;
        SvgImageView _noConnectionImage;
        LottieAnimationView _animationLoading;
        LinearLayout _animationLoadingLayout;
        SvgImageView _hasErrorsImage;

        public MaterialTextView ProcedureText;
        public ConstraintLayout ProcedureLayout;

        /// <summary>
        /// Kept only to ask its layout manager whether this holder is fully on screen.
        /// </summary>
        RecyclerView _recyclerView;

        public bool HasErrors
        {
            get
            {
                return this._hasErrors;
            }
            set
            {
                // A value equal to the field, or any value arriving with no data context, is
                // dropped without touching the field. A first bound false therefore changes
                // nothing, and the views keep their layout state.
                if (this._hasErrors != value && DataContext != null)
                {
                    if (this._isCellVisible)
                    {
                        this.SetHasErrors(value);
                    }
                    else
                    {
                        this.SetHasErrorsNoAnimation(value);
                    }
                }
            }
        }

        public bool HasConnection
        {
            get
            {
                return this._hasConnection;
            }
            set
            {
                if (this._hasConnection != value && DataContext != null)
                {
                    if (this._isCellVisible)
                    {
                        this.SetHasConnection(value);
                    }
                    else
                    {
                        this.SetConnectionNoAnimation(value);
                    }
                }
            }
        }

        /// <summary>
        /// Counts only completely visible positions. Example: with first 2 and last 5 fully
        /// visible, positions 2 to 5 animate; partly shown positions 1 and 6 update without
        /// animation.
        /// </summary>
        bool _isCellVisible
        {
            get
            {
                // The cast requires the RecyclerView to use a LinearLayoutManager or a subclass of
                // it.
                var layoutManager = (LinearLayoutManager)this._recyclerView.GetLayoutManager();
                return this.LayoutPosition >= layoutManager.FindFirstCompletelyVisibleItemPosition()
                    && !(this.LayoutPosition > layoutManager.FindLastCompletelyVisibleItemPosition());
            }
        }

        bool _isButtonEnabled
        {
            get
            {
                return this._hasConnection && !this._hasErrors;
            }
        }

        public ProceduresViewHolder(View itemView, IMvxAndroidBindingContext context,
                                    RecyclerView recyclerView)
            : base(itemView, context)
        {
            this._recyclerView = recyclerView;

            ProcedureLayout = itemView.FindViewById<ConstraintLayout>(Resource.Id.procedure_layout);
            this._animationLoading = itemView.FindViewById<LottieAnimationView>(Resource.Id.animation_loading);
            this._animationLoadingLayout = itemView.FindViewById<LinearLayout>(Resource.Id.animation_loading_layout);
            this._procedureImage = itemView.FindViewById<SvgImageView>(Resource.Id.procedure_image);
            this.ProcedureText = itemView.FindViewById<MaterialTextView>(Resource.Id.procedure_text);

            this._noConnectionImage = itemView.FindViewById<SvgImageView>(Resource.Id.no_connection_image);
            this._hasErrorsImage = itemView.FindViewById<SvgImageView>(Resource.Id.has_errors_image);

            // Removing before adding keeps OnClick subscribed once, so a tap cannot run the
            // command twice.
            ProcedureLayout.Click -= OnClick;
            ProcedureLayout.Click += OnClick;

            this.DelayBind(() => ApplyBindings());
        }

        private void ApplyBindings()
        {
            var set = this.CreateBindingSet<ProceduresViewHolder, ProcedureItemViewModel>();

            set.Bind(this._procedureImage).For(v => v.SvgName).To(vm => vm.Image);

            set.Bind(this.ProcedureText).To(vm => vm.Title);

            set.Bind(this).For(v => v.HasConnection).To(vm => vm.HasConnection);
            set.Bind(this).For(v => v.HasErrors).To(vm => vm.HasErrors);

            // While busy, the loading layout replaces both the title and the image.
            set.Bind(this._animationLoadingLayout).For(v => v.BindVisible()).To(vm => vm.IsBusy);
            set.Bind(this.ProcedureText).For(v => v.BindHidden()).To(vm => vm.IsBusy);
            set.Bind(this._procedureImage).For(v => v.BindHidden()).To(vm => vm.IsBusy);

            set.Apply();
        }

        public void SetConnectionNoAnimation(bool hasConnection)
        {
            this._hasConnection = hasConnection;

            // Stores the field before HandleColors runs, because _isButtonEnabled reads the stored
            // fields, not the parameter.
            this._noConnectionImage.Alpha = !hasConnection ? 1 : 0;

            HandleColors();
        }

        public void SetHasErrorsNoAnimation(bool hasErrors)
        {
            this._hasErrors = hasErrors;

            this._hasErrorsImage.Alpha = hasErrors == true ? 1 : 0;
            HandleColors();
        }

        void HandleColors()
        {
            // Elevation 4 when enabled and 0 otherwise; the image and title opacity goes from 1 to
            // 0.6 in the same case.
            this.ProcedureLayout.Elevation = this._isButtonEnabled ? 4 : 0;
            this._procedureImage.Alpha = this._isButtonEnabled ? 1 : 0.6f;
            this.ProcedureText.Alpha = this._isButtonEnabled ? 1 : 0.6f;
        }

        void OnClick(object sender, EventArgs e)
        {
            (BindingAdapter as ProceduresAdapter).OnSelectedProcedure.Execute(DataContext as ProcedureItemViewModel);
        }

        void SetHasConnection(bool value)
        {
            this._hasConnection = value;

            // The alpha animates from its current value, so an interrupted change continues from
            // where it stopped.
            this._noConnectionImage.Animate().Alpha(!this._hasConnection ? 1 : 0);

            // Elevation still changes at once; only the overlay, image and title opacity animate.
            // The same rule as HandleColors, repeated with animation.
            this.ProcedureLayout.Elevation = this._isButtonEnabled ? 4 : 0;
            this._procedureImage.Animate().Alpha(this._isButtonEnabled ? 1 : 0.6f);
            this.ProcedureText.Animate().Alpha(this._isButtonEnabled ? 1 : 0.6f);
        }

        void SetHasErrors(bool value)
        {
            this._hasErrors = value;

            // Same path as SetHasConnection, but for the error overlay. The enabled state again
            // depends on both stored fields.
            this._hasErrorsImage.Animate().Alpha(this._hasErrors ? 1 : 0);

            this.ProcedureLayout.Elevation = this._isButtonEnabled ? 4 : 0;
            this._procedureImage.Animate().Alpha(this._isButtonEnabled ? 1 : 0.6f);
            this.ProcedureText.Animate().Alpha(this._isButtonEnabled ? 1 : 0.6f);
        }
    }
}
