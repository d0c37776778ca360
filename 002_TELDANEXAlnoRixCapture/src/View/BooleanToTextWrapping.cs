/*
 * Turns a bool binding value into a TextWrapping: false gives NoWrap, and true gives
 * WrapWithOverflow. A value that cannot be unboxed to Boolean, including null, throws inside the
 * try; the error is logged and the result is WrapWithOverflow. ConvertBack always throws, so the
 * converter works one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Markup;
using System.Text.RegularExpressions;

using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using TELDANEX.AlnoRix.Capture.Util;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Model;

namespace TELDANEX.AlnoRix.Capture.View
{
    internal class BooleanToTextWrapping : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            try
            {
                if ((Boolean)value == false)
                {
                    return TextWrapping.NoWrap;
                }
            }
            catch (System.Exception ex)
            {
                LoggerPSC.Default.Error(string.Format("Failed to Convert.ErrorCode:{0}", ex.Message));
            }

            // Reached both for true and after a logged conversion failure.
            return TextWrapping.WrapWithOverflow;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
