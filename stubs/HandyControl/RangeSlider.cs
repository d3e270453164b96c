// Stand-in for HandyControl's RangeSlider (not served here): two sliders, one for each end of the
// range, the start kept at or below the end.
using HandyControl.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace HandyControl.Controls
{
    /// <summary>
    /// Stacks two WPF Sliders, each bound to Minimum, Maximum and SmallChange and two-way to one
    /// end of the range, so the first moves ValueStart and the second ValueEnd. Coercion holds
    /// ValueStart at or below ValueEnd and ValueEnd at or above ValueStart; since both start at 0,
    /// setting ValueStart to 5 first leaves it at 0, so ValueEnd has to be raised first. Each
    /// change raises the bubbling ValueChanged with the old and new DoubleRange.
    /// </summary>
    public class RangeSlider : ContentControl
    {
        public RangeSlider()
        {
            var panel = new StackPanel();
            panel.Children.Add(NewSlider(ValueStartProperty));
            panel.Children.Add(NewSlider(ValueEndProperty));
            Content = panel;
        }

        Slider NewSlider(DependencyProperty value)
        {
            var slider = new Slider();
            slider.SetBinding(RangeBase.MinimumProperty, new Binding(nameof(Minimum)) { Source = this });
            slider.SetBinding(RangeBase.MaximumProperty, new Binding(nameof(Maximum)) { Source = this });
            slider.SetBinding(RangeBase.SmallChangeProperty, new Binding(nameof(SmallChange)) { Source = this });
            slider.SetBinding(RangeBase.ValueProperty, new Binding(value.Name) { Source = this, Mode = BindingMode.TwoWay });
            return slider;
        }

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum),
            typeof(double), typeof(RangeSlider), new PropertyMetadata(0d));
        public double Minimum
        {
            get => (double)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum),
            typeof(double), typeof(RangeSlider), new PropertyMetadata(100d));
        public double Maximum
        {
            get => (double)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        public static readonly DependencyProperty SmallChangeProperty = DependencyProperty.Register(nameof(SmallChange),
            typeof(double), typeof(RangeSlider), new PropertyMetadata(1d));
        public double SmallChange
        {
            get => (double)GetValue(SmallChangeProperty);
            set => SetValue(SmallChangeProperty, value);
        }

        public static readonly DependencyProperty ValueStartProperty = DependencyProperty.Register(nameof(ValueStart),
            typeof(double), typeof(RangeSlider),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged,
                (d, v) => System.Math.Min((double)v, ((RangeSlider)d).ValueEnd)));
        public double ValueStart
        {
            get => (double)GetValue(ValueStartProperty);
            set => SetValue(ValueStartProperty, value);
        }

        public static readonly DependencyProperty ValueEndProperty = DependencyProperty.Register(nameof(ValueEnd),
            typeof(double), typeof(RangeSlider),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged,
                (d, v) => System.Math.Max((double)v, ((RangeSlider)d).ValueStart)));
        public double ValueEnd
        {
            get => (double)GetValue(ValueEndProperty);
            set => SetValue(ValueEndProperty, value);
        }

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(nameof(ValueChanged),
            RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<DoubleRange>), typeof(RangeSlider));
        public event RoutedPropertyChangedEventHandler<DoubleRange> ValueChanged
        {
            add => AddHandler(ValueChangedEvent, value);
            remove => RemoveHandler(ValueChangedEvent, value);
        }

        static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var slider = (RangeSlider)d;
            var range = new DoubleRange { Start = slider.ValueStart, End = slider.ValueEnd };
            var old = e.Property == ValueStartProperty
                ? new DoubleRange { Start = (double)e.OldValue, End = slider.ValueEnd }
                : new DoubleRange { Start = slider.ValueStart, End = (double)e.OldValue };
            slider.RaiseEvent(new RoutedPropertyChangedEventArgs<DoubleRange>(old, range, ValueChangedEvent));
        }
    }
}
