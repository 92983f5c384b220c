/*
 * Modal prompt showing a message and a prefilled, preselected text box; OK copies the box text
 * into ResultText and closes with true, Cancel closes with false and leaves ResultText empty.
 */
using System.Windows;

namespace ObraLio.Utils;

public partial class InputDialog : Window
{
   public string ResultText { get; private set; } = "";

   public InputDialog(string message, string defaultText = "")
   {
       InitializeComponent();
       MessageText.Text = message;
       InputTextBox.Text = defaultText;
       InputTextBox.Focus();
       InputTextBox.SelectAll();
   }

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
        ResultText = InputTextBox.Text;
        DialogResult = true;
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
    }
}
