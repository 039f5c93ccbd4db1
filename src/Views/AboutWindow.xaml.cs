/*
 * Dialog showing a title and a description taken from the first two lines of Assets/About.txt,
 * read when the window is constructed.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace FreeVPNIndicator.Views
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();

            List<string> aboutFileContents = new List<string>(File.ReadLines("Assets/About.txt"));
            AboutTitle.Text = aboutFileContents[0];
            AboutDescription.Text = aboutFileContents[1];
        }

        private void AboutCloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it and makes
            // ShowDialog return true to the caller.
            DialogResult = true;
        }
    }
}
