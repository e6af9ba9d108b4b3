/*
 * Array converter for the mixer list that shows an empty string as the collapsed row text, leaving
 * element expansion and other conversions to ArrayConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace PCCMON
{
    class MixerListConverter : ArrayConverter
    {
      public override object ConvertTo(ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture,
        object value, Type destinationType)
      {
        if (destinationType == typeof(string))
        {
          return "";
        }
        return base.ConvertTo(context, culture,
          value, destinationType);
      }
    } 
}
