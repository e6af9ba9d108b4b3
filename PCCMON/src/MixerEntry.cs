/*
 * Presents one motor's mixer row, four consecutive bytes at iIndex in a shared buffer, as Gas,
 * Nick, Roll and Yaw grid properties. Getters read the bytes as signed values, and setters clamp
 * before writing back in place, so bBuffer and iIndex must be set first. MixerEntryConverter
 * builds the collapsed summary text, such as "32, 0, -32, 0".
 */
using System;
using System.ComponentModel;

namespace PCCMON
{
    class MixerEntryConverter : ExpandableObjectConverter
      {
        public override object ConvertTo(ITypeDescriptorContext context,
          System.Globalization.CultureInfo culture,
          object value, Type destinationType)
        {
          if (destinationType == typeof(string))
          {
            MixerEntry entry = (MixerEntry)value;
            return entry.Gas.ToString()+", "+entry.Nick.ToString()+", "+entry.Roll.ToString()+", "+entry.Yaw.ToString();
          }
          return base.ConvertTo(context, culture,
            value, destinationType);
        }
      }

      [TypeConverterAttribute(typeof(MixerEntryConverter))]
      class MixerEntry
      {
        public int iIndex;
        public byte[] bBuffer;
        [NotifyParentProperty(true), Category("Mixer"), DisplayName("Gas"), DescriptionAttribute("Gasanteil für den Motor")]
        [Tab("Mixer")]
        public int Gas
        {
          get
          {
            // Casting through sbyte maps bytes above 127 to negatives; for example, 0xE0 reads as
            // -32.
            return (sbyte)bBuffer[iIndex];
          }
          // Gas is kept to 0..32, so any negative input is stored as 0.
          set { bBuffer[iIndex] = (byte)Limiter.Limit(value, 0, 32); }
        }
        [NotifyParentProperty(true), Category("Mixer"), DisplayName("Nick"), DescriptionAttribute("Nickanteil für den Motor")]
        [Tab("Mixer")]
        public int Nick
        {
          get
          {
            return (sbyte)bBuffer[iIndex + 1];
          }
          // Nick, Roll and Yaw accept -32..32. A value of -32 cast to byte is stored as 0xE0 and
          // reads back as -32.
          set { bBuffer[iIndex + 1] = (byte)Limiter.Limit(value, -32, 32); }
        }
        [NotifyParentProperty(true), Category("Mixer"), DisplayName("Roll"), DescriptionAttribute("Rollanteil für den Motor")]
        [Tab("Mixer")]
        public int Roll
        {
          get
          {
            return (sbyte)bBuffer[iIndex + 2];
          }
          set { bBuffer[iIndex + 2] = (byte)Limiter.Limit(value, -32, 32); }
        }
        [NotifyParentProperty(true), Category("Mixer"), DisplayName("Gier"), DescriptionAttribute("Gieranteil für den Motor")]
        [Tab("Mixer")]
        public int Yaw
        {
          get
          {
            return (sbyte)bBuffer[iIndex + 3];
          }
          set { bBuffer[iIndex + 3] = (byte)Limiter.Limit(value, -32, 32); }
        }
      }


}
