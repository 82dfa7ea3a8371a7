/*
 * Builds in code the visual tree for one row of a radio-style filter value list: a two-row Grid
 * with a content grid (display text, optional count and a radio-image CheckEdit) above a one-unit
 * bottom line. The Normal and Selected visual states set the CheckEdit's checked value and the
 * row's background and text colors, so the radio look follows the row's visual state rather than
 * taps on the CheckEdit. Fonts, padding, colors, the content template and visibility flags come
 * from bindings whose source is the element named "collectionView". BindToCollectionView resolves
 * that element by walking the given parent chain plus the parentValues array.
 */
using System;
using System.Reflection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Microsoft.Maui.Graphics;
using DevExpress.Maui.Core;

namespace DevExpress.Maui.Editors.Internal
{
    public partial class FilteringUIResourceDictionary : ResourceDictionary
    {
        private sealed partial class RadioFilterValuesTemplate
        {
            internal sealed partial class FilterValueItemTemplate
            {
                /// <summary>
                /// Each call creates a new set of elements and a new name scope, so every realized
                /// row gets its own tree; the returned object is the root Grid.
                /// </summary>
                internal object LoadDataTemplate()
                {
                    var itemView = new Grid();
                    var displayText = new DXContentPresenter();
                    var countText = new Label();
                    var checkEdit = new CheckEdit();
                    var contentGrid = new Grid();
                    var bottomBorder = new Microsoft.Maui.Controls.Shapes.Line();
                    var commonStates = new VisualStateGroup();
                    var normalState = new VisualState();
                    var selectedState = new VisualState();
                    var visualStateGroups = new VisualStateGroupList();

                    // The scope is attached to the root so that setter TargetName values such as
                    // "PART_CheckEdit" and "itemView" resolve inside this row only.
                    var itemScope = new NameScope();
                    NameScope.SetNameScope(itemView, itemScope);
                    RegisterName(itemScope, "itemView", itemView);

                    // The visual state objects are registered under their names in a separate
                    // scope. That scope is passed when building setter values, while bindings on
                    // elements use itemScope.
                    var stateScope = new NameScope();
                    ((INameScope)stateScope).RegisterName("CommonStates", commonStates);
                    ((INameScope)stateScope).RegisterName("Normal", normalState);
                    ((INameScope)stateScope).RegisterName("Selected", selectedState);

                    RegisterName(itemScope, "PART_DisplayText", displayText);
                    RegisterName(itemScope, "PART_CountText", countText);
                    RegisterName(itemScope, "PART_CheckEdit", checkEdit);
                    RegisterName(itemScope, "bottomBorder", bottomBorder);

                    // Row 0 takes the remaining height for the content, and row 1 is fixed at one
                    // unit for the bottom border line.
                    itemView.SetValue(Grid.RowDefinitionsProperty, new RowDefinitionCollection(
                        new RowDefinition(GridLength.Star),
                        new RowDefinition(new GridLength(1d))));

                    commonStates.Name = "CommonStates";

                    normalState.Name = "Normal";
                    // Normal forces the CheckEdit to unchecked. Because the CheckEdit ignores
                    // input, the visual state is what sets its checked value.
                    normalState.Setters.Add(new Setter
                    {
                        TargetName = "PART_CheckEdit",
                        Property = CheckEdit.IsCheckedProperty,
                        Value = (bool?)false
                    });
                    normalState.Setters.Add(new Setter
                    {
                        TargetName = "itemView",
                        Property = VisualElement.BackgroundColorProperty,
                        Value = Colors.Transparent
                    });
                    // This setter is created before its Value so that the setter itself can be
                    // passed into the parent chain used to resolve "collectionView".
                    var normalDisplayTextColor = new Setter
                    {
                        TargetName = "PART_DisplayText",
                        Property = DXContentPresenter.TextColorProperty
                    };
                    // The chain passed is setter, state, group, group list, then the root Grid,
                    // matching how the objects nest, so the reference lookup can climb from the
                    // setter to a scope that knows "collectionView".
                    normalDisplayTextColor.Value = BindToCollectionView("BindingContext.Item.ActualAppearance.ItemTextColor", stateScope, 239, 134,
                        normalDisplayTextColor, normalState, commonStates, visualStateGroups, itemView);
                    normalState.Setters.Add(normalDisplayTextColor);
                    var normalCountTextColor = new Setter
                    {
                        TargetName = "PART_CountText",
                        Property = Label.TextColorProperty
                    };
                    normalCountTextColor.Value = BindToCollectionView("BindingContext.Item.ActualAppearance.ItemTextColor", stateScope, 240, 112,
                        normalCountTextColor, normalState, commonStates, visualStateGroups, itemView);
                    normalState.Setters.Add(normalCountTextColor);
                    // The state is added to the group only after all its setters exist, so the
                    // group holds a complete Normal state.
                    commonStates.States.Add(normalState);

