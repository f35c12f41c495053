/*
 * Styles a Material button entirely in code. Each time Type or Size is set, ApplyStyle builds a
 * fresh rounded background and resets the text colour, text size and minimum height. Nothing from
 * an earlier style is left behind. Enabled also dims the button. The click handler wired in
 * Initialize is the only path that runs Command.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using FFImageLoading.Extensions;
using Gardaria.Employee.Forms.Controls.Material.Base;
using Gardaria.Employee.Forms.Controls.Material.Enums;

namespace Gardaria.Employee.Droid.Controls.Buttons
{
    /// <summary>
    /// The app's native Material button. <see cref="Type"/> picks its colours (Principal is the
    /// yellow call to action, Primary dark, Secondary outlined, Ghost text only) and
    /// <see cref="Size"/> its height and text size. A tap runs <see cref="Command"/> with
    /// <see cref="CommandParameter"/> when the command can run. From a layout the button is a
    /// Principal of size M.
    /// </summary>
    public class MaterialButton : Google.Android.Material.Button.MaterialButton
    {
        private const string YellowColor = "#FFCC00";
        private const string DarkColor = "#333333";
        private const float DisabledAlpha = 0.5f;

        /// <summary>
        /// These defaults apply when the button comes from a layout through the attrs constructor.
        /// </summary>
        private MaterialButtonType _type = MaterialButtonType.Principal;
        private MaterialButtonSize _size = MaterialButtonSize.M;

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        public MaterialButtonType Type
        {
            get => _type;
            set
            {
                // The whole style is rebuilt even when the new value equals the old one.
                _type = value;
                ApplyStyle();
            }
        }

        public MaterialButtonSize Size
        {
            get => _size;
            set
            {
                _size = value;
                ApplyStyle();
            }
        }

        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                // A disabled button is drawn at 0.5 alpha. An Alpha set elsewhere is overwritten
                // the next time Enabled is set.
                Alpha = value ? 1f : DisabledAlpha;
            }
        }

        public MaterialButton(Context context, MaterialButtonType type, MaterialButtonSize size) : base(context)
        {
            // The fields are set directly instead of through Type and Size, so ApplyStyle runs
            // only once, from Initialize.
            _type = type;
            _size = size;
            Initialize();
        }

        public MaterialButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        protected MaterialButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void Initialize()
        {
            // Keeps the text in the case it was given instead of the button's default capitals.
            SetAllCaps(false);
            Click += OnButtonClick;
            ApplyStyle();
        }

        private void ApplyStyle()
        {
            // A new drawable is made on every call, with 4 dp corners.
            var background = new GradientDrawable();
            background.SetCornerRadius(4.DpToPixels());

            switch (_type)
            {
                case MaterialButtonType.Primary:
                    background.SetColor(Color.ParseColor(DarkColor));
                    SetTextColor(Color.White);
                    break;
                case MaterialButtonType.Secondary:
                    background.SetColor(Color.White);
                    background.SetStroke(1.DpToPixels(), Color.ParseColor(DarkColor));
                    SetTextColor(Color.ParseColor(DarkColor));
                    break;
                case MaterialButtonType.Ghost:
                    background.SetColor(Color.Transparent);
                    SetTextColor(Color.ParseColor(DarkColor));
                    break;
                // Principal, and any value not listed above, gets the yellow fill with dark text.
                default:
                    background.SetColor(Color.ParseColor(YellowColor));
                    SetTextColor(Color.ParseColor(DarkColor));
                    break;
            }

            Background = background;

            // Minimum heights are S 36 dp, M 48 dp and L 56 dp. Text sizes come from
            // MaterialButtonTextSize and are in sp. Any value not listed falls to M.
            switch (_size)
            {
                case MaterialButtonSize.S:
                    SetTextSize(ComplexUnitType.Sp, MaterialButtonTextSize.S);
                    SetMinimumHeight(36.DpToPixels());
                    break;
                case MaterialButtonSize.L:
                    SetTextSize(ComplexUnitType.Sp, MaterialButtonTextSize.L);
                    SetMinimumHeight(56.DpToPixels());
                    break;
                default:
                    SetTextSize(ComplexUnitType.Sp, MaterialButtonTextSize.M);
                    SetMinimumHeight(48.DpToPixels());
                    break;
            }
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            // CanExecute and Execute both receive the same CommandParameter, read when the tap
            // happens.
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}
