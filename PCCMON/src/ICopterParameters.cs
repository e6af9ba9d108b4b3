/*
 * Defines the contract for a copter parameter set held as a raw byte buffer. The set is filled
 * from received bytes, saved and loaded, and exported to or imported from XML. It also tracks
 * which setting and mixer are current and which are being edited, along with the mixer
 * orientation.
 */
using System;
using System.Xml;

namespace PCCMON
{
    interface ICopterParameters
    {
        void    CopyFromBuffer      (byte[] bSourceBuffer, int iSize);
        void    CopyVersionsFromBuffer(byte[] bSourceBuffer, int iSize);
        void    Save                ();
        void    Load                ();
        int     CurrentSetting      ();
        int     CurrentMixer        ();
        
        
        int     CurSetting          { get; set; }
        string  Mixername           { get; set; }
        MixerEntry[] Mixers              { get; set; }
        byte[]  Buffer              { get;}
        int     SettingsVersion     { get;}
        int     SettingsSize        { get;}
        int     CurMixer            { get; set;}
        int     EditorMixer         { get; set; }
        int     EditorSetting       { get; set; }
        int     MixerOrientation    { get; set; }

        bool    LoadFromXML         ( XmlDocument oDoc );
        bool    SaveToXML           ( XmlDocument oDoc );
    }
}
