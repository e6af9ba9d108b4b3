/*
 * Two array converters for lists of output entries. Both give a blank string as the collapsed text
 * of the array row. Expansion into elements and every other conversion are left to ArrayConverter.
 * The two classes are identical apart from their names.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace PCCMON
{
    class CopterPortListConverter : ArrayConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
          System.Globalization.CultureInfo culture,
          object value, Type destinationType)
        {
            // An empty string replaces the base converter's summary text for the collapsed row.
            if (destinationType == typeof(string))
            {
                return "";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    class CopterPortListConverter2 : ArrayConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
          System.Globalization.CultureInfo culture,
          object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return "";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
