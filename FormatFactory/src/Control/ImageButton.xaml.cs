/*
 * A Button subclass that adds five dependency properties: normal and hover images, hover
 * background and foreground brushes, and a corner radius. XAML, styles and bindings can set these
 * values. The class runs no logic on them, and the constructor only loads the markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace FormatFactory.Control;

/// <summary>
/// ImageButton.xaml 的交互逻辑
/// </summary>
public partial class ImageButton : Button
{
	#region UnhoverImageProperty
	/// <summary>
	/// WPF's XAML loader and bindings call SetValue directly and skip these CLR wrappers, so logic
	/// added to a setter here would not run for values set in markup.
	/// </summary>
	public ImageSource UnhoverImage
	{
		get => (ImageSource)GetValue(UnhoverImageProperty);
		set { SetValue(UnhoverImageProperty, value); }
	}
	/// <summary>
	/// Registered without metadata, so UnhoverImage and HoverImage both default to null.
	/// </summary>
	public static readonly DependencyProperty UnhoverImageProperty =
		DependencyProperty.Register("UnhoverImage", typeof(ImageSource), typeof(ImageButton));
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
		DependencyProperty.Register("HoverBackgroundBrush", typeof(Brush), typeof(ImageButton),
		new PropertyMetadata(Brushes.Transparent));
	#endregion

	#region -----------HoverForegroundBrushProperty-----------
	public Brush HoverForegroundBrush
	{
		get { return (Brush)GetValue(HoverForegroundBrushProperty); }
		set { SetValue(HoverForegroundBrushProperty, value); }
	}
	/// <summary>
	/// Like the hover background, the hover foreground defaults to a transparent brush rather than
	/// null.
	/// </summary>
	public static readonly DependencyProperty HoverForegroundBrushProperty =
		DependencyProperty.Register("HoverForegroundBrush", typeof(Brush), typeof(ImageButton),
		new PropertyMetadata(Brushes.Transparent));
	#endregion

	#region -----------CornerRadiusProperty-----------
	public CornerRadius CornerRadius
	{
		get { return (CornerRadius)GetValue(CornerRadiusProperty); }
		set { SetValue(CornerRadiusProperty, value); }
	}
	/// <summary>
	/// Typed as the CornerRadius struct, so one value or four per-corner values can be given; the
	/// default of 0 gives square corners.
	/// </summary>
	public static readonly DependencyProperty CornerRadiusProperty =
		DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(ImageButton),
		new PropertyMetadata(new CornerRadius(0)));
	#endregion

	#region -----------HoverImageProperty-----------
	public ImageSource HoverImage
	{
		get { return (ImageSource)GetValue(HoverImageProperty); }
		set { SetValue(HoverImageProperty, value); }
	}
	public static readonly DependencyProperty HoverImageProperty =
		DependencyProperty.Register("HoverImage", typeof(ImageSource), typeof(ImageButton));
	#endregion
	public ImageButton()
    {
        InitializeComponent();
    }
}
