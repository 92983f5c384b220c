using System.Windows;

namespace ObraLio;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
}
