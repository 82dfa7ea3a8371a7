/*
 * AutoCompleteEditBase is the shared base for autocomplete editors. It holds the entered text, the
 * loading state, an items source provider, and commands for text changes and submission. Callbacks
 * arriving through IAutoCompleteEditController raise the matching .NET event first and then run
 * the bound command. A new items source is handed to the collection wrapper, and in Auto progress
 * mode this also clears the loading flag. Assigning a provider links it back to this editor and
 * gives it the editor's binding context.
 */
using System;
using DevExpress.Maui.Core;
using DevExpress.Maui.Editors.Internal;
using System.Windows.Input;
using Microsoft.Maui;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DevExpress.Maui.Editors {
    public abstract class AutoCompleteEditBase : ItemsEditBase, IAutoCompleteEditController {
        static readonly BindableRegistrar<AutoCompleteEditBase> builder = BindableRegistrar.New<AutoCompleteEditBase>();
        /// <summary>
        /// Every change runs OnItemsSourceProviderChanged, which links the new provider to this
        /// editor.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProviderProperty = builder.Create(t => t.ItemsSourceProvider).WhenChanged((t) => {
            t.OnItemsSourceProviderChanged();
        }).AsProperty();

        /// <summary>
        /// Two-way by default, so typed text flows back to a bound source.
        /// </summary>
        public static readonly BindableProperty TextProperty = builder.Create(t => t.Text).WithDefaultValue(null as string).WithDefaultBinding(BindingMode.TwoWay).AsProperty();

        /// <summary>
        /// Two-way, so when OnItemsSourceChanged resets this flag in Auto mode, the reset reaches
        /// the bound source.
        /// </summary>
        public static readonly BindableProperty IsLoadingInProgressProperty = builder.Create(t => t.IsLoadingInProgress).WithDefaultValue(false).WithDefaultBinding(BindingMode.TwoWay).AsProperty();

        /// <summary>
        /// In Auto mode, a new items source clears IsLoadingInProgress; other modes leave the flag
        /// alone.
        /// </summary>
        public static readonly BindableProperty LoadingProgressModeProperty = builder.Create(t => t.LoadingProgressMode).WithDefaultValue(LoadingProgressMode.Auto).AsProperty();

        public static readonly BindableProperty WaitIndicatorColorProperty = builder.Create(t => t.WaitIndicatorColor).AsProperty();
        public static readonly BindableProperty TextChangedCommandProperty = builder.Create(t => t.TextChangedCommand).AsProperty();

        public static readonly BindableProperty SubmitCommandProperty = builder.Create(t => t.SubmitCommand).AsProperty();

        public ItemsSourceProviderBase ItemsSourceProvider { get => (ItemsSourceProviderBase)GetValue(ItemsSourceProviderProperty); set => SetValue(ItemsSourceProviderProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public bool IsLoadingInProgress { get => (bool)GetValue(IsLoadingInProgressProperty); set => SetValue(IsLoadingInProgressProperty, value); }
        public LoadingProgressMode LoadingProgressMode { get => (LoadingProgressMode)GetValue(LoadingProgressModeProperty); set => SetValue(LoadingProgressModeProperty, value); }
        public Color WaitIndicatorColor { get => (Color)GetValue(WaitIndicatorColorProperty); set => SetValue(WaitIndicatorColorProperty, value); }
        public ICommand TextChangedCommand { get => (ICommand)GetValue(TextChangedCommandProperty); set => SetValue(TextChangedCommandProperty, value); }
        public ICommand SubmitCommand { get => (ICommand)GetValue(SubmitCommandProperty); set => SetValue(SubmitCommandProperty, value); }
        
        public new AutoCompleteEditBaseActualAppearance ActualAppearance { get { return (AutoCompleteEditBaseActualAppearance)base.ActualAppearance; } }

        protected override AutoCompleteEditBaseActualAppearance CreateActualAppearance() {
            return new AutoCompleteEditBaseActualAppearance(this);
        }

        /// <summary>
        /// Explicit interface members forward controller callbacks into this class's events and
        /// commands.
        /// </summary>
        void IAutoCompleteEditController.SendTextChanged(AutoCompleteEditTextChangeReason reason) { SendTextChanged(reason); }
        /// <summary>
        /// The Submitted handlers run before SubmitCommand, and the command receives the current
        /// Text as its parameter.
        /// </summary>
        void IAutoCompleteEditController.SendQuerySubmited() {
            Submitted?.Invoke(this, EventArgs.Empty);
            ExecuteCommand(SubmitCommand, Text);
        }
        public event EventHandler<AutoCompleteEditTextChangedEventArgs> TextChanged;
        public event EventHandler Submitted;

        /// <summary>
        /// The work is wrapped in ThreadUtils.RunSafe. The wrapper receives the new source first,
        /// so the loading flag is cleared only after the collection has been swapped.
        /// </summary>
        protected override void OnItemsSourceChanged() {
            ThreadUtils.RunSafe(() => {
                CollectionWrapper.Collection = ItemsSource;
                if(LoadingProgressMode == LoadingProgressMode.Auto)
                    IsLoadingInProgress = false;
            });
        }
        /// <summary>
        /// Handlers receive the full event args. The command then receives only args.Reason, read
        /// back from the args after the handlers have run.
        /// </summary>
        protected void SendTextChanged(AutoCompleteEditTextChangeReason reason) {
            AutoCompleteEditTextChangedEventArgs args = new AutoCompleteEditTextChangedEventArgs(reason);
            TextChanged?.Invoke(this, args);
            ExecuteCommand(TextChangedCommand, args.Reason);
        }

        void OnItemsSourceProviderChanged() {
            // A null provider has nothing to link.
            if(ItemsSourceProvider == null)
                return;
            // The editor reference is set first, and then the provider inherits the current
            // BindingContext so its bindings resolve against the editor's data.
            ItemsSourceProvider.Editor = this;
            MauiReflection.BindableObject.SetInheritedBindingContext(ItemsSourceProvider, BindingContext);
        }
    }
}
