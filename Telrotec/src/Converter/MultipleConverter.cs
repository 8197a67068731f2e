/*
 * Multiplies a numeric binding value by the converter parameter, both converted to double. For
 * example, 200 with parameter "2" gives 400. The converter is one-way only.
 */
using System;
using Windows.UI.Xaml.Data;

namespace Telrotec.Converter
{
   public class MultipleConverter : IValueConverter
   {
       public object Convert(object value, Type targetType, object parameter, string language)
       {
           var v = System.Convert.ToDouble(value);
           var rate = System.Convert.ToDouble(parameter);
           return v * rate;
       }

       public object ConvertBack(object value, Type targetType, object parameter, string language)
       {
           throw new NotImplementedException();
       }
   }
}
