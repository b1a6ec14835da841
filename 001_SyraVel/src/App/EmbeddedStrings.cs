namespace App {
    internal class EmbeddedStrings {

        internal static byte[] StringBuffer;

        /// <summary>
        /// Uses the same decoding as the numeric buffer but a separate resource, so the string
        /// offsets are separate from the numeric ones.
        /// </summary>
        static EmbeddedStrings() {
            if (StringBuffer == null) {
                string resourceName = "TW9hc3VyZUxpYiQ=";
                byte[] nameBytes = System.Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                StringBuffer = App.ResourceDecoder.ReadPayload(97, stream);
            }
        }


        /// <summary>
        /// The prefix uses the same one-, two- or four-byte length encoding as CopyBlock; the
        /// length counts bytes, not characters.
        /// </summary>
        internal static string ReadString(int offset) {
            int length = 0;
            if ((StringBuffer[offset] & 0x80) == 0) {
                length = StringBuffer[offset];
                offset++;
            } else if ((StringBuffer[offset] & 0x40) == 0) {
                length = (StringBuffer[offset] & ~0x80) << 8;
                length |= StringBuffer[offset + 1];
                offset += 2;
            } else {
                length = (StringBuffer[offset] & ~0xC0) << 24;
                length |= StringBuffer[offset + 1] << 16;
                length |= StringBuffer[offset + 2] << 8;
                length |= StringBuffer[offset + 3];
                offset += 4;
            }
            // A zero length returns an empty string instead of reading past the prefix.
            if (length < 1) {
                return string.Empty;
            }
            // The text is UTF-16 little-endian, two bytes per character, so a valid length is
            // even.
            string text = System.Text.Encoding.Unicode.GetString(StringBuffer, offset, length);
            return text;
        }
    }
}
