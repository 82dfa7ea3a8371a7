/*
 * Builds, in code, the element tree for one filter-value row: an outer two-row grid holding a
 * content grid (display text, value count, check box) above a one-unit bottom line. Every element
 * is registered by name in a name scope attached to the row, so that visual-state setters can find
 * their targets by name. Most appearance values bind through CreateCollectionViewBinding to paths
 * under BindingContext.Item on an element named "collectionView". Only DisplayText and Count bind
 * to the row's own binding context. The "Normal" and "Selected" visual states switch the check box
 * and swap the text and background colors.
 */
#pragma warning disable
namespace DevExpress.Maui.Editors.Internal {
    using System;
    using System.Reflection;
    using Microsoft.Maui;
    using Microsoft.Maui.Graphics;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    using Microsoft.Maui.Controls.Xaml.Internals;
    using Microsoft.Maui.Controls.Shapes;
    using DevExpress.Maui.Core;
    using DevExpress.Maui.Editors;
    using DevExpress.Maui.Core.Internal;
    using DevExpress.Maui.Editors.Internal;
    using Microsoft.Maui.Controls.PlatformConfiguration;
    using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
    
    [XamlFilePathAttribute("Common/FilteringUI/FilteringUIResourceDictionary.xaml")]
    public partial class FilteringUIResourceDictionary : ResourceDictionary {
        
        private sealed partial class FilterValuesTemplate {
            
            internal sealed partial class FilterValueItemTemplate {
                
                /// <summary>
                /// Each call creates a new tree and a new name scope and returns the outer grid, so
                /// rows never share element instances.
                /// </summary>
                internal object LoadDataTemplate() {
                    global::DevExpress.Maui.Core.DXContentPresenter PART_DisplayText = new global::DevExpress.Maui.Core.DXContentPresenter();
                    global::Microsoft.Maui.Controls.Label PART_CountText = new global::Microsoft.Maui.Controls.Label();
                    global::DevExpress.Maui.Editors.CheckEdit PART_CheckEdit = new global::DevExpress.Maui.Editors.CheckEdit();
                    global::Microsoft.Maui.Controls.Grid contentGrid = new global::Microsoft.Maui.Controls.Grid();
                    global::Microsoft.Maui.Controls.Shapes.Line bottomBorder = new global::Microsoft.Maui.Controls.Shapes.Line();
                    global::Microsoft.Maui.Controls.Grid itemView = new global::Microsoft.Maui.Controls.Grid();
                    global::Microsoft.Maui.Controls.Internals.INameScope nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                    // The scope is attached to itemView before the names are registered. Setters
                    // whose TargetName is, for example, "PART_CheckEdit" resolve against these
                    // registrations.
                    Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(itemView, nameScope);
                    nameScope.RegisterName("itemView", itemView);
                    itemView.StyleId = "itemView";
                    
                    // This second scope holds only the state group and state names. It is passed
                    // to the bindings built for state setters, whose target chain starts at
                    // itemView, not at a named child.
                    global::Microsoft.Maui.Controls.Internals.INameScope stateScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
                    global::Microsoft.Maui.Controls.VisualStateGroup commonStates = new global::Microsoft.Maui.Controls.VisualStateGroup() {
                        Name = "CommonStates"};
                    global::Microsoft.Maui.Controls.VisualState normalState = new global::Microsoft.Maui.Controls.VisualState() {
                        Name = "Normal"};
                    global::Microsoft.Maui.Controls.VisualState selectedState = new global::Microsoft.Maui.Controls.VisualState() {
                        Name = "Selected"};
                    stateScope.RegisterName("CommonStates", commonStates);
                    stateScope.RegisterName("Normal", normalState);
                    stateScope.RegisterName("Selected", selectedState);
                    
                    nameScope.RegisterName("PART_DisplayText", PART_DisplayText);
                    PART_DisplayText.StyleId = "PART_DisplayText";
                    nameScope.RegisterName("PART_CountText", PART_CountText);
                    PART_CountText.StyleId = "PART_CountText";
                    nameScope.RegisterName("PART_CheckEdit", PART_CheckEdit);
                    PART_CheckEdit.StyleId = "PART_CheckEdit";
                    nameScope.RegisterName("bottomBorder", bottomBorder);
                    bottomBorder.StyleId = "bottomBorder";
                    
                    // Row 0 takes all remaining height for the content, and row 1 is exactly one
                    // unit high for the bottom line.
                    itemView.RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Star), new RowDefinition(new GridLength(1d)));
                    
