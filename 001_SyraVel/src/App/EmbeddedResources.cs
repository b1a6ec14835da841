namespace App {
    internal class EmbeddedResources {

        internal static byte[] Buffer;

        /// <summary>
        /// Runs once per app domain, before the first use of any member, so every reader below sees
        /// the decoded buffer.
        /// </summary>
        static EmbeddedResources() {
            if (Buffer == null) {
                string resourceName = "TW9hc3VyZUxpYiU=";
                byte[] nameBytes = System.Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                // A null stream from a missing resource makes the decoder throw here, which fails
                // the type initializer and every later call.
                Buffer = App.ResourceDecoder.ReadPayload(97, stream);
            }
        }


        /// <summary>
        /// Offsets are byte positions into the decoded buffer; values are read in the machine's
        /// byte order.
        /// </summary>
        internal static int ReadInt(int offset) {
            return System.BitConverter.ToInt32(Buffer, offset);
        }


        internal static long ReadLong(int offset) {
            return System.BitConverter.ToInt64(Buffer, offset);
        }


        internal static float ReadFloat(int offset) {
            return System.BitConverter.ToSingle(Buffer, offset);
        }


        internal static double ReadDouble(int offset) {
            return System.BitConverter.ToDouble(Buffer, offset);
        }


        /// <summary>
        /// A length prefix precedes the block: high bit clear means one byte (0 to 127), 10 means
        /// two bytes (14 bits), 11 means four bytes (30 bits).
        /// </summary>
        internal static void CopyBlock(System.Array target, int offset) {
            int length = 0;
            if ((Buffer[offset] & 0x80) == 0) {
                length = Buffer[offset];
                offset++;
            } else if ((Buffer[offset] & 0x40) == 0) {
                length = (Buffer[offset] & ~0x80) << 8;
                length |= Buffer[offset + 1];
                offset += 2;
            } else {
                length = (Buffer[offset] & ~0xC0) << 24;
                length |= Buffer[offset + 1] << 16;
                length |= Buffer[offset + 2] << 8;
                length |= Buffer[offset + 3];
                offset += 4;
            }
            // A zero length copies nothing and leaves the target unchanged.
            if (length < 1) {
                return;
            }
            // Length is in bytes, not elements, so eight bytes fill one double.
            System.Buffer.BlockCopy(Buffer, offset, target, 0, length);
        }
    }
}
