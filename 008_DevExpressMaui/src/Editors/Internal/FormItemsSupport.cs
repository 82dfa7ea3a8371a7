using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace DevExpress.Maui.Core {
    /// <summary>A view model whose properties keep their values by name and tell PropertyChanged when one changes.</summary>
    public abstract class BindableBase : INotifyPropertyChanged {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public event PropertyChangedEventHandler PropertyChanged;
        protected T GetValue<T>([CallerMemberName] string propertyName = null) {
            return values.TryGetValue(propertyName, out var value) ? (T)value : default;
        }
        protected void SetValue<T>(T value, [CallerMemberName] string propertyName = null) {
            if(EqualityComparer<T>.Default.Equals(GetValue<T>(propertyName), value))
                return;
            values[propertyName] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>Where a picker page shows its buttons: in a panel at the bottom, or as the page's toolbar items.</summary>
    public enum PickerPageButtonPosition { Bottom, Title }
}

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>One part of a form item (its label, image, content): made on demand and kept in step with the item's properties.</summary>
    public interface IFormItemConnector {
        void UpdateProperty(string propertyName);
        void UpdateAll();
        void OnBindingContextChanged();
    }

    /// <summary>
    /// A form item part that the item's template property (an image or arrow template) can replace: with a template,
    /// the content of the template (or of the one a selector picks) takes the place of the default control, bound to the
    /// item's binding context and shown only while the show property (when given) is true.
    /// </summary>
    public class FormItemBaseTemplatedConnector<TDefaultControl, TOwner> : FormItemConnector<TDefaultControl, TOwner> where TDefaultControl : View, new() where TOwner : View {
        DataTemplate template;
        DataTemplate shownTemplate;
        View control;
        public FormItemBaseTemplatedConnector(TOwner owner, Action<TOwner, View> setControl, Dictionary<string, Action<TDefaultControl, TOwner>> mapper, BindableProperty templateProperty, BindableProperty showProperty = null, Action<TDefaultControl> init = null)
            : base(owner, setControl, mapper, init) {
            TemplateProperty = templateProperty;
            ShowProperty = showProperty;
            if(templateProperty != null)
                template = (DataTemplate)owner.GetValue(templateProperty);
        }
        protected BindableProperty TemplateProperty { get; }
        protected BindableProperty ShowProperty { get; }
        /// <summary>The control made from the template; null while the default control shows.</summary>
        protected View TemplatedControl { get; private set; }
        public DataTemplate Template {
            get => template;
            set {
                template = value;
                RecreateControl();
            }
        }
        public override void UpdateProperty(string propertyName) {
            if(TemplateProperty != null && propertyName == TemplateProperty.PropertyName)
                template = (DataTemplate)Owner.GetValue(TemplateProperty);
            base.UpdateProperty(propertyName);
            if(ShowProperty != null && propertyName == ShowProperty.PropertyName)
                UpdateTemplatedControlVisibility();
        }
        /// <summary>The template's content when there is a template (made anew when the template changes), else the default control when it is used, else nothing.</summary>
        public override void RecreateControl() {
            if(template == null) {
                TemplatedControl = null;
                shownTemplate = null;
                if(ShouldUseDefaultControl()) {
                    if(DefaultControl == null) {
                        DefaultControl = new TDefaultControl();
                        InitHandler?.Invoke(DefaultControl);
                        UpdateDefaultControlBindingContextChanged();
                    }
                    SetControl(DefaultControl);
                } else
                    SetControl(GetContentView());
                return;
            }
            var actual = template.SelectTemplate(GetTemplateItem(), Owner);
            if(actual != shownTemplate || TemplatedControl == null) {
                shownTemplate = actual;
                TemplatedControl = actual?.CreateContent() as View;
                UpdateTemplatedControlVisibility();
            }
            if(TemplatedControl != null)
                UpdateBindingContextForTemplatedControl();
            SetControl(TemplatedControl);
        }
        protected override bool ShouldUseDefaultControl() => template == null;
        public override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            if(TemplatedControl != null)
                UpdateBindingContextForTemplatedControl();
        }
        protected virtual void UpdateBindingContextForTemplatedControl() {
            TemplatedControl.BindingContext = Owner.BindingContext;
        }
        protected virtual object GetTemplateItem() => Owner.BindingContext;
        /// <summary>The view shown when neither a template nor the default control is used.</summary>
        protected virtual View GetContentView() => null;
        void UpdateTemplatedControlVisibility() {
            if(TemplatedControl != null && ShowProperty != null)
                TemplatedControl.IsVisible = (bool)Owner.GetValue(ShowProperty);
        }
        void SetControl(View value) {
            if(control == value)
                return;
            control = value;
            SetControlHandler(Owner, value);
        }
    }

    /// <summary>
    /// A form item part that shows a content: through the content template when there is one (bound to the content),
    /// the content itself when it is a view, else the default control (a label of the content) while there is a
    /// content. The content and template follow the item's content and template properties (when given) and may be
    /// set by the item's code.
    /// </summary>
    public class FormItemBaseContentTemplatedConnector<TDefaultControl, TOwner> : FormItemBaseTemplatedConnector<TDefaultControl, TOwner> where TDefaultControl : View, new() where TOwner : View {
        object content;
        public FormItemBaseContentTemplatedConnector(TOwner owner, Action<TOwner, View> setControl, Dictionary<string, Action<TDefaultControl, TOwner>> mapper, BindableProperty templateProperty, BindableProperty contentProperty, BindableProperty showProperty = null, Action<TDefaultControl> init = null)
            : base(owner, setControl, mapper, templateProperty, showProperty, init) {
            ContentProperty = contentProperty;
            if(contentProperty != null)
                content = owner.GetValue(contentProperty);
        }
        protected BindableProperty ContentProperty { get; }
        public object Content {
            get => content;
            set {
                content = value;
                UpdateAll();
                if(TemplatedControl != null)
                    UpdateBindingContextForTemplatedControl();
            }
        }
        public override void UpdateProperty(string propertyName) {
            if(ContentProperty != null && propertyName == ContentProperty.PropertyName) {
                Content = Owner.GetValue(ContentProperty);
                return;
            }
            base.UpdateProperty(propertyName);
        }
        protected override bool ShouldUseDefaultControl() => base.ShouldUseDefaultControl() && content != null && content is not View;
        protected override View GetContentView() => content as View;
        protected override object GetTemplateItem() => content;
        protected override void UpdateBindingContextForTemplatedControl() {
            TemplatedControl.BindingContext = content;
        }
    }

    /// <summary>
    /// The row of a form item: title and detail labels, an image before them, an arrow after them, the inline content
    /// beside the title, the content under the detail and the separator line at the bottom, laid out by
    /// CellViewLayoutManager.
    /// </summary>
    class FormItemLayout : FormItemLayoutBase {
        readonly BoxView separator = new BoxView();
        public FormItemLayout() {
            UpdateView(nameof(Separator), separator);
        }
        public View ImageContent { get => GetView(nameof(ImageContent)); set => UpdateView(nameof(ImageContent), value); }
        public Label TextLabel { get => (Label)GetView(nameof(TextLabel)); set => UpdateView(nameof(TextLabel), value); }
        public Label DetailLabel { get => (Label)GetView(nameof(DetailLabel)); set => UpdateView(nameof(DetailLabel), value); }
        public View ArrowContent { get => GetView(nameof(ArrowContent)); set => UpdateView(nameof(ArrowContent), value); }
        public View InlineContent { get => GetView(nameof(InlineContent)); set => UpdateView(nameof(InlineContent), value); }
        public View Content { get => GetView(nameof(Content)); set => UpdateView(nameof(Content), value); }
        public View Separator => separator;
        public double HorizontalIndent { get; set; }
        public double VerticalIndent { get; set; }
        public double TextDetailOverlap { get; set; }
        public bool ImageAlignToText { get; set; }
        public bool ArrowAlignToText { get; set; }
        public Color SeparatorColor { get => separator.Color; set => separator.Color = value; }
        public double SeparatorThickness { get => separator.HeightRequest; set => separator.HeightRequest = value; }
        public Thickness SeparatorMargin { get => separator.Margin; set => separator.Margin = value; }
        public bool ShowSeparator { get => separator.IsVisible; set => separator.IsVisible = value; }
        protected override ILayoutManager CreateLayoutManager() => new CellViewLayoutManager(this);
    }

    /// <summary>
    /// Stacks a picker container's parts: the title view, the header (search panel), the content (the list), which
    /// takes the height left, and the footer (buttons), inside the layout's padding.
    /// </summary>
    class PickerContainerContentLayoutManager : LayoutManager {
        public PickerContainerContentLayoutManager(PickerContainerContentLayout layout) : base(layout) { }
        PickerContainerContentLayout ContentLayout => (PickerContainerContentLayout)Layout;
        IEnumerable<IView> Parts() {
            foreach(var view in new View[] { ContentLayout.TitleView, ContentLayout.Header, ContentLayout.Content, ContentLayout.Footer })
                if(view != null && view.IsVisible)
                    yield return view;
        }
        public override Size Measure(double widthConstraint, double heightConstraint) {
            var padding = Layout.Padding;
            double width = 0, height = 0;
            foreach(var part in Parts()) {
                var size = part.Measure(widthConstraint - padding.HorizontalThickness, double.PositiveInfinity);
                width = Math.Max(width, size.Width);
                height += size.Height;
            }
            var result = new Size(width + padding.HorizontalThickness, height + padding.VerticalThickness);
            result.Width = ResolveConstraints(widthConstraint, Layout.Width, result.Width, Layout.MinimumWidth, Layout.MaximumWidth);
            result.Height = ResolveConstraints(heightConstraint, Layout.Height, result.Height, Layout.MinimumHeight, Layout.MaximumHeight);
            return result;
        }
        public override Size ArrangeChildren(Rect bounds) {
            var padding = Layout.Padding;
            double x = bounds.X + padding.Left, y = bounds.Y + padding.Top, width = bounds.Width - padding.HorizontalThickness;
            double others = 0;
            foreach(var part in Parts())
                if(part != ContentLayout.Content)
                    others += part.DesiredSize.Height;
            foreach(var part in Parts()) {
                double height = part == ContentLayout.Content ? Math.Max(0, bounds.Height - padding.VerticalThickness - others) : part.DesiredSize.Height;
                part.Arrange(new Rect(x, y, width, height));
                y += height;
            }
            return bounds.Size;
        }
    }
}

namespace DevExpress.Maui.Editors.Internal {
    static class WindowUtility {
        public static bool IsNullOrEmpty<T>(IEnumerable<T> items) => items == null || !items.GetEnumerator().MoveNext();
    }

    static class DataTemplateExtensions {
        /// <summary>The template a selector picks for the item, or the template itself; null for no template.</summary>
        public static DataTemplate SelectTemplate(this DataTemplate template, object item, BindableObject container)
            => template is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : template;
    }
}
