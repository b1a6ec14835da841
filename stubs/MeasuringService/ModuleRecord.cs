// Part of the working replacement of the measuring web service (stubs/MeasuringService): a motion module as the
// data file keeps it. UserId is the user who registered it (0: nobody).
using System.Text.Json.Nodes;

namespace MeasuringService {
    public class ModuleRecord {
        public int Id { get; set; }
        public string SerialNo { get; set; }
        public string MacAddress { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public bool IsBlocked { get; set; }
        public string BlockedMessage { get; set; }
        public int UserId { get; set; }
        public JsonNode Calibration { get; set; }
    }
}
