/*
 * Shows a drop-down item whose label text comes from DisplayNameConverter applied to the binding
 * context, and recomputes that text whenever the current item formatter's member name changes.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace DevExpress.Maui.Editors.Internal {
    public partial class DropDownItemView : DropDownItemViewBase {
        public DropDownItemView() {
            InitializeComponent();
        }

        void OnItemFormatterMemberNameChanged() {
            label.Text = DisplayNameConverter.Convert(BindingContext, this);
        }

        protected override void OnItemFormatterChanged(object newValue) {
            // Values that are not an ItemFormatter subscribe nothing. The handler gets the view as
            // its first argument and calls the refresh on it, and the second lambda unsubscribes
            // it from the formatter.
            if (newValue is ItemFormatter f)
                f.MemberNameChanged += new DevExpress.Data.Utils.WeakEventHandler<DropDownItemView, EventArgs, EventHandler>(this,
                    (x, _, _) => x.OnItemFormatterMemberNameChanged(), (wh, x) => ((ItemFormatter)x).MemberNameChanged -= wh.Handler,
                    wh => wh.OnEvent).Handler;
        }
    }
}
