/*
 * A ToggleButton subclass with five dependency properties: normal and hover images, hover brushes
 * and a single integer corner radius. It matches ImageRadioButton except that it has no
 * checked-background brush. None of the properties has callbacks, so values are only stored for
 * XAML and bindings to use, and the constructor loads the markup with InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
namespace FormatFactory.Control;

/// <summary>
/// ImageToggleButton.xaml 的交互逻辑
/// </summary>
public partial class ImageToggleButton : ToggleButton
{
	#region UnhoverImageProperty
	public ImageSource UnhoverImage
	{
		get => (ImageSource)GetValue(UnhoverImageProperty);
		set { SetValue(UnhoverImageProperty, value); }
	}
	/// <summary>
	/// Registered with no default value, so the image is null until set.
	/// </summary>
	public static readonly DependencyProperty UnhoverImageProperty =
		DependencyProperty.Register("UnhoverImage", typeof(ImageSource), typeof(ImageToggleButton));
	#endregion

	#region -----------HoverBackgroundBrushProperty-----------
	public Brush HoverBackgroundBrush
	{
		get { return (Brush)GetValue(HoverBackgroundBrushProperty); }
		set { SetValue(HoverBackgroundBrushProperty, value); }
	}
	/// <summary>
	/// Defaults to transparent.
	/// </summary>
	public static readonly DependencyProperty HoverBackgroundBrushProperty =
		DependencyProperty.Register("HoverBackgroundBrush", typeof(Brush), typeof(ImageToggleButton),
		new PropertyMetadata(Brushes.Transparent));
	#endregion

	#region -----------HoverForegroundBrushProperty-----------
	public Brush HoverForegroundBrush
	{
		get { return (Brush)GetValue(HoverForegroundBrushProperty); }
		set { SetValue(HoverForegroundBrushProperty, value); }
	}
	/// <summary>
	/// Both hover brushes default to transparent rather than null.
	/// </summary>
	public static readonly DependencyProperty HoverForegroundBrushProperty =
		DependencyProperty.Register("HoverForegroundBrush", typeof(Brush), typeof(ImageToggleButton),
		new PropertyMetadata(Brushes.Transparent));
	#endregion

	#region -----------CornerRadiusProperty-----------
	/// <summary>
	/// This is an int, not the CornerRadius struct used by ImageButton, so one radius covers all
	/// four corners; it defaults to 0.
	/// </summary>
	public int CornerRadius
	{
		get { return (int)GetValue(CornerRadiusProperty); }
		set { SetValue(CornerRadiusProperty, value); }
	}
	public static readonly DependencyProperty CornerRadiusProperty =
		DependencyProperty.Register("CornerRadius", typeof(int), typeof(ImageToggleButton),
		new PropertyMetadata(0));
	#endregion

	#region -----------HoverImageProperty-----------
	public ImageSource HoverImage
	{
		get { return (ImageSource)GetValue(HoverImageProperty); }
		set { SetValue(HoverImageProperty, value); }
	}
	public static readonly DependencyProperty HoverImageProperty =
		DependencyProperty.Register("HoverImage", typeof(ImageSource), typeof(ImageToggleButton));
	#endregion
    /// <summary>
    /// InitializeComponent must run before the control is used, since it builds the elements
    /// declared in the paired XAML.
    /// </summary>
    public ImageToggleButton()
    {
        InitializeComponent();
    }
}
