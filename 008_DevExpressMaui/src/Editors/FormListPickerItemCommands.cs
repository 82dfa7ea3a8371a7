/*
 * Bindable holder for picker item commands. Show and Clear are read-only bindable properties that
 * only code inside the assembly can set, through their keys. Close is a plain internal property
 * without change notification. The list picker subclass adds nothing to it.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Maui.Core.Internal;
using Microsoft.Maui.Controls;

namespace DevExpress.Maui.Editors {
    public class FormPickerItemBaseCommands : BindableObject {
        internal static void Init() { }
        /// <summary>
        /// A read-only key with default null. Bindings outside the assembly can read Show and Clear
        /// but never assign them.
        /// </summary>
        static readonly BindablePropertyKey ShowPropertyKey = BindingUtils.Instance.CreateBindablePropertyReadOnly<FormPickerItemBaseCommands, ICommand>(o => o.Show, null);
        static readonly BindablePropertyKey ClearPropertyKey = BindingUtils.Instance.CreateBindablePropertyReadOnly<FormPickerItemBaseCommands, ICommand>(o => o.Clear, null);
        public static readonly BindableProperty ShowProperty = ShowPropertyKey.BindableProperty;
        public static readonly BindableProperty ClearProperty = ClearPropertyKey.BindableProperty;
        public ICommand Show {
            get { return (ICommand)GetValue(ShowProperty); }
            internal set { SetValue(ShowPropertyKey, value); }
        }        
        public ICommand Clear {
            get { return (ICommand)GetValue(ClearProperty); }
            internal set { SetValue(ClearPropertyKey, value); }
        }        
        /// <summary>
        /// Not bindable, so assigning it raises no property change.
        /// </summary>
        internal ICommand Close { get; set; }
    }
    public class FormListPickerItemCommands : FormPickerItemBaseCommands { }
}
