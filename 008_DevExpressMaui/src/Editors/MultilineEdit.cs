/*
 * A multiline text editor that adds three bindable properties to the shared text-editor base:
 * autofill content type, minimum line count and maximum line count, with defaults None, 1 and
 * int.MaxValue. The constructor resets the return key type for each new instance. The appearance
 * object comes from CreateActualAppearance, and the ActualAppearance property exposes it as the
 * multiline-specific type.
 */
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using System.ComponentModel;

namespace DevExpress.Maui.Editors
{
    public class MultilineEdit : TextEditBase
    {
        public static readonly BindableProperty AutofillContentTypeProperty = BindingUtils.Instance.CreateBindableProperty((MultilineEdit t) => t.AutofillContentType, AutofillContentType.None);
        public static readonly BindableProperty MinLineCountProperty = BindingUtils.Instance.CreateBindableProperty((MultilineEdit t) => t.MinLineCount, 1);
        /// <summary>
        /// The int.MaxValue default leaves the line count effectively unbounded until a caller sets
        /// a limit.
        /// </summary>
        public static readonly BindableProperty MaxLineCountProperty = BindingUtils.Instance.CreateBindableProperty((MultilineEdit t) => t.MaxLineCount, int.MaxValue);


        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void Init() { }
        public MultilineEdit() : base()
        {
            // This is written through the renderer-side setter instead of SetValue, so every new
            // editor starts with the Default return key instead of the base value.
            MauiReflection.Element.SetValueFromRenderer(this, ReturnTypeProperty, Microsoft.Maui.ReturnType.Default);
        }
        public AutofillContentType AutofillContentType
        {
            get { return (AutofillContentType)GetValue(AutofillContentTypeProperty); }
            set { SetValue(AutofillContentTypeProperty, value); }
        }
        public int MinLineCount
        {
            get { return (int)GetValue(MinLineCountProperty); }
            set { SetValue(MinLineCountProperty, value); }
        }
        public int MaxLineCount
        {
            get { return (int)GetValue(MaxLineCountProperty); }
            set { SetValue(MaxLineCountProperty, value); }
        }
        /// <summary>
        /// The cast relies on the base appearance being the MultilineEditActualAppearance instance
        /// built by CreateActualAppearance below.
        /// </summary>
        public new MultilineEditActualAppearance ActualAppearance { get { return (MultilineEditActualAppearance)base.ActualAppearance; } }
        protected override EditBaseActualAppearance CreateActualAppearance() { return new MultilineEditActualAppearance(this); }
    }
}
