using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.Maui.Graphics;
using System.Runtime.CompilerServices;

namespace DevExpress.Maui.Editors
{
    /// <summary>
    /// Base for calendar cell styling. Every property raises the appearance change notification, so
    /// a cell restyles when any one of them is set.
    /// </summary>
    public abstract class CalendarCellAppearance : AppearanceBase
    {
        /// <summary>
        /// A single registrar is shared by all properties, so each bindable property is registered
        /// on CalendarCellAppearance, not on subclasses.
        /// </summary>
        static readonly BindableRegistrar<CalendarCellAppearance> registrar = BindableRegistrar.New<CalendarCellAppearance>();
        ///  <summary>Identifies the <see cref="CalendarCellAppearance.BackgroundColor"/> Bindable property.</summary>
        public static readonly BindableProperty BackgroundColorProperty = registrar.Create(It => It.BackgroundColor).WhenChanged(AppearanceBase.RaiseChanged).AsProperty();
        ///  <summary>
        ///  Gets or sets the background color.
        /// </summary>
        public Microsoft.Maui.Graphics.Color BackgroundColor { get => (Microsoft.Maui.Graphics.Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        ///  <summary>Identifies the <see cref="CalendarCellAppearance.TextColor"/> Bindable property.</summary>
        public static readonly BindableProperty TextColorProperty = registrar.Create(It => It.TextColor).WhenChanged(AppearanceBase.RaiseChanged).AsProperty();
        ///  <summary>
        ///  Gets or sets the text color.
        /// </summary>
        public Microsoft.Maui.Graphics.Color TextColor { get => (Microsoft.Maui.Graphics.Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        ///  <summary>Identifies the <see cref="CalendarCellAppearance.FontFamily"/> Bindable property.</summary>
        public static readonly BindableProperty FontFamilyProperty = registrar.Create(It => It.FontFamily).WhenChanged(AppearanceBase.RaiseChanged).AsProperty();
        ///  <summary>
        ///  Gets or sets the font family.
        /// </summary>
        /// <value>
        ///  A string that specifies the font family used.
        /// </value>
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        ///  <summary>Identifies the <see cref="CalendarCellAppearance.FontSize"/> Bindable property.</summary>
        public static readonly BindableProperty FontSizeProperty = registrar.Create(It => It.FontSize).WhenChanged(AppearanceBase.RaiseChanged).AsProperty();
        ///  <summary>
        ///  Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        ///  <summary>Identifies the <see cref="CalendarCellAppearance.FontAttributes"/> Bindable property.</summary>
        public static readonly BindableProperty FontAttributesProperty = registrar.Create(It => It.FontAttributes).WhenChanged(AppearanceBase.RaiseChanged).AsProperty();
        ///  <summary>
        ///  Gets or sets the style of the font.
        /// </summary>
        /// <value>One of the <see cref="Microsoft.Maui.Controls.FontAttributes">Microsoft.Maui.Controls.FontAttributes</see> values.</value>
        public Microsoft.Maui.Controls.FontAttributes FontAttributes { get => (Microsoft.Maui.Controls.FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
        /// <summary>
        /// The constructor is protected, so only concrete cell kinds such as day-of-week cells can
        /// be created.
        /// </summary>
        protected CalendarCellAppearance() { }
    }
    /// <summary>
    /// Concrete appearance for day-of-week header cells. It adds nothing, so it gives them a type
    /// separate from other cell appearances.
    /// </summary>
    public class CalendarDayOfWeekCellAppearance : CalendarCellAppearance
    {
        public CalendarDayOfWeekCellAppearance() : base() { }
    }
}
