/*
 * Uses the same one-byte output encoding as CopterPort, but the channel nibble is read and written
 * as PortChannel2, which names channels up to EXT8. Getters decode bBuffer[iIndex], and setters
 * patch only their own bits in place. The shared buffer and index must therefore be set before
 * use, and edits land directly in that buffer. CopterPortConverter2 builds the collapsed grid
 * summary from the three properties.
 */
using System;
using System.ComponentModel;

namespace PCCMON
{
    class CopterPortConverter2 : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
          System.Globalization.CultureInfo culture,
          object value, Type destinationType)
        {
            // For example, a byte of 0x80 gives "False, Digital, EXT8": bit 0 is clear, bits 1 and
            // 3 are clear, and the high nibble is 8.
            if (destinationType == typeof(string))
            {
                CopterPort2 port = (CopterPort2)value;
                return port.PortEnable.ToString() + ", " +
                    port.PortType1.ToString() + ", " +
                    port.PortChannel1.ToString();
            }
            return base.ConvertTo(context, culture,
              value, destinationType);
        }
    }

    [DescriptionAttribute("Ausgang <Eingeschaltet>,<Typ>,<Kanal>"), TypeConverterAttribute(typeof(CopterPortConverter2))]
    class CopterPort2
    {
        public int iIndex;
        public byte[] bBuffer;
        public enum PortType
        {
            PWM, Digital, PWM_YAW
        }
        public enum PortChannel2
        {
            None, EXT1, EXT2, EXT3, EXT4, EXT5, EXT6, EXT7, EXT8
        }
        bool IsPortEnabled(byte x)
        {
            return (x & 1) != 0;
        }
        PortType GetPortType(byte x)
        {
            // PWM wins when bits 1 and 3 are both set; with neither bit set the output is Digital.
            if ((x & 2) != 0) return PortType.PWM;
            if ((x&8)!=0) return PortType.PWM_YAW;
            return PortType.Digital;
        }
        PortChannel2 GetPortChannel(byte x)
        {
            // Nibble values 9 to 15 have no name in PortChannel2 and pass through as raw numbers.
            return (PortChannel2)((x >> 4) & 0x0f);
        }
        void SetPortType(int iIndex, PortType enType)
        {
            // Mask 0xf5 drops only the two type bits before the chosen type bit is set.
            bBuffer[iIndex] &= 0xf5;
            switch (enType)
            {
                case PortType.PWM: bBuffer[iIndex] |= 2; break;
                case PortType.Digital: bBuffer[iIndex] |= 0; break;
                case PortType.PWM_YAW: bBuffer[iIndex] |= 8; break;
                
            }
        }
        void SetPortChannel(int iIndex, PortChannel2 enChannel)
        {
            // All eight channels fit in the four high bits; EXT8 shifts to 0x80.
            bBuffer[iIndex] &= 0x0f;
            bBuffer[iIndex] |= (byte)(((byte)enChannel) << 4);
        }
        void EnablePort(int iIndex, bool fEnable)
        {
            // Only bit 0 changes; the type and channel bits are kept.
            if (fEnable) bBuffer[iIndex] |= 1; else bBuffer[iIndex] &= 0xfe;
        }
        [DescriptionAttribute("Aktiviert den schaltbaren Ausgang"), NotifyParentProperty(true), Category("Ausgang"), DisplayName("Eingeschaltet")]
        [Tab("Extras")]
        public bool PortEnable
        {
            get
            {
                return IsPortEnabled(bBuffer[iIndex]);
            }
            set { EnablePort(iIndex, value); }
        }
        [Tab("Extras")]
        [NotifyParentProperty(true), Category("Ausgang"), DisplayName("Typ"), DescriptionAttribute("Typ des schaltbaren Ausgangs (PWM für Servos, Digital für LEDs)")]
        public PortType PortType1
        {
            get
            {
                return GetPortType(bBuffer[iIndex]);
            }
            set { SetPortType(iIndex, value); }
        }
        [Tab("Extras")]
        [NotifyParentProperty(true), Category("Ausgang"), DisplayName("Kanal"), DescriptionAttribute("EXT-Kanal des schaltbaren Ausgangs")]
        public PortChannel2 PortChannel1
        {
            get
            {
                return GetPortChannel(bBuffer[iIndex]);
            }
            set { SetPortChannel(iIndex, value); }
        }
    }

    
}
