/*
 * A form item whose editor is a MAUI Switch, kept in step with the item's IsToggled property in
 * both directions. Property changes are pushed to the Switch, and the Switch's Toggled event or a
 * tap on the item writes the value back through SetValueFromRenderer. ThumbColor and OnColor
 * changes are applied from ActualAppearance rather than read from the properties directly.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DevExpress.Maui.Core.Internal;
using DevExpress.Maui.Editors.Internal;
namespace DevExpress.Maui.Editors {
	public class FormSwitchItem : FormCheckItemBase {
		/// <summary>
		/// The body is empty; Initializer calls it along with the other editors' Init methods.
		/// </summary>
		internal static void Init() {
		}
		public FormSwitchItem() {
		}
		public bool IsToggled {
			get { return (bool)GetValue(IsToggledProperty); }
			set { SetValue(IsToggledProperty, value); }
		}
		public Microsoft.Maui.Graphics.Color ThumbColor {
			get { return (Microsoft.Maui.Graphics.Color)GetValue(ThumbColorProperty); }
			set { SetValue(ThumbColorProperty, value); }
		}
		public Microsoft.Maui.Graphics.Color OnColor {
			get { return (Microsoft.Maui.Graphics.Color)GetValue(OnColorProperty); }
			set { SetValue(OnColorProperty, value); }
		}
		public FormSwitchItemActualAppearance ActualAppearance { get { return (FormSwitchItemActualAppearance)base.ActualAppearance; } }
		protected override BindableProperty AllowTapVirtualProperty { get { return AllowTapProperty; } }
		protected override Switch Editor { get { return (Switch)base.Editor; } }
		protected override FormItemBaseActualAppearance CreateActualAppearance() {
			return new FormSwitchItemActualAppearance(this);
		}
		protected override View CreateCheckEdit() {
			return new Switch();
		}
		protected override void OnPropertyChanged(string propertyName = null) {
			base.OnPropertyChanged(propertyName);
			if(propertyName == nameof(IsToggled)) {
				// Setting the Switch to the value it already has does not raise Toggled again, so
				// the two-way sync does not loop.
				Editor.IsToggled = IsToggled;
				return;
			}
			if(propertyName == nameof(ThumbColor)) {
				UpdateThumbColor();
				return;
			}
			if(propertyName == nameof(OnColor)) {
				UpdateOnColor();
				return;
			}
		}
		protected override void ProcessTap() {
			base.ProcessTap();
			// Flips the item's value from the Switch's current state; the property change then
			// pushes the new value to the Switch.
			MauiReflection.Element.SetValueFromRenderer(this, IsToggledProperty, !Editor.IsToggled);
		}
		protected override void SubscribeCheckEditEvents() {
			Editor.Toggled += OnCheckEditCheckedChanged;
		}
		protected override void ApplyAppearance() {
			// Fixed layout: 24 high, no margin and vertically centered, after which both colors
			// are applied.
			Editor.HeightRequest = 24;
			Editor.Margin = new Thickness(0, 0, 0, 0);
			Editor.VerticalOptions = LayoutOptions.Center;
			UpdateOnColor();
			UpdateThumbColor();
		}
		protected override void UpdateOnColor() {
			Editor.OnColor = ActualAppearance.OnColor;
		}
		protected override void UpdateThumbColor() {
			Editor.ThumbColor = ActualAppearance.ThumbColor;
		}
		void OnCheckEditCheckedChanged(object sender, EventArgs e) {
			MauiReflection.Element.SetValueFromRenderer(this, IsToggledProperty, Editor.IsToggled);
		}
		/// <summary>
		/// Two-way by default and false at start, so toggles flow back to a bound source.
		/// </summary>
		public static readonly BindableProperty IsToggledProperty = BindingUtils.Instance.CreateBindableProperty<FormSwitchItem, bool>(o => o.IsToggled, false, defaultBindingMode: BindingMode.TwoWay);
		/// <summary>
		/// Both color properties default to null and bind one way.
		/// </summary>
		public static readonly BindableProperty ThumbColorProperty = BindingUtils.Instance.CreateBindableProperty<FormSwitchItem, Microsoft.Maui.Graphics.Color>(o => o.ThumbColor, null, defaultBindingMode: BindingMode.OneWay);
		public static readonly BindableProperty OnColorProperty = BindingUtils.Instance.CreateBindableProperty<FormSwitchItem, Microsoft.Maui.Graphics.Color>(o => o.OnColor, null, defaultBindingMode: BindingMode.OneWay);
	}
}
