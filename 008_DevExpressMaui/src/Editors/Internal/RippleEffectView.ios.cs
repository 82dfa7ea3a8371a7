/*
 * iOS version of a ContentView that exposes a pressed color (transparent by default) and an
 * AllowTap flag (false by default) as bindable properties, and raises Tap when SendTap is called.
 * The static constructor calls EditorsHandlersRegistrar.Init before the type is first used, and
 * the empty Init lets other code trigger that constructor.
 */
using System;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Platform;

namespace DevExpress.Maui.Editors.Internal {
	[ContentProperty("Content")]
	public class RippleEffectView : ContentView {
		public static readonly BindableProperty PressedColorProperty = BindingUtils.Instance.CreateBindableProperty((RippleEffectView x) => x.PressedColor, Colors.Transparent);
		public Color PressedColor {
			get { return (Color)GetValue(PressedColorProperty); }
			set { SetValue(PressedColorProperty, value); }
		}

		public static readonly BindableProperty AllowTapProperty = BindingUtils.Instance.CreateBindableProperty((RippleEffectView x) => x.AllowTap, false);
		public bool AllowTap {
			get { return (bool)GetValue(AllowTapProperty); }
			set { SetValue(AllowTapProperty, value); }
		}

		static RippleEffectView() {
			EditorsHandlersRegistrar.Init();
		}

		internal static void Init() { }

		public event EventHandler Tap;
		/// <summary>
		/// Raises Tap with this view as sender and empty arguments; with no subscribers nothing
		/// happens.
		/// </summary>
		internal void SendTap() {
			Tap?.Invoke(this, EventArgs.Empty);
		}
	}
}
