/*
 * Mask kinds; the property panel sets Decimal on NumberBox text boxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Soldafen.Common.WPF
{
    public enum MaskType
    {
        Any = 0,
        Integer = 1,
        Decimal = 2,
    }
}
