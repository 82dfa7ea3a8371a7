/*
 * The base class for a swipe action element. It holds a bindable command, command parameter,
 * background color and size, and it owns an appearance object created with itself as owner. DoTap
 * runs the action: it first executes the command when one is set and accepts the parameter. It
 * then raises Tap with the item's handle and data, so Tap fires whether or not the command ran.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.CollectionView {
	public abstract class SwipeItemBase : VisualElement, IAppearanceOwner {
		public static readonly BindableProperty CommandProperty =
			BindingUtils.Instance.CreateBindableProperty<SwipeItemBase,ICommand>(o => o.Command, null);
		public static readonly BindableProperty CommandParameterProperty =
			BindingUtils.Instance.CreateBindableProperty<SwipeItemBase, object>(o => o.CommandParameter, null);
		public static readonly BindableProperty BackgroundColorProperty =
			BindingUtils.Instance.CreateBindableProperty<SwipeItemBase, Color>(o => o.BackgroundColor, DXColor.Default);
		public static readonly BindableProperty SizeProperty =
			BindingUtils.Instance.CreateBindableProperty<SwipeItemBase, double>(o => o.Size, 0d);

		public SwipeItemActualAppearance ActualAppearance { get; }

		protected SwipeItemBase() {
			// The appearance object receives this element as its owner at construction and is
			// never replaced.
			ActualAppearance = new SwipeItemActualAppearance(this);
		}

		public object CommandParameter {
			get { return GetValue(CommandParameterProperty); }
			set { SetValue(CommandParameterProperty, value); }
		}
		public ICommand Command {
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}
		public Color BackgroundColor {
			get { return (Color)GetValue(BackgroundColorProperty); }
			set { SetValue(BackgroundColorProperty, value); }
		}
		public double Size {
			get { return (double)GetValue(SizeProperty); }
			set { SetValue(SizeProperty, value); }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("Use Tap instead.")]
		public event EventHandler<SwipeItemTapEventArgs> Invoked {
			add { Tap += value; }
			remove { Tap -= value; }
		}
		public event EventHandler<SwipeItemTapEventArgs> Tap;

		internal void DoTap(int itemHandle, object item) {
			// A CommandParameter that was explicitly set wins, even if it is null. Otherwise the
			// tapped data item is used. For example, with the parameter unset and item X tapped,
			// the call is Execute(X).
			object parameter = IsSet(CommandParameterProperty) ? CommandParameter : item;
			if(Command != null && Command.CanExecute(parameter))
				Command.Execute(parameter);
			Tap?.Invoke(this, new SwipeItemTapEventArgs(itemHandle, item));
		}

		/// <summary>
		/// Appearance changes trigger no work in this class.
		/// </summary>
		void IAppearanceOwner.OnAppearanceChanged(bool isThemeChanged) { }
		bool IAppearanceOwner.IsLoaded => IsLoaded;
	}
}
