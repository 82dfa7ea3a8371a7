/*
 * Converts MAUI CheckEdit values and alignment enums into the native DevExpress Android editor
 * enums and Android GravityFlags. Each converter maps every member it lists and throws for any
 * other value.
 */
using System;
using System.ComponentModel;
using DevExpress.Android.Editors;
using Microsoft.Maui.Controls;
using AGravity = Android.Views.GravityFlags;
using MTextAlignment = Microsoft.Maui.TextAlignment;

namespace DevExpress.Maui.Editors.Internal {
    internal static class ValueConverters {
        /// <summary>
        /// Tri-state mapping: null gives Indeterminate, false gives Unchecked and true gives
        /// Checked.
        /// </summary>
        public static DXCheckEditValue ToCheckEditValue(this bool? value) {
            if(value == null)
                return DXCheckEditValue.Indeterminate;
            return value.Value == false ? DXCheckEditValue.Unchecked : DXCheckEditValue.Checked;
        }
        /// <summary>
        /// Inverse of ToCheckEditValue: any value other than Checked or Unchecked becomes null.
        /// </summary>
        public static bool? ToNullableBool(this DXCheckEditValue value) {
            if(value == DXCheckEditValue.Checked)
                return true;
            if(value == DXCheckEditValue.Unchecked)
                return false;
            return null;
        }

        public static DXCheckBoxPosition ToNative(this CheckBoxPosition value) {
            switch(value) {
                case CheckBoxPosition.Start:
                return DXCheckBoxPosition.Start;
                case CheckBoxPosition.End:
                return DXCheckBoxPosition.End;
                case CheckBoxPosition.Top:
                return DXCheckBoxPosition.Top;
                case CheckBoxPosition.Bottom:
                return DXCheckBoxPosition.Bottom;
                // Undefined enum values throw ArgumentOutOfRangeException.
                default: throw new ArgumentOutOfRangeException(nameof(value), "The specified value is not supported.");
            }
        }

        /// <summary>
        /// Combines a check-box gravity from its position and alignment. The side positions, Start
        /// and End, both use Start and turn the alignment into vertical placement. The stacked
        /// positions, Top and Bottom, both use Top and turn the alignment into horizontal
        /// placement. For example, End with Center gives Start | CenterVertical, and Bottom with
        /// End gives Top | End.
        /// </summary>
        public static AGravity GetCheckboxGravity(CheckBoxPosition position, MTextAlignment alignment) {
            AGravity positionGravity;
            AGravity textGravity;
            switch(position) {
                case CheckBoxPosition.Start:
                case CheckBoxPosition.End:
                positionGravity = AGravity.Start;
                switch(alignment) {
                    case MTextAlignment.Start:
                    textGravity = AGravity.Top;
                    break;
                    case MTextAlignment.Center:
                    textGravity = AGravity.CenterVertical;
                    break;
                    case MTextAlignment.End:
                    textGravity = AGravity.Bottom;
                    break;
                    default:
                    throw new InvalidEnumArgumentException("The specified 'alignment' value is not supported.");
                }
                break;
                case CheckBoxPosition.Top:
                case CheckBoxPosition.Bottom:
                positionGravity = AGravity.Top;
                switch(alignment) {
                    case MTextAlignment.Start:
                    textGravity = AGravity.Start;
                    break;
                    case MTextAlignment.Center:
                    textGravity = AGravity.CenterHorizontal;
                    break;
                    case MTextAlignment.End:
                    textGravity = AGravity.End;
                    break;
                    default:
                    throw new InvalidEnumArgumentException("The specified 'alignment' value is not supported.");
                }
                break;
                default:
                throw new InvalidEnumArgumentException("The specified 'position' value is not supported.");
            }
            return positionGravity | textGravity;
        }

        /// <summary>
        /// Horizontal alignment picks Start, CenterHorizontal or End, vertical alignment picks Top,
        /// CenterVertical or Bottom, and the two are OR-ed together. For example, Center and End
        /// give CenterHorizontal | Bottom. Any other value throws InvalidEnumArgumentException.
        /// </summary>
        public static AGravity GetGravity(MTextAlignment horizontalAlignment, MTextAlignment verticalAlignment) {
            AGravity textGravity;
            AGravity verticalGravity;
            switch(horizontalAlignment) {
                case MTextAlignment.Start:
                textGravity = AGravity.Start;
                break;
                case MTextAlignment.Center:
                textGravity = AGravity.CenterHorizontal;
                break;
                case MTextAlignment.End:
                textGravity = AGravity.End;
                break;
                default:
                throw new InvalidEnumArgumentException("The specified 'horizontalAlignment' value is not supported.");
            }
            switch(verticalAlignment) {
                case MTextAlignment.Start:
                verticalGravity = AGravity.Top;
                break;
                case MTextAlignment.Center:
                verticalGravity = AGravity.CenterVertical;
                break;
                case MTextAlignment.End:
                verticalGravity = AGravity.Bottom;
                break;
                default:
                throw new InvalidEnumArgumentException("The specified 'verticalAlignment' value is not supported.");
            }
            return textGravity | verticalGravity;
        }
    }
}
