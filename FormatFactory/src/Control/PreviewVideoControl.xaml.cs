/*
 * A user control with two dependency properties: a bitmap preview image and a command. A parent
 * view or binding can supply the frame to show and the action to run. The constructor loads the
 * control's XAML through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace FormatFactory.Control;

/// <summary>
/// PreviewVideoControl.xaml 的交互逻辑
/// </summary>
public partial class PreviewVideoControl: UserControl
{
	public BitmapSource PreviewSource
	{
		get => (BitmapSource)GetValue(PreviewSourceProperty);
		set { SetValue(PreviewSourceProperty, value); }
	}
	public static readonly DependencyProperty PreviewSourceProperty =
		DependencyProperty.Register("PreviewSource", typeof(BitmapSource), typeof(PreviewVideoControl));

	/// <summary>
	/// No default is registered, so PlayCommand stays null until set or bound.
	/// </summary>
	public ICommand PlayCommand
	{
		get => (ICommand)GetValue(PlayCommandProperty);
		set { SetValue(PlayCommandProperty, value); }
	}
	public static readonly DependencyProperty PlayCommandProperty =
		DependencyProperty.Register("PlayCommand", typeof(ICommand), typeof(PreviewVideoControl));
	public PreviewVideoControl()
    {
        InitializeComponent();
    }
}
