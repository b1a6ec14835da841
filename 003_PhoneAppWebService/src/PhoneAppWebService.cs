/*
 * Wraps a remote JSON web service. Each public method builds a request and passes it to one of two
 * private helpers: Post sends a JSON body, and CallProduction sends a GET with a query string.
 * Both helpers block the caller while they send to the base URL chosen in the constructor plus an
 * action path. Each raises RequestSent on a background task before the call and RequestReceived on
 * another task after a successful read, so handlers can run in any order relative to the caller.
 * Any failure while sending or reading returns null, so callers must check for null before using
 * the result.
 */
using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.IO;

namespace PhoneAppWebService {
    public class PhoneAppWebService {
        // Request sent event
        public event EventHandler<string> RequestSent;
        // Request received event
        public event EventHandler<string> RequestReceived;
        // No internet
        public event EventHandler<string> NoInternet;
        /// <summary>
        /// Base URL that always ends in exactly one slash, so action paths such as "app/login_user"
        /// are appended directly.
        /// </summary>
        private string PRODUCTIONWEBSERVICEURL;
        public PhoneAppWebService() {
            // Set the server URL: MEASURING_SERVICE_URL when set, else the production server
            string url = Environment.GetEnvironmentVariable("MEASURING_SERVICE_URL");
            PRODUCTIONWEBSERVICEURL = string.IsNullOrEmpty(url) ? "https://app.measuring-service.example/" : url.TrimEnd('/') + "/";
        }
        // Escape a value for use inside a JSON string literal
        private static string Escape(string value) {
            if (value == null) {
                return null;
            }
            // JsonConvert.ToString returns the value as a complete JSON string literal with its
            // surrounding double quotes and escapes, so for a"b it gives "a\"b".
            var quoted = JsonConvert.ToString(value);
            // Drops the first and last characters, which are the surrounding quotes, leaving a\"b
            // ready to sit between the quotes the callers write themselves.
            return quoted.Substring(1, quoted.Length - 2);
        }
        private JObject Post(string action, string jsonObject) {
            // The handler gets the action path and runs on a task that is started but never
            // awaited, so it may still be running after Post returns.
            Task task = new Task(() => {
                RequestSent?.Invoke(this, action);
            });
            task.Start();
            var receivedData = false;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(PRODUCTIONWEBSERVICEURL + action);
            var objText = string.Empty;
            try {
                request.ContentType = "application/json";
                request.Method = "POST";
                // ServicePointManager is static, so this sets the allowed protocols for every
                // later request in the process, not just this one.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11;
                using (var streamWriter = new StreamWriter(request.GetRequestStream())) {
                    streamWriter.Write(jsonObject);
                    streamWriter.Flush();
                    streamWriter.Close();
                }
                // GetResponse throws a WebException on error status codes as well as on network
                // failures, so both cases go to the catch and Post returns null.
                var httpResponse = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream())) {
                    objText = streamReader.ReadToEnd();
                }
                receivedData = true;
            } catch (Exception e) {
                Console.Write(e.InnerException);
            }
            task = new Task(() => {
                // receivedData is read when the task runs, after the try block has finished, so
                // RequestReceived fires only when the body was fully read.
                if (receivedData) {
                    RequestReceived?.Invoke(this, action);
                }
            });
            task.Start();
            // Parsing happens outside the try, so a body that is not a JSON object throws to the
            // caller instead of returning null.
            return receivedData == false ? null : JObject.Parse(objText);
        }
        private JObject CallProduction(string action) {
            var receivedData = false;
            Task task = new Task(() => {
                RequestSent?.Invoke(this, action);
            });
            task.Start();
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(PRODUCTIONWEBSERVICEURL + action);
            var objText = string.Empty;
            try {
                request.Method = "GET";
                // Lets the response stream transparently decode gzip or deflate bodies before the
                // StreamReader reads them.
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                using (var response = (HttpWebResponse)request.GetResponse()) {
                    using (var stream = response.GetResponseStream()) {
                        using (var sr = new StreamReader(stream)) {
                            objText = sr.ReadToEnd();
                        }
                    }
                }
                receivedData = true;
            } catch (Exception) {
            }
            task = new Task(() =>
            {
                if (receivedData) {
                    RequestReceived?.Invoke(this, action);
                }
            });
            task.Start();
            return receivedData == false ? null : JObject.Parse(objText);
        }
        // Register user
        public JObject RegisterUser(string email, string name, string address, string mobile, string country, string language, string password, string platform) {
            // The JSON is built by concatenation with every string value run through Escape. A
            // null argument becomes an empty string, because Escape returns null and concatenating
            // null adds nothing.
            string json = "{\"email\":\"" + Escape(email) + "\",\"name\":\"" + Escape(name) + "\",\"address\":\"" + Escape(address) + "\",\"mobile\":\"" + Escape(mobile) + "\",\"country\":\"" + Escape(country) + "\",\"language\":\"" + Escape(language) + "\",\"password\":\"" + Escape(password) + "\",\"platform\":\"" + Escape(platform) + "\"}";
            return Post("app/register_user", json);
        }
        // Reset user password
        public JObject ResetPassword(string email) {
            string json = "{\"email\":\"" + Escape(email) + "\"}";
            return Post("app/reset_user_password", json);
        }
        // Login user
        public JObject LoginUser(string email, string password) {
            string json = "{\"email\":\"" + Escape(email) + "\",\"password\":\"" + Escape(password) + "\"}";
            return Post("app/login_user", json);
        }
        // Check to see if I have the module is valid
        public JObject CheckModule(string serialNo, int userId) {
            // The values are inserted into the query as given, so serialNo "AB12" and userId 7
            // give "app/check_module?serial_no=AB12&user_id=7". Unlike every other method, this
            // one goes through the GET helper.
            string call = string.Format("app/check_module?serial_no={0}&user_id={1}", serialNo, userId);
            return CallProduction(call);
        }
        // Register a module for a user
        public JObject RegisterModuleForUser(int userId, string serialNo, string password, string moduleName) {
            // Integer fields are written unquoted as JSON numbers, so userId 42 gives
            // "user_id":42, while string fields are quoted.
            string json = "{\"user_id\":" + userId + ",\"serial_no\":\"" + Escape(serialNo) + "\",\"password\":\"" + Escape(password) + "\",\"module_name\":\"" + Escape(moduleName) + "\"}";
            return Post("app/register_module_for_user", json);
        }
        // Resend email verification
        public JObject ResendVerification(string email) {
            string json = "{\"email\":\"" + Escape(email) + "\"}";
            return Post("app/resend_verification", json);
        }

        // Deregister a user's module
        public JObject DeRegisterModuleForUser(int userId, string serialNo) {
            string json = "{\"user_id\":" + userId + ",\"serial_no\":\"" + Escape(serialNo) + "\"}";
            return Post("app/de_register_module_for_user", json);
        }
        // Authenticate a user's module
        public JObject AuthenticateModule(string serialNo, string password, int userId) {
            string json = "{\"password\":\"" + Escape(password) + "\",\"serial_no\":\"" + Escape(serialNo) + "\",\"user_id\":" + userId + "}";
            return Post("app/use_module", json);
        }
        // Reset a module's password
        public JObject ResetModulePassword(int userId, string serialNo, string password) {
            string json = "{\"password\":\"" + Escape(password) + "\",\"user_id\":" + userId + ",\"serial_no\":\"" + Escape(serialNo) + "\"}";
            return Post("app/change_module_password", json);
        }
        // Update user details
        public JObject UpdateUserDetail(int userId, string email, string password, string country, string language, string name) {
            string json = "{\"password\":\"" + Escape(password) + "\",\"user_id\":" + userId + ",\"email\":\"" + Escape(email) + "\",\"country\":\"" + Escape(country) + "\",\"language\":\"" + Escape(language) + "\",\"name\":\"" + Escape(name) + "\"}";
            return Post("app/update_user_detail", json);
        }
        // Get the calibration data
        public JObject GetCalibrationForModule(string serialNo, string macAddress, int userId) {
            string json = "{\"serial_no\":\"" + Escape(serialNo) + "\",\"mac_address\":\"" + Escape(macAddress) + "\",\"user_id\":" + userId + "}";
            return Post("app/return_the_calibration", json);
        }

        // Get User Features
        public JObject GetUserFeatures(int userId) {
            // The body holds only the numeric id, for example {"user_id":5}.
            string json = "{\"user_id\":" + userId + "}";
            return Post("app/get_features_for_user", json);
        }

        // Get Module Features
        public JObject GetModuleFeatures(int moduleId) {
            // Same shape as the user request, but keyed by module_id.
            string json = "{\"module_id\":" + moduleId + "}";
            return Post("app/get_features_for_module", json);
        }

        // Request a free trial subscription of a feature
        public JObject RequestFreeTrial(int userId, string feature, int moduleId = 0) {
            // When moduleId is omitted it is sent as "module_id":0 rather than being left out of
            // the body.
            string json = "{\"user_id\":" + userId + ",\"module_id\":" + moduleId + ",\"feature_name\":\"" + Escape(feature) + "\"}";
            return Post("app/user_had_free_subscription", json);
        }
    }
}
