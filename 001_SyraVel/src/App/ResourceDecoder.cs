namespace App {
    internal class ResourceDecoder {
        /// <summary>
        /// The stream must be seekable, because Length and Position are used; seed is not read.
        /// </summary>
        internal static byte[] ReadPayload(long seed, System.IO.Stream stream) {
            int index;
            // Skips three header bytes; the fourth byte holds the flags.
            for (index = 1; index < 4; index++) {
                stream.ReadByte();
            }
            ushort flags = (ushort)stream.ReadByte();
            // The flag byte is stored inverted, so bit 0x20 being clear in the file turns
            // inversion on.
            flags = (ushort)~flags;
            byte[] data = new byte[stream.Length - stream.Position];
            // A single Read is assumed to fill the array; a short read would leave trailing zeros.
            int read = stream.Read(data, 0, data.Length);
            if ((flags & 0x20) != 0) {
                for (int i = 0; i < data.Length; i++) {
                    data[i] = (byte)~data[i];
                }
            }
            return data;
        }
    }
}
