/*
 * Converts between numeric time values and TimeSpan for WPF bindings: Convert maps long
 * milliseconds or double seconds to a TimeSpan and a Duration to milliseconds, and ConvertBack
 * rebuilds a TimeSpan or Duration from long milliseconds.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace FormatFactory.View;

/// <summary>
/// Converter for millisecond to TimeSpan.
/// </summary>
public class MiliSecondToTimeSpanConverter : IValueConverter
{
    /// <inheritdoc/>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        switch (value)
        {
            // A long is read as milliseconds, so 1500 becomes 00:00:01.5.
            case long ts:
                return TimeSpan.FromMilliseconds(ts);
            // Automatic and Forever carry no TimeSpan and give 0, typed as a double.
            case Duration duration:
                return duration.HasTimeSpan ? duration.TimeSpan.TotalMilliseconds : 0;
            // A double is read as seconds, so 1.5 also becomes 00:00:01.5.
            case double d:
                return TimeSpan.FromSeconds(d);
            default:
                return 0d;
        }
    }

    /// <inheritdoc/>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Only a boxed long passes, so an int or double yields 0d.
        if (value is not (long))
        {
            return 0d;
        }

        TimeSpan ts = TimeSpan.FromMilliseconds((long)value);
        // Any other target type gets an instance from Activator.CreateInstance.
        return targetType == typeof(TimeSpan) ? ts
            : targetType == typeof(Duration) ? new Duration(ts)
            : Activator.CreateInstance(targetType);
    }
}
