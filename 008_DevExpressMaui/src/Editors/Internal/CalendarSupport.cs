using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using DevExpress.Maui.Controls.Android.Internal;
using DevExpress.Maui.Core.Android.Internal;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using AView = Android.Views.View;

namespace DevExpress.Maui.Editors.Internal {
    /// <summary>What the calendar asks of its native view: redraw its cells, or lay them out anew.</summary>
    interface IDXCalendarNative {
        void Update();
        void Rebuild();
    }

    /// <summary>
    /// Base of the calendar's cell view providers: a cell is the native view of the cell template's content, bound to
    /// the cell's data; with no template it is a text view drawn from the calendar's cell view info (text, font, colours,
    /// padding; the ellipse colour of a selected or today cell, as a circle where IsCircle). A disabled cell's view is not
    /// enabled, so the native picker does not take taps on it.
    /// </summary>
    abstract class CellViewProvider<TViewInfo, TData> : Java.Lang.Object where TViewInfo : CellViewInfo where TData : DisplayData {
        /// <summary>The templated cells: their MAUI view and the template it came from.</summary>
        readonly Dictionary<AView, (View View, DataTemplate Template)> templatedCells = new Dictionary<AView, (View, DataTemplate)>();
        protected CellViewProvider(Context context, DXCalendar calendar) {
            Context = context;
            Calendar = calendar;
        }
        protected Context Context { get; }
        protected DXCalendar Calendar { get; }
        protected abstract DataTemplate DataTemplate { get; }
        protected virtual bool IsCircle => false;
        protected abstract TViewInfo GetCellViewInfo(TData cellDataContext);
        protected virtual bool IsViewVisible(TData cellDataContext) => true;

        DataTemplate SelectTemplate(TData data) {
            var template = DataTemplate;
            while(template is DataTemplateSelector selector)
                template = selector.SelectTemplate(data, Calendar);
            return template;
        }
        /// <summary>
        /// Whether a cell view can show the given data: a text view while there is no template, else a view of the same
        /// template (the data is created only when a selector has to choose it).
        /// </summary>
        protected bool CheckViewCore(AView view, Func<TData> getBindingContext) {
            if(!templatedCells.TryGetValue(view, out var cell))
                return DataTemplate == null && view is TextView;
            return cell.Template == (DataTemplate is DataTemplateSelector ? SelectTemplate(getBindingContext()) : DataTemplate);
        }
        protected AView RequestCore(TData bindingContext) {
            var template = SelectTemplate(bindingContext);
            if(template == null) {
                var textView = new TextView(Context);
                ApplyViewInfo(textView, bindingContext);
                return textView;
            }
            var content = template.CreateContent();
            var view = content is ViewCell viewCell ? viewCell.View : (View)content;
            view.BindingContext = bindingContext;
            view.Parent = Calendar;
            var nativeView = (AView)view.ToHandler(ViewHelper.GetMauiContext(Calendar)).PlatformView;
            nativeView.Enabled = !bindingContext.IsDisabled;
            templatedCells[nativeView] = (view, template);
            return nativeView;
        }
        protected void UpdateCore(AView view, TData bindingContext) {
            if(templatedCells.TryGetValue(view, out var cell)) {
                cell.View.BindingContext = bindingContext;
                view.Enabled = !bindingContext.IsDisabled;
            } else if(view is TextView textView)
                ApplyViewInfo(textView, bindingContext);
        }
        void ApplyViewInfo(TextView view, TData data) {
            var viewInfo = GetCellViewInfo(data);
            view.Text = viewInfo.DisplayText;
            view.Enabled = !data.IsDisabled;
            var font = FontBuilder.CreateFont(viewInfo.FontAttributes, viewInfo.FontFamily, viewInfo.FontSize);
            view.Typeface = font.ConvertToTypeface(Calendar);
            view.TextSize = font.GetSize();
            view.SetTextColor(viewInfo.TextColor.ToAndroidColor());
            view.TextAlignment = global::Android.Views.TextAlignment.Center;
            var padding = viewInfo.Padding;
            view.SetPadding((int)Context.DXToPixels(padding.Left), (int)Context.DXToPixels(padding.Top), (int)Context.DXToPixels(padding.Right), (int)Context.DXToPixels(padding.Bottom));
            if(viewInfo is SelectableCellViewInfo { EllipseBackgroundColor: not null } selectable) {
                var ellipse = new GradientDrawable();
                ellipse.SetColor(selectable.EllipseBackgroundColor.ToAndroidColor());
                if(IsCircle) {
                    float radius = Context.DXToPixels(Calendar.ActualAppearance.CellMinSize) / 2;
                    ellipse.SetCornerRadii(new[] { radius, radius, radius, radius, radius, radius, radius, radius });
                }
                view.Background = ellipse;
            } else
                view.SetBackgroundColor(viewInfo.BackgroundColor.ToAndroidColor());
        }
        protected override void Dispose(bool disposing) {
            foreach(var cell in templatedCells.Values) {
                cell.View.Handler?.DisconnectHandler();
                cell.View.Parent = null;
            }
            templatedCells.Clear();
            base.Dispose(disposing);
        }
    }
}
