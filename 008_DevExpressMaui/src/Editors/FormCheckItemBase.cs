/*
 * Supplies the shared construction sequence for form rows that host an inline check-style editor.
 * The sealed CreateDefaultView creates the editor through the abstract factory and places it in
 * the layout. It then initializes the editor, applies its colors and subscribes to its events. As
 * a result, subclasses configure an editor that is already in place before any handler is
 * attached.
 */
using System.Linq.Expressions;
using System.ComponentModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System.Runtime.CompilerServices;
using DevExpress.Maui.Core;
using DevExpress.Maui.Core.Internal;

namespace DevExpress.Maui.Editors {
    public abstract class FormCheckItemBase : FormItemBase {
        public static readonly BindableProperty AllowTapProperty = BindingUtils.Instance.CreateBindableProperty<FormCheckItemBase, bool>(o => o.AllowTap, true, defaultBindingMode: BindingMode.OneWay);
        protected FormCheckItemBase() {
        }
        protected override BindableProperty AllowTapVirtualProperty => AllowTapProperty;
        protected override BindableProperty ShowArrowVirtualProperty => null;
        /// <summary>
        /// The private setter means only CreateDefaultView assigns it, so it is null until the
        /// default view is built.
        /// </summary>
        protected virtual View Editor { get; private set; }
        protected abstract View CreateCheckEdit();
        protected abstract void SubscribeCheckEditEvents();
        protected abstract void UpdateThumbColor();
        protected abstract void UpdateOnColor();
        protected override FormItemBaseActualAppearance CreateActualAppearance() {
            return new FormItemActualAppearance(this);
        }
        protected sealed override void CreateDefaultView() {
            base.CreateDefaultView();
            Editor = CreateCheckEdit();
            FormItemLayout.InlineContent = Editor;
            InitializeEditor();
            // Runs before subscribing, so initial color setup happens before any editor event
            // handler is attached.
            ApplyAppearance();
            SubscribeCheckEditEvents();
        }
        protected virtual void ApplyAppearance() {
            UpdateOnColor();
            UpdateThumbColor();
        }
        protected virtual void InitializeEditor() {
            // Makes the editor ignore touches so taps are handled by the row rather than the
            // editor.
            Editor.InputTransparent = true;
        }
    }
}
