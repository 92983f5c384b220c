using System.Windows;
using ObraLio.Models;
using ObraLio.Services;
using Microsoft.Web.WebView2.Wpf;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using System.Text.Json;

namespace ObraLio;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : System.Windows.Application
{
}
