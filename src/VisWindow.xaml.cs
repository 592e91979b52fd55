/*
 * A window whose code only loads its XAML content and clears the public active flag when closing
 * begins.
 */
using System.Windows;
using System.Windows.Controls;

namespace Tierrai
{
    /// <summary>
    /// Interaction logic for VisWindow.xaml
    /// </summary>
    public partial class VisWindow : Window
    {
        public bool active = true;

        public VisWindow()
        {
            InitializeComponent();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            active = false;
        }
    }
}