                    selectedState.Name = "Selected";
                    // Selected mirrors Normal: it checks the radio image and takes its background
                    // and text colors from the selected-item appearance values.
                    selectedState.Setters.Add(new Setter
                    {
                        TargetName = "PART_CheckEdit",
                        Property = CheckEdit.IsCheckedProperty,
                        Value = (bool?)true
                    });
                    var selectedBackground = new Setter
                    {
                        TargetName = "itemView",
                        Property = VisualElement.BackgroundColorProperty
                    };
                    selectedBackground.Value = BindToCollectionView("BindingContext.Item.ActualAppearance.SelectedItemBackgroundColor", stateScope, 246, 111,
                        selectedBackground, selectedState, commonStates, visualStateGroups, itemView);
                    selectedState.Setters.Add(selectedBackground);
                    var selectedDisplayTextColor = new Setter
                    {
                        TargetName = "PART_DisplayText",
                        Property = DXContentPresenter.TextColorProperty
                    };
                    selectedDisplayTextColor.Value = BindToCollectionView("BindingContext.Item.ActualAppearance.SelectedItemTextColor", stateScope, 247, 134,
                        selectedDisplayTextColor, selectedState, commonStates, visualStateGroups, itemView);
                    selectedState.Setters.Add(selectedDisplayTextColor);
                    var selectedCountTextColor = new Setter
                    {
                        TargetName = "PART_CountText",
                        Property = Label.TextColorProperty
                    };
                    selectedCountTextColor.Value = BindToCollectionView("BindingContext.Item.ActualAppearance.SelectedItemTextColor", stateScope, 248, 112,
                        selectedCountTextColor, selectedState, commonStates, visualStateGroups, itemView);
                    selectedState.Setters.Add(selectedCountTextColor);
                    commonStates.States.Add(selectedState);

                    // The groups are attached to the root only after both states are filled in.
                    visualStateGroups.Add(commonStates);
                    itemView.SetValue(VisualStateManager.VisualStateGroupsProperty, visualStateGroups);

                    // The columns hold the display text (star width), the count (auto) and the
                    // CheckEdit (auto), with 16 units of spacing between them.
                    contentGrid.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollection(
                        new ColumnDefinition(GridLength.Star),
                        new ColumnDefinition(GridLength.Auto),
                        new ColumnDefinition(GridLength.Auto)));
                    contentGrid.SetValue(Grid.RowDefinitionsProperty, new RowDefinitionCollection(
                        new RowDefinition(GridLength.Auto)));
                    contentGrid.SetValue(Grid.ColumnSpacingProperty, 16d);
                    // The padding comes from the appearance object, so the spacing inside a row
                    // can change without rebuilding the template.
                    contentGrid.SetBinding(Layout.PaddingProperty,
                        BindToCollectionView("BindingContext.Item.ActualAppearance.ItemContentPadding", itemScope, 256, 33, contentGrid, itemView));

