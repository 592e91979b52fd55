/*
 * Lists version summaries in a data grid bound directly to the given collection, so the grid
 * follows its changes. Each loaded row is tinted with its version's colour and gets a double-click
 * handler that opens a ContentWindow for that version's program, owned by this window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;

namespace Tierrai
{
    /// <summary>
    /// Interaction logic for InfoWindow.xaml
    /// </summary>
    public partial class InfoWindow : Window
    {
        public bool active = true;

        public InfoWindow()
        {
            InitializeComponent();
        }

        public void setInfos(ObservableCollection<VersionInfo> infos)
        {
            dataGrid.ItemsSource = infos;
        }

        private void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var row = e.Row;

            if (row.Item is VersionInfo)
            {
                var info = (VersionInfo)row.Item;
                row.Background = new SolidColorBrush(info.color);

                // Removing before adding keeps exactly one handler when the grid reuses a row
                // object for another item.
                row.MouseDoubleClick -= row_MouseDoubleClick;
                row.MouseDoubleClick += row_MouseDoubleClick;
            }
        }

        /// <summary>
        /// Opens one content window per double-click.
        /// </summary>
        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

            if (e.Source is DataGridRow)
            {
                var dgrow = (DataGridRow)e.Source;
                if (dgrow.Item is VersionInfo)
                {
                    var info = (VersionInfo)dgrow.Item;
                    ContentWindow cw = new ContentWindow();
                    cw.setInfo(info);
                    cw.Owner = this;
                    cw.Show();
                }
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cleared once closing starts.
            active = false;
        }
    }
}
