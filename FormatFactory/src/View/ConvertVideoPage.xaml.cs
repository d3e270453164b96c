using FormatFactory.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace FormatFactory.View
{
    /// <summary>
    /// ConvertVideoPage.xaml 的交互逻辑
    /// </summary>
    public partial class ConvertVideoPage : UserControl
    {
        public ConvertVideoPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each dropped file or folder goes to the view model, which must be the DataContext.
        /// </summary>
        private void Page_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(DataFormats.FileDrop) is string[] paths)
            {
                var vm = (ConvertVideoPageViewModel)DataContext;
                foreach (var path in paths)
                {
                    vm.AddVideoByDrop(path);
                }
            }
        }
    }
}