                    displayText.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                    // The presenter's own padding is set to zero, so only contentGrid padding
                    // offsets the text.
                    displayText.SetValue(Layout.PaddingProperty, new Thickness(0d));
                    displayText.SetBinding(DXContentPresenter.FontAttributesProperty,
                        BindToCollectionView("BindingContext.Item.ActualAppearance.ItemFontAttributes", itemScope, 261, 37, displayText, contentGrid, itemView));
                    displayText.SetBinding(DXContentPresenter.FontFamilyProperty,
                        BindToCollectionView("BindingContext.Item.ActualAppearance.ItemFontFamily", itemScope, 262, 37, displayText, contentGrid, itemView));
                    displayText.SetBinding(DXContentPresenter.FontSizeProperty,
                        BindToCollectionView("BindingContext.Item.ActualAppearance.ItemFontSize", itemScope, 263, 37, displayText, contentGrid, itemView));
                    // The typed binding reads DisplayText from a FilterValueInfo context and has
                    // no setter, so it only flows from source to target. The tuple names
                    // "DisplayText" on the object returned by GetDisplayTextOwner as the property
                    // whose change notifications refresh it.
                    var displayTextBinding = new BindingExtension
                    {
                        Path = "DisplayText",
                        TypedBinding = new TypedBinding<FilterValueInfo, string>(
                            GetDisplayText,
                            null,
                            new[] { new Tuple<Func<FilterValueInfo, object>, string>(GetDisplayTextOwner, "DisplayText") })
                    };
                    displayText.SetBinding(DXContentPresenter.ContentProperty,
                        ((IMarkupExtension<BindingBase>)displayTextBinding).ProvideValue(null));
                    // An ItemContentTemplate supplied through the collection view's item decides
                    // how the DisplayText content is rendered.
                    displayText.SetBinding(DXContentPresenter.ContentTemplateProperty,
                        BindToCollectionView("BindingContext.Item.ItemContentTemplate", itemScope, 265, 37, displayText, contentGrid, itemView));
                    contentGrid.Children.Add(displayText);

                    countText.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                    countText.SetBinding(Label.FontAttributesProperty,
                        BindToCollectionView("BindingContext.Item.ActualAppearance.ItemFontAttributes", itemScope, 270, 37, countText, contentGrid, itemView));
                    countText.SetBinding(Label.FontFamilyProperty,
                        BindToCollectionView("BindingContext.Item.ActualAppearance.ItemFontFamily", itemScope, 271, 37, countText, contentGrid, itemView));
                    countText.SetBinding(Label.FontSizeProperty,
                        BindToCollectionView("BindingContext.Item.ActualAppearance.ItemFontSize", itemScope, 272, 37, countText, contentGrid, itemView));
                    // Unlike the display text binding, this one supplies SetCount, so Count can
                    // also be written back. Its int? type allows a value with no count.
                    var countBinding = new BindingExtension
                    {
                        Path = "Count",
                        TypedBinding = new TypedBinding<FilterValueInfo, int?>(
                            GetCount,
                            SetCount,
                            new[] { new Tuple<Func<FilterValueInfo, object>, string>(GetCountOwner, "Count") })
                    };
                    countText.SetBinding(Label.TextProperty,
                        ((IMarkupExtension<BindingBase>)countBinding).ProvideValue(null));
                    // The count label's visibility follows ShowValueCounts, so the auto-width
                    // column 1 collapses when counts are hidden.
                    countText.SetBinding(VisualElement.IsVisibleProperty,
                        BindToCollectionView("BindingContext.Item.ShowValueCounts", itemScope, 274, 37, countText, contentGrid, itemView));
                    countText.SetValue(Grid.ColumnProperty, 1);
                    contentGrid.Children.Add(countText);

