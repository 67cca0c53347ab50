using System.Collections.Generic;

namespace ControlLibrary2015.WindowsApi
{
    /// <summary>
    /// Virtual-key codes by the lower-case Text or Tag of the virtual keyboard's buttons.
    /// </summary>
    public static class WindowsApiVirtualKeyboardCodes
    {
        public static readonly Dictionary<string, byte> keys = new Dictionary<string, byte>
        {
            { "back", 0x08 }, { "tab", 0x09 }, { "shift", 0x10 }, { "ctrl", 0x11 }, { "alt", 0x12 }, { "caps", 0x14 },
            { "esc", 0x1B }, { " ", 0x20 }, { "left", 0x25 }, { "up", 0x26 }, { "right", 0x27 }, { "down", 0x28 },
            { "0", 0x30 }, { "1", 0x31 }, { "2", 0x32 }, { "3", 0x33 }, { "4", 0x34 },
            { "5", 0x35 }, { "6", 0x36 }, { "7", 0x37 }, { "8", 0x38 }, { "9", 0x39 },
            { "a", 0x41 }, { "b", 0x42 }, { "c", 0x43 }, { "d", 0x44 }, { "e", 0x45 }, { "f", 0x46 }, { "g", 0x47 },
            { "h", 0x48 }, { "i", 0x49 }, { "j", 0x4A }, { "k", 0x4B }, { "l", 0x4C }, { "m", 0x4D }, { "n", 0x4E },
            { "o", 0x4F }, { "p", 0x50 }, { "q", 0x51 }, { "r", 0x52 }, { "s", 0x53 }, { "t", 0x54 }, { "u", 0x55 },
            { "v", 0x56 }, { "w", 0x57 }, { "x", 0x58 }, { "y", 0x59 }, { "z", 0x5A },
            { ",", 0xBC }, { "-", 0xBD }, { ".", 0xBE },
            // With Shift held the "-" key shows and sends "_", which is the same key.
            { "_", 0xBD },
        };
    }
}
