/*
 * Handles the cut page's list and drag-and-drop, passing dropped paths to the CutPageViewModel
 * held in DataContext.
 */
using FormatFactory.ViewModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace FormatFactory.View
{
    /// <summary>
    /// CutPage.xaml 的交互逻辑
    /// </summary>
    public partial class CutPage : UserControl
    {
        public CutPage()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Selects the list item that contains the clicked button, so the button acts on its own
        /// row's entry.
        /// </summary>
        private void ImageButton_Click(object sender, RoutedEventArgs e)
        {
            var listItem = (ListBoxItem)lbVideoInfo.ContainerFromElement((Button)sender);
            listItem.IsSelected = true;
        }

        private void dg_Frame_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                System.Array files = (System.Array)e.Data.GetData(DataFormats.FileDrop);
                if (files != null)
                {
                    CutPageViewModel vm = this.DataContext as CutPageViewModel;
                    // A dropped path that is a folder goes to the folder handler, and a path that
                    // is a file goes to the file handler. A path that is neither is skipped.
                    foreach (var item in files)
                    {
                        var source = item.ToString();
                        if (Directory.Exists(source))
                        {
                            vm.AddVideoByDropDownFolder(source);
                        }
                        if (File.Exists(source))
                        {
                            vm.AddVideoByDropDownFile(source);
                        }
                    }
                }
            }
        }
    }
}
