/// <summary>
/// XORs the input in place with key byte 1, the previous input byte plus three, and a byte from a
/// 16-bit generator state, then returns the same array; the key must have at least three bytes.
/// </summary>
internal static class StreamCipher {
    public static byte[] XorWithKeystream(byte[] key, byte[] input) {
        byte current;
        int length = input.Length;
        byte seed = (byte)(length + 11 ^ key[1] + 7);
        uint addKeys = (uint)(key[0] | (key[2] << 8)) + ((uint)seed << 3);
        ushort state = 0;
        for (int i = 0; i < length; i++) {
            // Only even indexes step the generator; the odd index after one uses the state's high
            // byte.
            if ((i & 1) == 0) {
                addKeys = (214013u * addKeys) + 2531011;
                state = (ushort)(addKeys >> 16);
            }

            byte low = (byte)state;
            state >>= 8;
            current = input[i];
            input[i] = (byte)(current ^ key[1] ^ (byte)(seed + 3) ^ low);
            seed = current;
        }
        return input;
    }
}
