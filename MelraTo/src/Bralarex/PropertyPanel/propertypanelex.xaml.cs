/*
 * Declares the editor kinds and the item contract the property panel reads; GetItemPanel switches
 * on DisplayAs to build one editor row per item, labelled by DisplayName and tinted by Colour.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Soldafen.Common.WPF;

namespace Bralarex.PropertyPanel
{
    #region IPropertyPanelData
    public enum PropertyControlType
    {
        TextBox,
        NumberBox,
        IntervalBox,
        CheckBox,
        ComboBox,
        EnumBox, // Typový
        // Jména, pod kterými je volá program: každé staví editor, který panel už má.
        PlainText = TextBox,
        String = TextBox,
        FormattedText = NumberBox,
        Number = NumberBox,
        Interval = IntervalBox,
        Boolean = CheckBox,
        List = ComboBox,
        List1 = ComboBox,
        IndirectaList = ComboBox,
        ComboBoxReadOnly = ComboBox
    };
    public interface IPropertyPanelData
    {
        PropertyControlType DisplayAs { get; set; }
        string DisplayName { get; set; }
        Guid DPID { get; set; }
        object Value { get; set; }
        Color Colour { get; set; }
        object AdditionalData { get; set; }

        string GetValueAsDisplay();
    } 
    #endregion
}
