/*
 * Turns a TimeSpan into whole milliseconds as a long for WPF bindings, also accepting Duration and
 * double-seconds input, and ConvertBack rebuilds a TimeSpan or Duration from long milliseconds.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace FormatFactory.View;

/// <summary>
/// Converter for TimeSpan to milliseconds.
/// </summary>
public class TimeSpanToSecondsConverter : IValueConverter
{
    /// <inheritdoc/>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        switch (value)
        {
            case TimeSpan ts:
                // The cast truncates toward zero, so 1.9 ms gives 1.
                return (long)ts.TotalMilliseconds;
            case Duration duration:
                // Automatic and Forever have no TimeSpan and give 0.
                return duration.HasTimeSpan ? duration.TimeSpan.TotalMilliseconds : 0;
            case double d:
                // A double is taken as seconds and comes back as a TimeSpan.
                return TimeSpan.FromSeconds(d);
            default:
                return 0d;
        }
    }

    /// <inheritdoc/>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Any input other than a boxed long, an int included, returns 0d.
        if (value is not (long))
        {
            return 0d;
        }

        TimeSpan ts = TimeSpan.FromMilliseconds((long)value);
        // Other target types receive an instance from Activator.CreateInstance.
        return targetType == typeof(TimeSpan) ? ts
            : targetType == typeof(Duration) ? new Duration(ts)
            : Activator.CreateInstance(targetType);
    }
}
