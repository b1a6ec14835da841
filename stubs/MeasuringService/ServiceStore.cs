// Part of the working replacement of the measuring web service (stubs/MeasuringService): the users and modules,
// kept in the JSON data file, and the work of each endpoint. Every reply is a JSON object with "status" (1 done,
// 0 refused), "warning" (why it was refused, or the check_module warning) and "result". Callers hold the lock.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace MeasuringService {
    public class ServiceStore {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions {
            PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
            WriteIndented = true
        };
        private readonly string dataPath;
        private readonly ServiceData data;

        // Read the data file, or start it from the seed file when it does not exist yet
        public ServiceStore(string dataPath, string seedPath) {
            this.dataPath = Path.GetFullPath(dataPath);
            bool exists = File.Exists(this.dataPath);
            data = JsonSerializer.Deserialize<ServiceData>(File.ReadAllText(exists ? this.dataPath : seedPath), Options);
            if (!exists) {
                Directory.CreateDirectory(Path.GetDirectoryName(this.dataPath));
                Save();
            }
        }
        private void Save() {
            string temp = dataPath + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(data, Options));
            File.Move(temp, dataPath, true);
        }
        private static JsonObject Reply(int status, string warning, JsonNode result) {
            return new JsonObject { ["status"] = status, ["warning"] = warning, ["result"] = result };
        }
        private static JsonObject Done(JsonNode result) {
            return Reply(1, "", result);
        }
        public static JsonObject Refused(string warning) {
            return Reply(0, warning, new JsonObject());
        }

        private UserRecord FindUser(string email) {
            return data.Users.Find(u => string.Equals(u.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));
        }
        private UserRecord FindUser(int id) {
            return data.Users.Find(u => u.Id == id);
        }
        private ModuleRecord FindModule(string serialNo) {
            return data.Modules.Find(m => string.Equals(m.SerialNo, serialNo.Trim(), StringComparison.OrdinalIgnoreCase));
        }
        private static void SetPassword(UserRecord user, string password) {
            user.PasswordSalt = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            user.PasswordHash = Hash(password, user.PasswordSalt);
        }
        private static string Hash(string password, string salt) {
            return Convert.ToHexString(Rfc2898DeriveBytes.Pbkdf2(password, Convert.FromHexString(salt), 100000, HashAlgorithmName.SHA256, 32));
        }
        private static JsonObject ModuleJson(ModuleRecord module) {
            return new JsonObject {
                ["module_id"] = module.Id,
                ["serial_no"] = module.SerialNo,
                ["mac_address"] = module.MacAddress,
                ["module_name"] = module.Name
            };
        }

        // register_user: email, name, address, mobile, country, language, password, platform
        public JsonObject RegisterUser(Fields f) {
            string email = f.Text("email", true).Trim();
            var user = new UserRecord {
                Id = data.Users.Count == 0 ? 1 : data.Users.Max(u => u.Id) + 1,
                Email = email,
                Name = f.Text("name", true),
                Address = f.Text("address"),
                Mobile = f.Text("mobile"),
                Country = f.Text("country"),
                Language = f.Text("language"),
                Platform = f.Text("platform"),
                // No mail goes out from here, so a new account counts as verified
                IsVerified = true
            };
            string password = f.Text("password", true);
            if (FindUser(email) != null) {
                return Refused("E-mail already registered");
            }
            SetPassword(user, password);
            data.Users.Add(user);
            Save();
            return Done(new JsonObject { ["user_id"] = user.Id });
        }
        // login_user: email, password; answers the user and the modules registered to them
        public JsonObject LoginUser(Fields f) {
            UserRecord user = FindUser(f.Text("email", true));
            if (user == null || Hash(f.Text("password"), user.PasswordSalt) != user.PasswordHash) {
                return Refused("Wrong e-mail or password");
            }
            var modules = new JsonArray(data.Modules.Where(m => m.UserId == user.Id).Select(m => (JsonNode)ModuleJson(m)).ToArray());
            var json = new JsonObject { ["id"] = user.Id, ["name"] = user.Name, ["email"] = user.Email, ["is_verified"] = user.IsVerified };
            return Done(new JsonObject { ["user"] = json, ["modules"] = modules });
        }
        // update_user_detail: user_id, email, password, country, language, name
        public JsonObject UpdateUserDetail(Fields f) {
            UserRecord user = FindUser(f.Int("user_id"));
            if (user == null) {
                return Refused("User not found");
            }
            string email = f.Text("email", true).Trim();
            UserRecord other = FindUser(email);
            if (other != null && other != user) {
                return Refused("E-mail already registered");
            }
            user.Name = f.Text("name", true);
            user.Country = f.Text("country");
            user.Language = f.Text("language");
            SetPassword(user, f.Text("password", true));
            user.Email = email;
            Save();
            return Done(new JsonObject { ["user_id"] = user.Id });
        }
        // reset_user_password: email; the new password goes out in the mail, which this service prints
        public JsonObject ResetUserPassword(Fields f) {
            UserRecord user = FindUser(f.Text("email", true));
            if (user == null) {
                return Refused("E-mail not registered");
            }
            string password = RandomNumberGenerator.GetString("abcdefghjkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789", 10);
            SetPassword(user, password);
            Save();
            Console.WriteLine("Mail to " + user.Email + ": your new password is " + password);
            return Done(new JsonObject());
        }
        // resend_verification: email; the mail is printed, and accounts here are verified at registration
        public JsonObject ResendVerification(Fields f) {
            UserRecord user = FindUser(f.Text("email", true));
            if (user == null) {
                return Refused("E-mail not registered");
            }
            Console.WriteLine("Mail to " + user.Email + ": please verify your e-mail address");
            return Done(new JsonObject { ["is_verified"] = user.IsVerified });
        }

        // check_module (GET): serial_no, user_id; the warning tells when another user holds the module
        public JsonObject CheckModule(Fields f) {
            int userId = f.Int("user_id");
            ModuleRecord module = FindModule(f.Text("serial_no", true));
            if (module == null) {
                return Refused("Module not found");
            }
            string warning = module.UserId != 0 && module.UserId != userId ? "Module connected to a User" : "";
            return Reply(1, warning, new JsonObject {
                ["id"] = module.Id,
                ["serial_no"] = module.SerialNo,
                ["is_blocked"] = module.IsBlocked,
                ["blocked_message"] = module.BlockedMessage ?? ""
            });
        }
        // register_module_for_user: user_id, serial_no, password, module_name
        public JsonObject RegisterModuleForUser(Fields f) {
            UserRecord user = FindUser(f.Int("user_id"));
            ModuleRecord module = FindModule(f.Text("serial_no", true));
            string password = f.Text("password", true);
            string name = f.Text("module_name", true);
            if (user == null) {
                return Refused("User not found");
            }
            if (module == null) {
                return Refused("Module not found");
            }
            if (module.IsBlocked) {
                return Refused(module.BlockedMessage);
            }
            if (module.UserId != 0 && module.UserId != user.Id) {
                return Refused("Module connected to a User");
            }
            module.UserId = user.Id;
            module.Password = password;
            module.Name = name;
            Save();
            return Done(ModuleJson(module));
        }
        // de_register_module_for_user: user_id, serial_no; only the user who holds the module
        public JsonObject DeRegisterModuleForUser(Fields f) {
            int userId = f.Int("user_id");
            ModuleRecord module = FindModule(f.Text("serial_no", true));
            if (module == null || module.UserId != userId) {
                return Refused("Module not registered to this user");
            }
            module.UserId = 0;
            Save();
            return Done(new JsonObject());
        }
        // use_module: password, serial_no, user_id; any known user with the module's password may use it
        public JsonObject UseModule(Fields f) {
            UserRecord user = FindUser(f.Int("user_id"));
            ModuleRecord module = FindModule(f.Text("serial_no", true));
            string password = f.Text("password");
            if (user == null) {
                return Refused("User not found");
            }
            if (module == null) {
                return Refused("Module not found");
            }
            if (module.IsBlocked) {
                return Refused(module.BlockedMessage);
            }
            if (password != module.Password) {
                return Refused("Wrong module password");
            }
            return Done(ModuleJson(module));
        }
        // change_module_password: password, user_id, serial_no; only the user who holds the module
        public JsonObject ChangeModulePassword(Fields f) {
            string password = f.Text("password", true);
            int userId = f.Int("user_id");
            ModuleRecord module = FindModule(f.Text("serial_no", true));
            if (module == null || module.UserId != userId) {
                return Refused("Module not registered to this user");
            }
            module.Password = password;
            Save();
            return Done(new JsonObject());
        }
        // return_the_calibration: serial_no, mac_address, user_id
        public JsonObject ReturnTheCalibration(Fields f) {
            UserRecord user = FindUser(f.Int("user_id"));
            ModuleRecord module = FindModule(f.Text("serial_no", true));
            string mac = f.Text("mac_address", true);
            if (user == null) {
                return Refused("User not found");
            }
            if (module == null || !string.Equals(module.MacAddress, mac.Trim(), StringComparison.OrdinalIgnoreCase)) {
                return Refused("Module not found");
            }
            if (module.Calibration == null) {
                return Refused("No calibration for this module");
            }
            return Done(new JsonObject { ["serial_no"] = module.SerialNo, ["calibration"] = module.Calibration.DeepClone() });
        }

        // get_features_for_user, get_features_for_module: a licence check, always refused (no features)
        public JsonObject GetFeatures(Fields f) {
            return Reply(0, "No features available", new JsonArray());
        }
        // user_had_free_subscription: a trial check, always refused (no trial granted)
        public JsonObject UserHadFreeSubscription(Fields f) {
            return Reply(0, "No free trial available", 0);
        }
    }
}