                    // With indeterminate input disabled, the CheckEdit holds only the true or
                    // false values that the two states assign.
                    checkEdit.SetValue(CheckEdit.AllowIndeterminateInputProperty, false);
                    checkEdit.SetValue(CheckEdit.CheckBoxPositionProperty, CheckBoxPosition.End);
                    checkEdit.SetBinding(VisualElement.IsVisibleProperty,
                        BindToCollectionView("BindingContext.Item.ShowRadioButtons", itemScope, 281, 37, checkEdit, contentGrid, itemView));
                    // Checked and unchecked images are loaded by file name to make the check box
                    // look like a radio button.
                    checkEdit.SetValue(CheckEdit.CheckedCheckBoxImageProperty, ImageSource.FromFile("radiobuttonchecked"));
                    checkEdit.SetValue(CheckEdit.UncheckedCheckBoxImageProperty, ImageSource.FromFile("radiobuttonunchecked"));
                    checkEdit.SetValue(Grid.ColumnProperty, 2);
                    checkEdit.SetValue(View.MarginProperty, new Thickness(0d));
                    // Input transparency lets touches reach the row instead of toggling the
                    // CheckEdit directly, so selection goes through the visual states.
                    checkEdit.SetValue(VisualElement.InputTransparentProperty, true);
                    contentGrid.Children.Add(checkEdit);

                    itemView.Children.Add(contentGrid);

                    // The line is colored through BackgroundColor from ItemBorderColor, and its
                    // stroke thickness of 1 matches the one-unit height of row 1.
                    bottomBorder.SetBinding(VisualElement.BackgroundColorProperty,
                        BindToCollectionView("BindingContext.Item.ActualAppearance.ItemBorderColor", itemScope, 289, 33, bottomBorder, itemView));
                    bottomBorder.SetValue(Microsoft.Maui.Controls.Shapes.Shape.StrokeThicknessProperty, 1d);
                    bottomBorder.SetValue(Grid.RowProperty, 1);
                    itemView.Children.Add(bottomBorder);

                    return itemView;
                }

                /// <summary>
                /// Registers the element in the given scope and copies the name into StyleId only
                /// when StyleId is still null, so a StyleId that is already set is kept. Each name
                /// is registered once per scope in this template.
                /// </summary>
                static void RegisterName(INameScope scope, string name, Element element)
                {
                    scope.RegisterName(name, element);
                    if (element.StyleId == null)
                        element.StyleId = name;
                }

                /// <summary>
                /// Creates a binding whose Source is the element named "collectionView" and whose
                /// Path is the given path. The values array puts the binding first, then the
                /// parents from nearest to outermost, then parentValues. For example, with
                /// contentGrid and itemView as parents and three parentValues, the array is
                /// [binding, contentGrid, itemView, p0, p1, p2] with length 6.
                /// </summary>
                BindingBase BindToCollectionView(string path, INameScope scope, int line, int column, params object[] parents)
                {
                    var binding = new BindingExtension();
                    var reference = new ReferenceExtension { Name = "collectionView" };

                    var values = new object[parents.Length + 1 + parentValues.Length];
                    values[0] = binding;
                    Array.Copy(parents, 0, values, 1, parents.Length);
                    Array.Copy(parentValues, 0, values, parents.Length + 1, parentValues.Length);

                    // The target provider names BindingExtension.Source as the property being set.
                    // It exposes the object chain and scope that the reference lookup searches for
                    // the name.
                    var valueTarget = new SimpleValueTargetProvider(values, typeof(BindingExtension).GetRuntimeProperty("Source"), scope);
                    var services = new XamlServiceProvider();
                    services.Add(typeof(IProvideValueTarget), valueTarget);
                    services.Add(typeof(IReferenceProvider), valueTarget);
                    // The line and column values are wrapped as line info for the reference
                    // lookup, so a failed lookup is reported at that position.
                    services.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(line, column)));

                    // The reference is resolved before Path is set. The path is then read from the
                    // found element, for example "BindingContext.Item.ShowRadioButtons" through
                    // the collection view's BindingContext.
                    binding.Source = ((IMarkupExtension)reference).ProvideValue(services);
                    binding.Path = path;
                    // The finished BindingBase is used either with SetBinding on an element or as
                    // a Setter value inside a visual state.
                    return ((IMarkupExtension<BindingBase>)binding).ProvideValue(null);
                }
            }
        }
    }
}
