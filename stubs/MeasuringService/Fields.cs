// Part of the working replacement of the measuring web service (stubs/MeasuringService): the keys of one request,
// from its JSON body or its query string. A missing or malformed key throws InvalidDataException, which the
// service answers with status 0 and the message as warning.
using System;
using System.Globalization;
using System.IO;

namespace MeasuringService {
    public class Fields {
        private readonly Func<string, string> lookup;

        public Fields(Func<string, string> lookup) {
            this.lookup = lookup;
        }
        // A string key; a required one may not be empty
        public string Text(string key, bool required = false) {
            string value = lookup(key);
            if (value == null || (required && value.Trim().Length == 0)) {
                throw new InvalidDataException("Missing " + key);
            }
            return value;
        }
        // A whole-number key (sent unquoted in a body, as text in a query)
        public int Int(string key) {
            int value;
            if (!int.TryParse(Text(key, true), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) {
                throw new InvalidDataException("Not a number: " + key);
            }
            return value;
        }
    }
}
