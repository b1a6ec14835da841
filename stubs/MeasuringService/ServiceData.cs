// Part of the working replacement of the measuring web service (stubs/MeasuringService): the whole content of
// the JSON data file (and of seed.json, which lists the modules a new data file starts with).
using System.Collections.Generic;

namespace MeasuringService {
    public class ServiceData {
        public List<UserRecord> Users { get; set; } = new List<UserRecord>();
        public List<ModuleRecord> Modules { get; set; } = new List<ModuleRecord>();
    }
}
