/*
 * Main window that owns the TierraiProcess, shows its progress text and opens the visualisation
 * and info child windows. The constructor passes itself as the progress observer before
 * initialising the process. Loading opens both child windows, and menu items start, stop or
 * re-initialise the process, or send its visualisation to arena or list output.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Tierrai
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, ProgressObserver
    {
        /// <summary>
        /// Built with this window as its observer, so its progress reports come back through
        /// updateProgress.
        /// </summary>
        private TierraiProcess tierrai;

        private VisWindow visWindow;
        private InfoWindow infoWindow;

        public MainWindow()
        {
            InitializeComponent();
            tierrai = new TierraiProcess(this);
            tierrai.init();
        }

        public void updateProgress(string progress)
        {
            // Replaces, rather than appends to, the main text.
            mainText.Text = progress;
        }

        private void showVisWindow(bool useArena = true) {
            // Make new window if not currently active
            bool show_new = true;
            // An active window is reused, so switching between arena and list only retargets the
            // process output onto the same canvas.
            if(visWindow != null && visWindow.active) { show_new = false; }
            if (show_new) {
                visWindow = new VisWindow();
                visWindow.Owner = this;
                visWindow.Show();
            }
            // Set up vis display to new window
            tierrai.setVisOutput(visWindow.mainCanvas, useArena);
        }

        private void showInfoWindow() {
            // Make new window if not currently active
            if (infoWindow != null && infoWindow.active) { return; } //only one info window
            infoWindow = new InfoWindow();
            // The info window gets the process's infos before it is shown.
            infoWindow.setInfos(tierrai.infos);
            infoWindow.Owner = this;
            infoWindow.Show();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            showVisWindow();
            showInfoWindow();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing the main window shuts down the whole application, including any open child
            // windows.
            Application.Current.Shutdown();
        }

        private void startMenuItem_Click(object sender, RoutedEventArgs e)
        {
            tierrai.start();
            statusText.Text = "Started";
        }

        private void stopMenuItem_Click(object sender, RoutedEventArgs e)
        {
            tierrai.stop();
            statusText.Text = "Stopped";
        }

        private void resetMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Reset only re-runs init; the status text keeps its last value.
            tierrai.init();
        }

        private void visArenaMenuItem_Click(object sender, RoutedEventArgs e)
        {
            showVisWindow(true);
        }

        private void visListMenuItem_Click(object sender, RoutedEventArgs e)
        {
            showVisWindow(false);
        }

        private void infoMenuItem_Click(object sender, RoutedEventArgs e)
        {
            showInfoWindow();
        }
    }
}
