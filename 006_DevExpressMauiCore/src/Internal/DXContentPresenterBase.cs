using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Core {
    /// <summary>
    /// Shows ContentInternal: through ContentTemplateInternal when one is set, as itself when it
    /// is a view, else as the text of a default label.
    /// </summary>
    public abstract class DXContentPresenterBase : ContentView {
        object contentInternal;
        DataTemplate contentTemplateInternal;

        protected Label DefaultLabel { get; private set; }

        protected object ContentInternal {
            get => contentInternal;
            set { contentInternal = value; UpdatePresentedView(); }
        }
        protected DataTemplate ContentTemplateInternal {
            get => contentTemplateInternal;
            set { contentTemplateInternal = value; UpdatePresentedView(); }
        }

        /// <summary>What is shown: the content itself, unless a presenter shows something else for it.</summary>
        internal virtual object ActualContent => contentInternal;
        internal virtual Thickness GetDefaultPadding() => new Thickness(0);
        protected virtual void UpdateDefaultLabelAppearance() { }

        void UpdatePresentedView() {
            var template = contentTemplateInternal is DataTemplateSelector selector ? selector.SelectTemplate(ActualContent, this) : contentTemplateInternal;
            if(template != null) {
                DefaultLabel = null;
                var view = (View)template.CreateContent();
                view.BindingContext = ActualContent;
                base.Content = view;
            } else if(ActualContent is View content) {
                DefaultLabel = null;
                base.Content = content;
            } else {
                DefaultLabel ??= new Label();
                DefaultLabel.Text = ActualContent?.ToString();
                DefaultLabel.Padding = GetDefaultPadding();
                UpdateDefaultLabelAppearance();
                base.Content = DefaultLabel;
            }
        }
    }

    /// <summary>The view model a filtering form is bound to.</summary>
    public partial class FilteringUIFormViewModel { }
}
