/*
 * A user control that holds a long-valued range, StartValue to EndValue, inside Minimum and
 * Maximum, plus a CurrentValue kept within that selected range. Coercion clamps CurrentValue
 * whenever it is set. The ValueChanged handler reassigns CurrentValue so it is clamped again after
 * the range changes. The defaults give a 0 to 100 span with the whole span selected.
 */
using HandyControl.Data;
using System.Windows;
using System.Windows.Controls;

namespace FormatFactory.Control;

/// <summary>
/// SelectionRangeSlider.xaml 的交互逻辑
/// </summary>
public partial class SelectionRangeSlider : UserControl
{
    public long EndValue
    {
        get => (long)GetValue(EndValueProperty);
        set { SetValue(EndValueProperty, value); }
    }

    public long SmallChange
    {
        get => (long)GetValue(SmallChangeProperty);
        set { SetValue(SmallChangeProperty, value); }
    }

    public static readonly DependencyProperty EndValueProperty =
        DependencyProperty.Register("EndValue", typeof(long), typeof(SelectionRangeSlider),
            new PropertyMetadata((long)100));

    public static readonly DependencyProperty SmallChangeProperty =
        DependencyProperty.Register("SmallChange", typeof(long), typeof(SelectionRangeSlider),
            new PropertyMetadata((long)100));

    public long Maximum
    {
        get => (long)GetValue(MaximumProperty);
        set { SetValue(MaximumProperty, value); }
    }

    public long Minimum
    {
        get => (long)GetValue(MinimumProperty);
        set => SetValue(MinimumProperty, value);
    }

    public long StartValue
    {
        get => (long)GetValue(StartValueProperty);
        set => SetValue(StartValueProperty, value);
    }

    public long CurrentValue
    {
        get => (long)GetValue(CurrentValueProperty);
        set
        {
            SetValue(CurrentValueProperty, value);
        }
    }
    public static readonly DependencyProperty StartValueProperty =
    DependencyProperty.Register(nameof(StartValue), typeof(long), typeof(SelectionRangeSlider),
        new PropertyMetadata((long)0));

    /// <summary>
    /// The third metadata argument is the coerce callback; no change callback is registered.
    /// </summary>
    public static readonly DependencyProperty CurrentValueProperty =
        DependencyProperty.Register(nameof(CurrentValue), typeof(long), typeof(SelectionRangeSlider),
            new PropertyMetadata((long)0, null, CurrentValueCoerceValueCallback));


    public static readonly DependencyProperty MaximumProperty =
        DependencyProperty.Register("Maximum", typeof(long), typeof(SelectionRangeSlider), new PropertyMetadata((long)100));

    public static readonly DependencyProperty MinimumProperty =
        DependencyProperty.Register("Minimum", typeof(long), typeof(SelectionRangeSlider), new PropertyMetadata((long)0));

    public static readonly DependencyProperty SelectionValueProperty;
    /// <summary>
    /// Clamps against EndValue first, then StartValue: with Start 10 and End 50, an input of 70
    /// gives 50 and 5 gives 10. If End is below Start, End wins for values above it, so Start 60,
    /// End 50 and value 55 return 50.
    /// </summary>
    public static object CurrentValueCoerceValueCallback(DependencyObject d, object baseValue)
    {
        var currentValue = (long)baseValue;
        var control = d as SelectionRangeSlider;
        if (currentValue > control.EndValue)
        {
            return control.EndValue;
        }
        else if (currentValue < control.StartValue)
        {
            return control.StartValue;
        }
        return currentValue;
    }

    public SelectionRangeSlider()
    {
        InitializeComponent();
    }

    /// <summary>
    /// StartValue and EndValue have no callbacks, so narrowing the range does not re-coerce
    /// CurrentValue by itself. Assigning it here clamps it and runs the coerce callback again.
    /// </summary>
    private void RangeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<DoubleRange> e)
    {
        if (CurrentValue > EndValue)
        {
            CurrentValue = EndValue;
        }

        if (CurrentValue < StartValue)
        {
            CurrentValue = StartValue;
        }
    }
}
