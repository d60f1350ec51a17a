/*
 * Turns a WPF key into the character it would type. The key is converted to a virtual key and a
 * scan code, and Win32 ToUnicode is asked for the character using a 256-entry keyboard state.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Input;

namespace VisualLibrary.Base.Helpers
{
    public static class KeyBoardUtilities
    {
        [DllImport("user32.dll")]
        private static extern int ToUnicode(uint virtualKey, uint scanCode, byte[] keyState,
            [Out, MarshalAs(UnmanagedType.LPWStr, SizeConst = 64)] StringBuilder buffer, int bufferSize, uint flags);

        [DllImport("user32.dll")]
        private static extern bool GetKeyboardState(byte[] keyState);

        [DllImport("user32.dll")]
        private static extern uint MapVirtualKey(uint code, uint mapType);

        /// <summary>
        /// The character a key types with the keyboard's current layout and state (or with the given
        /// modifiers); null when it types none, and for control characters when they are skipped.
        /// </summary>
        public static char? GetCharFromKey(Key key, ModifierKeys? modifiers = null, bool isSkipControlChars = true)
        {
            var virtualKey = (uint)KeyInterop.VirtualKeyFromKey(key);
            var keyState = new byte[256];
            GetKeyboardState(keyState);
            // Given modifiers replace only the Shift, Control and Alt entries, where the high bit
            // 0x80 means down; other state, such as Caps Lock, still comes from the keyboard.
            if (modifiers.HasValue)
            {
                keyState[0x10] = (byte)((modifiers.Value & ModifierKeys.Shift) != 0 ? 0x80 : 0);
                keyState[0x11] = (byte)((modifiers.Value & ModifierKeys.Control) != 0 ? 0x80 : 0);
                keyState[0x12] = (byte)((modifiers.Value & ModifierKeys.Alt) != 0 ? 0x80 : 0);
            }
            var scanCode = MapVirtualKey(virtualKey, 0);
            var buffer = new StringBuilder(2);
            var result = ToUnicode(virtualKey, scanCode, keyState, buffer, buffer.Capacity, 0);
            // ToUnicode returns the number of characters written, zero for none and a negative
            // value for a dead key, so only a positive count with text gives a character.
            if (result < 1 || buffer.Length == 0) return null;
            var c = buffer[0];
            // Example: Key.Enter types a carriage return, which is a control character, so null is
            // returned unless skipping is turned off.
            if (isSkipControlChars && char.IsControl(c)) return null;
            return c;
        }
    }
}
