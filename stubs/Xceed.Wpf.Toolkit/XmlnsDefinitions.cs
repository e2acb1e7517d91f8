// Stand-in for the Extended WPF Toolkit (Xceed.Wpf.Toolkit), which is not served here: the XAML
// namespace that SeldaNor's windows import as xctk.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
