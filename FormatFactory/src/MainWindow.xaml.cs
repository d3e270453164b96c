using FFmpegTool;
using System;
using System.Windows;

namespace FormatFactory;

/// <summary>
/// MainWindow.xaml 的交互逻辑
/// </summary>
public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Cancels the cut and the conversion still running.
    /// </summary>
    private void Window_Closed(object sender, EventArgs e)
    {
        FFmpegHelper.CloseApp();
    }
}
