namespace PCCMON
{
    /// <summary>
    /// Commands of the serial control, sent as '$', command, parameter, command.
    /// </summary>
    class PCCckInterface
    {
        internal class PC_SERIAL_COMMAND
        {
            internal const byte EDIT_GAS = 1;
            internal const byte EDIT_ROLL = 2;
            internal const byte EDIT_PITCH = 3;
            internal const byte EDIT_YAW = 4;
            internal const byte EDIT_EXT1 = 5;
            internal const byte EDIT_EXT2 = 6;
            internal const byte EDIT_EXT3 = 7;
            internal const byte EDIT_EXT4 = 8;
            internal const byte EDIT_ROLLD = 9;
            internal const byte EDIT_NICKD = 10;
            internal const byte EDIT_YAWD = 11;
            // Parameter 1 starts the motors, 0 stops them.
            internal const byte EDIT_MOTORSTART = 12;
        }
    }
}
