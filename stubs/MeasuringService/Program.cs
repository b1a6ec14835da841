// A working replacement of the measuring web service that PhoneAppWebService (003) calls; it replaces the
// production server, which can't be reached here. ASP.NET Core minimal APIs on Kestrel, bound with --urls
// (for example --urls http://127.0.0.1:5080). Users and modules are kept in a JSON data file: --data FILE
// (default data.json beside the program); a missing data file starts from --seed FILE (default seed.json
// beside the program). Features, subscriptions and free trials are licence checks: they are always refused.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace MeasuringService {
    public static class Program {
        public static void Main(string[] args) {
            CreateApp(args).Run();
        }
        // Build the service with its endpoints; the caller runs it
        public static WebApplication CreateApp(string[] args) {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            ServiceStore store = new ServiceStore(
                builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json"),
                builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            WebApplication app = builder.Build();
            MapPost(app, store, "register_user", store.RegisterUser);
            MapPost(app, store, "login_user", store.LoginUser);
            MapPost(app, store, "update_user_detail", store.UpdateUserDetail);
            MapPost(app, store, "reset_user_password", store.ResetUserPassword);
            MapPost(app, store, "resend_verification", store.ResendVerification);
            MapPost(app, store, "register_module_for_user", store.RegisterModuleForUser);
            MapPost(app, store, "de_register_module_for_user", store.DeRegisterModuleForUser);
            MapPost(app, store, "use_module", store.UseModule);
            MapPost(app, store, "change_module_password", store.ChangeModulePassword);
            MapPost(app, store, "return_the_calibration", store.ReturnTheCalibration);
            MapPost(app, store, "get_features_for_user", store.GetFeatures);
            MapPost(app, store, "get_features_for_module", store.GetFeatures);
            MapPost(app, store, "user_had_free_subscription", store.UserHadFreeSubscription);
            app.MapGet("app/check_module", (HttpRequest request) =>
                Answer(store, store.CheckModule, new Fields(key => request.Query.TryGetValue(key, out var value) ? value.ToString() : null)));
            return app;
        }
        // A POST endpoint whose body is a JSON object; string and number values are its keys
        private static void MapPost(WebApplication app, ServiceStore store, string action, Func<Fields, JsonObject> handler) {
            app.MapPost("app/" + action, async (HttpRequest request) => {
                JsonObject body = null;
                try {
                    using (var reader = new StreamReader(request.Body)) {
                        body = JsonNode.Parse(await reader.ReadToEndAsync()) as JsonObject;
                    }
                } catch (JsonException) {
                }
                if (body == null) {
                    return Json(ServiceStore.Refused("The request is not a JSON object"));
                }
                return Answer(store, handler, new Fields(key => {
                    if (!(body[key] is JsonValue value)) {
                        return null;
                    }
                    switch (value.GetValueKind()) {
                        case JsonValueKind.String:
                            return value.GetValue<string>();
                        case JsonValueKind.Number:
                            return value.ToJsonString();
                        default:
                            return null;
                    }
                }));
            });
        }
        // Run one handler on the store; bad input is answered with status 0 and a warning
        private static IResult Answer(ServiceStore store, Func<Fields, JsonObject> handler, Fields fields) {
            JsonObject reply;
            try {
                lock (store) {
                    reply = handler(fields);
                }
            } catch (InvalidDataException e) {
                reply = ServiceStore.Refused(e.Message);
            }
            return Json(reply);
        }
        private static IResult Json(JsonObject reply) {
            return Results.Content(reply.ToJsonString(), "application/json");
        }
    }
}
