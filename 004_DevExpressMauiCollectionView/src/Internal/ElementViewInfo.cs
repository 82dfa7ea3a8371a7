/*
 * Base for the per-row display models of items and groups: it holds the colors, border, padding,
 * font and text that a row view binds to, plus the row's item handle. Every settable property goes
 * through SetProperty, so bindings see a change only when the value actually differs.
 * UpdateAppearance copies one of three groups of settings from the resolved appearance, depending
 * on whether the row is a plain item, a selected item or a group header, and subclasses add their
 * own settings after calling the base.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
namespace DevExpress.Maui.CollectionView.Internal {
    public abstract class ElementViewInfo : NotifyPropertyChangedObject {
        /// <summary>
        /// Backing fields for the notifying properties below; they hold their type defaults (null
        /// colors and strings, zero sizes) until UpdateAppearance or a setter assigns them.
        /// </summary>
        Color backgroundColor;
        Color borderColor;
        double borderThickness;
        Thickness contentPadding;
        Color textColor;
        FontAttributes textFontAttributes;
        string textFontFamily;
        double textFontSize;
        string text;
        /// <summary>
        /// Text is written to its field directly, so construction raises no change notification;
        /// ItemHandle cannot change afterwards.
        /// </summary>
        protected ElementViewInfo(string text, int itemHandle) {
            this.text = text;
            this.ItemHandle = itemHandle;
        }
        public int ItemHandle { get; }
        public Color BackgroundColor {
            get { return this.backgroundColor; }
            set { SetProperty(ref backgroundColor, value); }
        }
        public Color BorderColor {
            get { return borderColor; }
            set { SetProperty(ref borderColor, value); }
        }
        public double BorderThickness {
            get { return borderThickness; }
            set { SetProperty(ref borderThickness, value); }
        }
        public Thickness ContentPadding {
            get { return this.contentPadding; }
            set { SetProperty(ref contentPadding, value); }
        }
        public Color TextColor {
            get { return this.textColor; }
            set { SetProperty(ref textColor, value); }
        }
        public FontAttributes TextFontAttributes {
            get { return this.textFontAttributes; }
            set { SetProperty(ref textFontAttributes, value); }
        }
        public string TextFontFamily {
            get { return this.textFontFamily; }
            set { SetProperty(ref textFontFamily, value); }
        }
        public double TextFontSize {
            get { return this.textFontSize; }
            set { SetProperty(ref textFontSize, value); }
        }
        public string Text {
            get { return this.text; }
            set { SetProperty(ref text, value); }
        }
        /// <summary>
        /// Each case sets all eight visual properties from the matching appearance values, so
        /// moving a row between Item and SelectedItem replaces every visual setting while Text is
        /// left alone. An ItemViewType outside these three cases leaves every property as it was.
        /// </summary>
        internal virtual void UpdateAppearance(DXCollectionViewActualAppearance appearance, ItemViewType itemViewType) {
            switch(itemViewType) {
                case ItemViewType.Item:
                    this.BackgroundColor = appearance.ItemBackgroundColor;
                    this.BorderColor = appearance.ItemBorderColor;
                    this.BorderThickness = appearance.ItemBorderThickness;
                    this.ContentPadding = appearance.ItemContentPadding;
                    this.TextColor = appearance.ItemTextColor;
                    this.TextFontAttributes = appearance.ItemFontAttributes;
                    this.TextFontFamily = appearance.ItemFontFamily;
                    this.TextFontSize = appearance.ItemFontSize;
                    break;
                case ItemViewType.SelectedItem:
                    this.BackgroundColor = appearance.SelectedItemBackgroundColor;
                    this.BorderColor = appearance.SelectedItemBorderColor;
                    this.BorderThickness = appearance.SelectedItemBorderThickness;
                    this.ContentPadding = appearance.SelectedItemContentPadding;
                    this.TextColor = appearance.SelectedItemTextColor;
                    this.TextFontAttributes = appearance.SelectedItemFontAttributes;
                    this.TextFontFamily = appearance.SelectedItemFontFamily;
                    this.TextFontSize = appearance.SelectedItemFontSize;
                    break;
                case ItemViewType.Group:
                    this.BackgroundColor = appearance.GroupItemBackgroundColor;
                    this.BorderColor = appearance.GroupItemBorderColor;
                    this.BorderThickness = appearance.GroupItemBorderThickness;
                    this.ContentPadding = appearance.GroupItemContentPadding;
                    this.TextColor = appearance.GroupItemTextColor;
                    this.TextFontAttributes = appearance.GroupItemFontAttributes;
                    this.TextFontFamily = appearance.GroupItemFontFamily;
                    this.TextFontSize = appearance.GroupItemFontSize;
                    break;
            }
        }
    }
}
