/*
 * Presents a form row whose inline CheckEdit mirrors a nullable IsChecked value. The base class
 * builds the editor and calls back into CreateCheckEdit, InitializeEditor, the color updates and
 * SubscribeCheckEditEvents, in that order. State flows both ways. Setting IsChecked copies it to
 * the editor in OnPropertyChanged, and the editor's CheckedChanged event writes the editor's value
 * back into IsCheckedProperty. Because the base makes the editor input-transparent, taps reach
 * ProcessTap, which moves the editor to its next state.
 */
using Microsoft.Maui.Controls.Internals;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public class FormCheckItem : FormCheckItemBase {
        /// <summary>
        /// Nullable so the indeterminate state can be stored; defaults to false and binds two-way
        /// so editor changes reach the bound source.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty = BindingUtils.Instance.CreateBindableProperty<FormCheckItem, bool?>(o => o.IsChecked, false, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty CheckedColorProperty = BindingUtils.Instance.CreateBindableProperty<FormCheckItem, Color>(o => o.CheckedColor, null, defaultBindingMode: BindingMode.OneWay);
        /// <summary>
        /// The callback updates an editor that already exists; before the view is built,
        /// InitializeEditor copies the value instead.
        /// </summary>
        public static readonly BindableProperty AllowIndeterminateInputProperty = BindingUtils.Instance.CreateBindableProperty<FormCheckItem, bool>(o => o.AllowIndeterminateInput, false, defaultBindingMode:BindingMode.OneWay, propertyChanged: (o, _, _) => ((FormCheckItem)o).UpdateAllowIndeterminateInput());

        internal static void Init() {
        }

        public FormCheckItem() : base() {
        }
        public Color CheckedColor {
            get => (Color)GetValue(CheckedColorProperty);
            set { SetValue(CheckedColorProperty, value);  }
        }
        public bool AllowIndeterminateInput {
            get => (bool)GetValue(AllowIndeterminateInputProperty);
            set => SetValue(AllowIndeterminateInputProperty, value);
        }
        public bool? IsChecked {
            get => (bool?)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }
        /// <summary>
        /// Narrows the base appearance, which CreateActualAppearance creates as a
        /// FormCheckItemActualAppearance for this type.
        /// </summary>
        public new FormCheckItemActualAppearance ActualAppearance {
            get => (FormCheckItemActualAppearance)base.ActualAppearance;
        }

        protected override BindableProperty AllowTapVirtualProperty => FormCheckItemBase.AllowTapProperty;

        /// <summary>
        /// The cast holds because CreateCheckEdit here returns a CheckEdit.
        /// </summary>
        protected override CheckEdit Editor => (CheckEdit)base.Editor;

        protected override FormItemBaseActualAppearance CreateActualAppearance() {
            return new FormCheckItemActualAppearance(this);
        }
        protected override View CreateCheckEdit() {
            return new CheckEdit();
        }
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            if(propertyName == nameof(IsChecked))
                Editor.IsChecked = IsChecked;
            else if(propertyName == nameof(CheckedColor)) {
                UpdateThumbColor();
            }
        }
        /// <summary>
        /// The next state is chosen from the editor's current value and AllowIndeterminateInput;
        /// IsChecked is not set here but follows the editor through the CheckedChanged handler.
        /// </summary>
        protected override void ProcessTap() {
            base.ProcessTap();
            Editor.IsChecked = CheckEditStateHelper.GetNextValue(Editor.IsChecked, AllowIndeterminateInput);
        }
        protected override void SubscribeCheckEditEvents() {
            Editor.CheckedChanged += OnCheckEditCheckedChanged;
        }
        /// <summary>
        /// Left empty, so ApplyAppearance only sets the checked box color for this item.
        /// </summary>
        protected override void UpdateOnColor() {
        }
        /// <summary>
        /// Takes the color from the appearance object rather than CheckedColor directly, and reruns
        /// whenever CheckedColor changes.
        /// </summary>
        protected override void UpdateThumbColor() => Editor.CheckedCheckBoxColor = ActualAppearance.EditorCheckedColor;
        protected override void InitializeEditor() {
            base.InitializeEditor();
            Editor.AllowIndeterminateInput = AllowIndeterminateInput;
            // Pins the check box to the trailing edge with no label and no indent.
            Editor.HorizontalOptions = LayoutOptions.End;
            Editor.Label = null;
            Editor.CheckBoxAlignment = TextAlignment.End;
            Editor.CheckBoxIndent = 0;
            Editor.CheckBoxPosition = CheckBoxPosition.End;
        }
        #region Event Handlers
        void UpdateAllowIndeterminateInput() {
            // Editor stays null until CreateDefaultView runs.
            if(Editor == null)
                return;
            Editor.AllowIndeterminateInput = AllowIndeterminateInput;
        }
        void OnCheckEditCheckedChanged(object sender, EventArgs e) {
            // Copies the editor's state back into IsCheckedProperty, so IsChecked and its two-way
            // binding follow user taps.
            MauiReflection.Element.SetValueFromRenderer(this, IsCheckedProperty, Editor.IsChecked);
        }
        #endregion
    }

}
