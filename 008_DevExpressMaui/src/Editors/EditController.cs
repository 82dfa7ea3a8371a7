using System;
using Microsoft.Maui.Controls;
using DevExpress.Maui.Editors.Internal;

namespace DevExpress.Maui.Editors {
    /// <summary>The icons of an editor, as its icon notifications name them.</summary>
    enum IconType {
        Start,
        End,
        Error,
        Clear,
        ShowPassword,
        HidePassword,
        IncValue,
        DecValue,
        DropDown,
        Submit,
    }

    /// <summary>What an editor's handler asks of the editor: icon handlers, icon clicks and the end of editing.</summary>
    interface IEditController : IElementController {
        bool HasStartIconClickedHandler { get; }
        bool HasEndIconClickedHandler { get; }
        bool HasErrorIconClickedHandler { get; }
        bool HasClearIconClickedHandler { get; }
        void SendStartIconClicked();
        void SendEndIconClicked();
        void SendErrorIconClicked();
        bool SendClearIconClicked();
        void SendCompleted();
        event EventHandler<IconClickedEventArgs> IconClickedHandlerChanged;
        event EventHandler<IconPropertyChangedArgs> IconPropertyChanged;
    }

    /// <summary>What the numeric editor's handler asks of it besides: its up and down icon taps; true when a handler took the tap.</summary>
    interface INumericEditController : IEditController {
        bool SendUpIconClicked();
        bool SendDownIconClicked();
    }

    /// <summary>A property of one icon's image source changed.</summary>
    class IconPropertyChangedArgs : EventArgs {
        public IconPropertyChangedArgs(IconType iconType, string propertyName) {
            IconType = iconType;
            PropertyName = propertyName;
        }
        public IconType IconType { get; }
        public string PropertyName { get; }
    }

    /// <summary>The layout of an editor's native view, as the editor's handler hands it over.</summary>
    interface IEditorLayout { }
}
