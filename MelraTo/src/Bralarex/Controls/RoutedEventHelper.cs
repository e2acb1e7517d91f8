/*
 * Routes raising, adding and removing routed-event handlers for a plain DependencyObject, which
 * has no such methods itself, by testing whether it is a UIElement or a ContentElement and calling
 * that type's own method. A DependencyObject of any other kind is silently ignored by all three
 * methods: nothing is raised, added or removed.
 */
using System;
using System.Windows;

namespace Bralarex.Controls
{
    internal static class RoutedEventHelper
    {
        internal static void RaiseEvent(DependencyObject target, RoutedEventArgs args)
        {
            if (target is UIElement)
                (target as UIElement).RaiseEvent(args);

            else if (target is ContentElement)
                (target as ContentElement).RaiseEvent(args);
        }

        internal static void AddHandler(DependencyObject element, RoutedEvent routedEvent, Delegate handler)
        {
            var uiElement = element as UIElement;
            if (uiElement != null)
            {
                uiElement.AddHandler(routedEvent, handler);
            }
            else
            {
                var contentElement = element as ContentElement;
                if (contentElement != null)
                    contentElement.AddHandler(routedEvent, handler);
            }
        }

        /// <summary>
        /// Pass the same delegate instance that AddHandler registered, since WPF removes a handler
        /// by matching the delegate.
        /// </summary>
        internal static void RemoveHandler(DependencyObject element, RoutedEvent routedEvent, Delegate handler)
        {
            var uiElement = element as UIElement;
            if (uiElement != null)
                uiElement.RemoveHandler(routedEvent, handler);
            else
            {
                var contentElement = element as ContentElement;
                if (contentElement != null)
                    contentElement.RemoveHandler(routedEvent, handler);
            }
        }


    
}

}
