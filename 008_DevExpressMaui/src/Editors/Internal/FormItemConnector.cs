/*
 * Creates a default control of a given type on demand and hands it to its owner through a
 * callback. It copies owner values onto that control through a map from property names to actions.
 * Single-property updates run one mapped action, and full updates run all of them. Binding-context
 * changes copy the owner's BindingContext to the control.
 */
namespace DevExpress.Maui.Editors.Internal {
    using System;
    using System.Collections.Generic;
    using Microsoft.Maui.Controls;
#nullable enable
    public class FormItemConnector<TDefaultControl, TOwner> : IFormItemConnector where TDefaultControl : View, new() where TOwner : View {
        public FormItemConnector(TOwner owner, Action<TOwner, View> setControl, Dictionary<string, Action<TDefaultControl, TOwner>> mapper, Action<TDefaultControl> init = null) {
            this.Owner = owner;
            this.Mapper = mapper;
            this.SetControlHandler = setControl;
            this.InitHandler = init;
        }
        protected Dictionary<string, Action<TDefaultControl, TOwner>> Mapper { get; set; }
        protected TOwner Owner { get; }
        protected TDefaultControl DefaultControl { get; set; }
        protected Action<TOwner, View> SetControlHandler { get; }
        protected Action<TDefaultControl> InitHandler { get; }
        public virtual void UpdateProperty(string propertyName) {
            EnsureDefaultControl();
            // Nothing happens if ShouldUseDefaultControl declined to create a control or no map
            // was given; property names without an entry are ignored.
            if(DefaultControl is null || Mapper is null)
                return;
            Action<TDefaultControl, TOwner> mapItemAction;
            if(Mapper.TryGetValue(propertyName, out mapItemAction)) {
                mapItemAction(DefaultControl, Owner);
            }
        }
        public virtual void UpdateAll() {
            RecreateControl();
            if(DefaultControl is null || Mapper is null)
                return;
            foreach(var mapItemAction in Mapper) {
                mapItemAction.Value(DefaultControl, Owner);
            }
        }
        public virtual void RecreateControl() {
            // A control is created only while there is no DefaultControl and
            // ShouldUseDefaultControl allows it; InitHandler runs before SetControlHandler gives
            // the control to the owner.
            if(!ShouldRecreateControl())
                return;
            DefaultControl = new TDefaultControl();
            InitHandler?.Invoke(DefaultControl);
            SetControlHandler(Owner, DefaultControl);
        }
        public virtual void OnBindingContextChanged() {
            UpdateDefaultControlBindingContextChanged();
        }
        protected virtual void UpdateDefaultControlBindingContextChanged() {
            // Without a created control, the change is not passed on.
            if(DefaultControl != null)
                DefaultControl.BindingContext = Owner.BindingContext;
        }
        protected virtual bool ShouldRecreateControl() {
            return ShouldUseDefaultControl()
                && DefaultControl is null;
        }
        protected virtual bool ShouldUseDefaultControl() {
            return true;
        }
        protected void EnsureDefaultControl() {
            RecreateControl();
        }
    }
}
