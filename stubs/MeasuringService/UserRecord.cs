// Part of the working replacement of the measuring web service (stubs/MeasuringService): a registered user as
// the data file keeps it. The password is kept only as a salted PBKDF2 hash.
namespace MeasuringService {
    public class UserRecord {
        public int Id { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }
        public string PasswordSalt { get; set; }
        public string PasswordHash { get; set; }
        public string Address { get; set; }
        public string Mobile { get; set; }
        public string Country { get; set; }
        public string Language { get; set; }
        public string Platform { get; set; }
        public bool IsVerified { get; set; }
    }
}
