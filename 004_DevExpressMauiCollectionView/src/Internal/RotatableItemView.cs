/*
 * A content view that can show its content turned a quarter-turn counterclockwise, so it reads
 * bottom to top. In vertical mode, measuring and child layout swap width and height, so the
 * content is laid out in its unrotated shape; rotating it about its top-left corner and shifting
 * it down by the view's height then puts it back inside the view's bounds. Assigning
 * RotatableContent also makes it the view's Content.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
namespace DevExpress.Maui.CollectionView.Internal {
    public class RotatableItemView : ContentView {
        /// <summary>
        /// The trailing delegates call OnIsVerticalChanged and OnRotatableContentChanged with the
        /// old and new values.
        /// </summary>
        public static readonly BindableProperty IsVerticalProperty = BindingUtils.Instance.CreateBindableProperty<RotatableItemView, bool>((RotatableItemView o) => o.IsVertical, false, BindingMode.OneWay, null, (x, oldValue, newValue) => (x as RotatableItemView).OnIsVerticalChanged((bool)oldValue, (bool)newValue));
        public static readonly BindableProperty RotatableContentProperty = BindingUtils.Instance.CreateBindableProperty<RotatableItemView, View>((RotatableItemView o) => o.RotatableContent, null, BindingMode.OneWay, null, (x, oldValue, newValue) => (x as RotatableItemView).OnRotatableContentChanged(oldValue as View, newValue as View));
        internal static void Init() { }
        public bool IsVertical {
            get { return (bool)GetValue(IsVerticalProperty); }
            set { SetValue(IsVerticalProperty, value); }
        }
        public View RotatableContent {
            get { return (View)GetValue(RotatableContentProperty); }
            set { SetValue(RotatableContentProperty, value); }
        }
        /// <summary>
        /// Measures with the constraints swapped and swaps the result back: 50 wide by 200 high is
        /// measured as 200 by 50, and a 180 by 40 answer is reported as 40 by 180.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint) {
            if (IsVertical) {
                var size = base.OnMeasure(heightConstraint, widthConstraint).Request;
                return new SizeRequest(new Microsoft.Maui.Graphics.Size(size.Height, size.Width));
            }
            return base.OnMeasure(widthConstraint, heightConstraint);
        }
        protected override void LayoutChildren(double x, double y, double width, double height) {
            if (IsVertical) {
                base.LayoutChildren(x, y, height, width);
                return;
            }
            base.LayoutChildren(x, y, width, height);
        }
        /// <summary>
        /// Re-applies the downward shift with the newly allocated height, since Update used
        /// whatever Height was current when it ran.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height) {
            base.OnSizeAllocated(width, height);
            if (this.RotatableContent != null)
                this.RotatableContent.TranslationY = IsVertical ? height : 0;
        }
        void OnIsVerticalChanged(bool oldValue, bool newValue) {
            Update();
        }
        void OnRotatableContentChanged(View oldValue, View newValue) {
            base.Content = RotatableContent;
            Update();
        }
        void Update() {
            if (RotatableContent == null)
                return;
            if (IsVertical) {
                // Turning -90 degrees about the top-left corner lifts the content above the top
                // edge; translating it down by Height brings it back into view.
                RotatableContent.Rotation = -90;
                RotatableContent.AnchorX = 0;
                RotatableContent.AnchorY = 0;
                RotatableContent.TranslationY = this.Height;
            } else {
                RotatableContent.Rotation = 0;
                RotatableContent.AnchorX = 0.5;
                RotatableContent.AnchorY = 0.5;
                RotatableContent.TranslationY = 0;
            }
        }
    }
}
