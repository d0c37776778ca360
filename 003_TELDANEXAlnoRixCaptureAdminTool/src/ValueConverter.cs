/*
 * One-way WPF converters that subtract a fixed offset from a double binding value: 380 in
 * ValueConverter and 130 in ValueConverterHeight, so 1000 becomes 620 or 870. Input that is not a
 * double gives 0, and ConvertBack returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace TELDANEX.AlnoRix.Capture.AdminTool
{
	public class ValueConverter : IValueConverter
	{
		public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is double)
				return (double)value - 380;
			return 0d;
		}

		public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}

	public class ValueConverterHeight : IValueConverter
	{
		public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is double)
				return (double)value - 130;
			return 0d;
		}

		public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
}