                    // The value is boxed as bool? to match the check edit's IsChecked property.
                    // The check box takes no input, so it shows the state and never drives it.
                    normalState.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {TargetName = "PART_CheckEdit", Property = DevExpress.Maui.Editors.CheckEdit.IsCheckedProperty, Value = (bool?)false});
                    normalState.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {TargetName = "itemView", Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = Microsoft.Maui.Graphics.Colors.Transparent});
                    normalState.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {TargetName = "PART_DisplayText", Property = DevExpress.Maui.Core.DXContentPresenter.TextColorProperty, 
                        Value = CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.ItemTextColor", stateScope, itemView)});
                    normalState.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {TargetName = "PART_CountText", Property = Microsoft.Maui.Controls.Label.TextColorProperty, 
                        Value = CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.ItemTextColor", stateScope, itemView)});
                    // The state is added to its group only after all of its setters are in place.
                    commonStates.States.Add(normalState);
                    
                    // Selected mirrors Normal: it checks the box and replaces the transparent
                    // background and the item text color with the selected colors from the
                    // appearance object.
                    selectedState.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {TargetName = "PART_CheckEdit", Property = DevExpress.Maui.Editors.CheckEdit.IsCheckedProperty, Value = (bool?)true});
                    selectedState.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {TargetName = "itemView", Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, 
                        Value = CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.SelectedItemBackgroundColor", stateScope, itemView)});
                    selectedState.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {TargetName = "PART_DisplayText", Property = DevExpress.Maui.Core.DXContentPresenter.TextColorProperty, 
                        Value = CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.SelectedItemTextColor", stateScope, itemView)});
                    selectedState.Setters.Add(new global::Microsoft.Maui.Controls.Setter() {TargetName = "PART_CountText", Property = Microsoft.Maui.Controls.Label.TextColorProperty, 
                        Value = CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.SelectedItemTextColor", stateScope, itemView)});
                    commonStates.States.Add(selectedState);
                    
                    global::Microsoft.Maui.Controls.VisualStateGroupList stateGroups = new global::Microsoft.Maui.Controls.VisualStateGroupList();
                    stateGroups.Add(commonStates);
                    // The group list is attached only after both states are filled, so the manager
                    // gets a complete CommonStates group.
                    itemView.SetValue(Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, stateGroups);
                    
                    // Column 0 (star) holds the text, and columns 1 and 2 (auto) hold the count
                    // and the check box, with 16 units between columns.
                    contentGrid.ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Auto));
                    contentGrid.RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto));
                    contentGrid.ColumnSpacing = 16d;
                    // The content padding is applied as the inner grid's margin. The targets list
                    // contentGrid before itemView, ordered from the element outward.
                    contentGrid.SetBinding(Microsoft.Maui.Controls.View.MarginProperty, 
                        CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.ItemContentPadding", nameScope, contentGrid, itemView));
                    
                    PART_DisplayText.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center;
                    // Padding is forced to zero so that text alignment depends only on the margin
                    // bound above.
                    PART_DisplayText.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, new Thickness(0));
                    PART_DisplayText.SetBinding(DevExpress.Maui.Core.DXContentPresenter.FontAttributesProperty, 
                        CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.ItemFontAttributes", nameScope, PART_DisplayText, contentGrid, itemView));
                    PART_DisplayText.SetBinding(DevExpress.Maui.Core.DXContentPresenter.FontFamilyProperty, 
                        CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.ItemFontFamily", nameScope, PART_DisplayText, contentGrid, itemView));
                    PART_DisplayText.SetBinding(DevExpress.Maui.Core.DXContentPresenter.FontSizeProperty, 
                        CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.ItemFontSize", nameScope, PART_DisplayText, contentGrid, itemView));
                    // Unlike the appearance bindings, this binding has no explicit source, so it
                    // reads DisplayText from the row's own binding context, which is the item the
                    // row displays.
                    PART_DisplayText.SetBinding(DevExpress.Maui.Core.DXContentPresenter.ContentProperty, new Microsoft.Maui.Controls.Binding("DisplayText"));
                    // When ItemContentTemplate is set, it renders the DisplayText content in place
                    // of plain text.
                    PART_DisplayText.SetBinding(DevExpress.Maui.Core.DXContentPresenter.ContentTemplateProperty, 
                        CreateCollectionViewBinding("BindingContext.Item.ItemContentTemplate", nameScope, PART_DisplayText, contentGrid, itemView));
                    contentGrid.Children.Add(PART_DisplayText);
                    
                    PART_CountText.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center;
                    PART_CountText.SetBinding(Microsoft.Maui.Controls.Label.FontAttributesProperty, 
                        CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.ItemFontAttributes", nameScope, PART_CountText, contentGrid, itemView));
                    PART_CountText.SetBinding(Microsoft.Maui.Controls.Label.FontFamilyProperty, 
                        CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.ItemFontFamily", nameScope, PART_CountText, contentGrid, itemView));
                    PART_CountText.SetBinding(Microsoft.Maui.Controls.Label.FontSizeProperty, 
                        CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.ItemFontSize", nameScope, PART_CountText, contentGrid, itemView));
                    // Count also binds to the row's own data, while ShowValueCounts below reads
                    // from the shared collection-view source.
                    PART_CountText.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, new Microsoft.Maui.Controls.Binding("Count"));
                    PART_CountText.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, 
                        CreateCollectionViewBinding("BindingContext.Item.ShowValueCounts", nameScope, PART_CountText, contentGrid, itemView));
                    // Column 1 sits between the stretching text and the check box.
                    PART_CountText.SetValue(Microsoft.Maui.Controls.Grid.ColumnProperty, 1);
                    contentGrid.Children.Add(PART_CountText);
                    
                    // The box is drawn at the end of the check edit, and the indeterminate state
                    // cannot be reached by input.
                    PART_CheckEdit.SetValue(DevExpress.Maui.Editors.CheckEdit.CheckBoxPositionProperty, DevExpress.Maui.Editors.CheckBoxPosition.End);
                    PART_CheckEdit.SetValue(DevExpress.Maui.Editors.CheckEdit.AllowIndeterminateInputProperty, false);
                    PART_CheckEdit.SetBinding(Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, 
                        CreateCollectionViewBinding("BindingContext.Item.ShowCheckBoxes", nameScope, PART_CheckEdit, contentGrid, itemView));
                    PART_CheckEdit.SetValue(Microsoft.Maui.Controls.Grid.ColumnProperty, 2);
                    PART_CheckEdit.SetValue(Microsoft.Maui.Controls.View.MarginProperty, new Thickness(0));
                    // With input transparency, taps pass through to the row. IsChecked changes
                    // only through the Normal and Selected setters.
                    PART_CheckEdit.SetValue(Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, true);
                    contentGrid.Children.Add(PART_CheckEdit);
                    itemView.Children.Add(contentGrid);
                    
                    // The line's color comes from BackgroundColor bound to ItemBorderColor. It is
                    // placed in the outer grid's one-unit second row.
                    bottomBorder.SetBinding(Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, 
                        CreateCollectionViewBinding("BindingContext.Item.ActualAppearance.ItemBorderColor", nameScope, bottomBorder, itemView));
                    bottomBorder.SetValue(Microsoft.Maui.Controls.Shapes.Shape.StrokeThicknessProperty, 1d);
                    bottomBorder.SetValue(Microsoft.Maui.Controls.Grid.RowProperty, 1);
                    itemView.Children.Add(bottomBorder);
                    return itemView;
                }
                
                /// <summary>
                /// Builds the target chain by putting the given targets first and appending
                /// parentValues after them. For example, 3 targets and 2 parents give a 5-slot
                /// array with the targets at indexes 0–2 and the parents at 3–4. This provider is
                /// registered as both IProvideValueTarget and IReferenceProvider, a
                /// ReferenceExtension looks up "collectionView" with it, and the element found
                /// becomes the Source of a Binding on the given path.
                /// </summary>
                private Microsoft.Maui.Controls.Binding CreateCollectionViewBinding(string path, global::Microsoft.Maui.Controls.Internals.INameScope scope, params object[] targets) {
                    object[] targetsAndParents = new object[targets.Length + parentValues.Length];
                    Array.Copy(targets, 0, targetsAndParents, 0, targets.Length);
                    Array.Copy(parentValues, 0, targetsAndParents, targets.Length, parentValues.Length);
                    // The target property reported to the extension is the Source property of
                    // BindingExtension, found by reflection, and the given scope is passed as the
                    // scope for name lookup.
                    SimpleValueTargetProvider valueTarget = new SimpleValueTargetProvider(targetsAndParents, typeof(Microsoft.Maui.Controls.Xaml.BindingExtension).GetRuntimeProperty("Source"), scope);
                    XamlServiceProvider serviceProvider = new XamlServiceProvider();
                    serviceProvider.Add(typeof(IProvideValueTarget), valueTarget);
                    serviceProvider.Add(typeof(IReferenceProvider), valueTarget);
                    // The name is resolved again on every call, once for each binding created.
                    object collectionView = new global::Microsoft.Maui.Controls.Xaml.ReferenceExtension() {
                        Name = "collectionView"}
                    .ProvideValue(serviceProvider);
                    // Paths begin with BindingContext, so each value is read from the collection
                    // view's binding context, for example its Item.ActualAppearance.ItemTextColor.
                    return new Microsoft.Maui.Controls.Binding(path, source: collectionView);
                }
            }
        }
    }
}
