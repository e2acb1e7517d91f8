/*
 * Walks the visual tree lazily, depth first, and yields every descendant of type T. Each match
 * comes before its own descendants, and siblings come in child index order. A null root yields
 * nothing, and the root itself is never returned.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace WpfExtensions
{
    public static class Extensions
    {
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;

                    }
                    // The walk also goes into children that matched, so nested matches are found
                    // as well.
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }
    }
}
