// Stand-in for the Extended WPF Toolkit's CheckListBox: one check box per item. The checked items
// are SelectedItems; SelectedValue is their ValueMemberPath values joined by Delimiter, and setting
// it checks the items whose value it names; SelectedMemberPath names a bool property of the items
// that follows the check state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Xceed.Wpf.Toolkit
{
    public class CheckListBox : ItemsControl
    {
        private readonly List<object> selectedItems = new List<object>();

        public CheckListBox()
        {
            // The items scroll inside the control.
            FrameworkElementFactory scroll = new FrameworkElementFactory(typeof(ScrollViewer));
            scroll.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
            Template = new ControlTemplate(typeof(CheckListBox)) { VisualTree = scroll };
        }

        public string ValueMemberPath { get; set; }

        public string SelectedMemberPath { get; set; }

        public string Delimiter { get; set; } = ",";

        public IList SelectedItems
        {
            get { return selectedItems; }
        }

        /// <summary>
        /// In this stub SelectedValue, ValueMemberPath, SelectedMemberPath and Delimiter are plain
        /// properties. In the toolkit they are dependency properties, so here a XAML binding can't
        /// target them and no change is reported.
        /// </summary>
        public string SelectedValue
        {
            get { return string.Join(Delimiter, selectedItems.Select(GetItemValue)); }
            set
            {
                string[] values = (value ?? string.Empty).Split(new[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);
                selectedItems.Clear();
                selectedItems.AddRange(Items.Cast<object>().Where(i => values.Contains(GetItemValue(i), StringComparer.OrdinalIgnoreCase)));
                RefreshChecks();
            }
        }

        private string GetItemValue(object item)
        {
            return Convert.ToString(ReadMember(item, ValueMemberPath) ?? item);
        }

        private static object ReadMember(object item, string path)
        {
            return string.IsNullOrEmpty(path) ? null : item?.GetType().GetProperty(path)?.GetValue(item);
        }

        private void SetChecked(object item, bool isChecked)
        {
            if (isChecked && !selectedItems.Contains(item)) selectedItems.Add(item);
            if (!isChecked) selectedItems.Remove(item);
            if (!string.IsNullOrEmpty(SelectedMemberPath))
            {
                item.GetType().GetProperty(SelectedMemberPath)?.SetValue(item, isChecked);
            }
        }

        private void RefreshChecks()
        {
            foreach (object item in Items)
            {
                if (ItemContainerGenerator.ContainerFromItem(item) is CheckBox cb)
                {
                    cb.IsChecked = selectedItems.Contains(item);
                }
            }
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // New items start checked as their SelectedMemberPath property says.
            selectedItems.Clear();
            selectedItems.AddRange(Items.Cast<object>().Where(i => ReadMember(i, SelectedMemberPath) as bool? == true));
            RefreshChecks();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is CheckBox;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            CheckBox cb = new CheckBox { Margin = new Thickness(2) };
            cb.Click += (s, e) => SetChecked(ItemContainerGenerator.ItemFromContainer(cb), cb.IsChecked == true);
            return cb;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            ((ToggleButton)element).IsChecked = selectedItems.Contains(item);
        }
    }
}
