using System.Windows;

// The presentation controls' plain templates are in this assembly's Themes/Generic.xaml, where WPF
// looks up the style of each control that sets its own style key.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
