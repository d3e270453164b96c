/*
 * A RadioButton subclass with the same image, hover and corner properties as ImageButton, plus a
 * background brush for the checked state. All six are plain dependency properties with no change
 * or coerce callbacks, so setting one only stores the value. The constructor loads the XAML
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace FormatFactory.Control;

/// <summary>
/// ImageRadioButton.xaml 的交互逻辑
/// </summary>
public partial class ImageRadioButton : RadioButton
{
	#region UnhoverImageProperty
	/// <summary>
	/// Setters only call SetValue, and markup and bindings bypass these wrappers, so any validation
	/// belongs in property metadata rather than here.
	/// </summary>
	public ImageSource UnhoverImage
	{
		get => (ImageSource)GetValue(UnhoverImageProperty);
		set { SetValue(UnhoverImageProperty, value); }
	}
	/// <summary>
	/// No metadata is given, so the unhover image defaults to null, as does HoverImage below.
	/// </summary>
	public static readonly DependencyProperty UnhoverImageProperty =
		DependencyProperty.Register("UnhoverImage", typeof(ImageSource), typeof(ImageRadioButton));
	#endregion

	#region -----------CheckedBackgroundBrushProperty-----------
	/// <summary>
	/// All three brush properties default to Brushes.Transparent, so leaving them unset yields a
	/// transparent brush rather than null.
	/// </summary>
	public Brush CheckedBackgroundBrush
	{
		get { return (Brush)GetValue(CheckedBackgroundBrushProperty); }
		set { SetValue(CheckedBackgroundBrushProperty, value); }
	}
	/// <summary>
	/// Defaults to transparent.
	/// </summary>
	public static readonly DependencyProperty CheckedBackgroundBrushProperty =
		DependencyProperty.Register("CheckedBackgroundBrush", typeof(Brush), typeof(ImageRadioButton),
		new PropertyMetadata(Brushes.Transparent));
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
		DependencyProperty.Register("HoverBackgroundBrush", typeof(Brush), typeof(ImageRadioButton),
		new PropertyMetadata(Brushes.Transparent));
	#endregion

	#region -----------HoverForegroundBrushProperty-----------
	public Brush HoverForegroundBrush
	{
		get { return (Brush)GetValue(HoverForegroundBrushProperty); }
		set { SetValue(HoverForegroundBrushProperty, value); }
	}
	public static readonly DependencyProperty HoverForegroundBrushProperty =
		DependencyProperty.Register("HoverForegroundBrush", typeof(Brush), typeof(ImageRadioButton),
		new PropertyMetadata(Brushes.Transparent));
	#endregion

	#region -----------CornerRadiusProperty-----------
	/// <summary>
	/// Unlike ImageButton, CornerRadius here is an int with a default of 0. It carries a single
	/// radius for all corners, and a XAML value such as "4,4,0,0" will not convert to it.
	/// </summary>
	public int CornerRadius
	{
		get { return (int)GetValue(CornerRadiusProperty); }
		set { SetValue(CornerRadiusProperty, value); }
	}
	public static readonly DependencyProperty CornerRadiusProperty =
		DependencyProperty.Register("CornerRadius", typeof(int), typeof(ImageRadioButton),
		new PropertyMetadata(0));
	#endregion

	#region -----------HoverImageProperty-----------
	public ImageSource HoverImage
	{
		get { return (ImageSource)GetValue(HoverImageProperty); }
		set { SetValue(HoverImageProperty, value); }
	}
	public static readonly DependencyProperty HoverImageProperty =
		DependencyProperty.Register("HoverImage", typeof(ImageSource), typeof(ImageRadioButton));
	#endregion

	public ImageRadioButton()
    {
        InitializeComponent();
    }
}
