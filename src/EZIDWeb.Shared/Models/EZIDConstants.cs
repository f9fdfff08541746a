namespace EZIDWeb.Shared.Models
{
    public static class EZIDConstants
    {
        // object types that an IT-desk administrator can be
        public static List<string> ValidAdminTypes { get; } = new() { "user", "group" };

        // key types that a smart card can be issued with
        public static List<string> AvailableCryptoKeys { get; } = new() { "RSA 2048", "ECC P256", "ECC P384" };
    }
}
