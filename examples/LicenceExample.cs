/*
 * Queries one registration provider about one fixed feature name and prints one console line per
 * answer.
 */
using System;
using CheckRegistration;

namespace Examples
{
    /// <summary>Asks the registration provider each of its questions for one feature.</summary>
    public static class LicenceExample
    {
        public static void Run()
        {
            const string feature = "Sobek";
            var provider = new RegistrationInfoProvider();
            Console.WriteLine("Registered:         " + provider.IsRegistered(feature, "1.0"));
            // A null vendor, firm or user prints as "(none)".
            Console.WriteLine("Vendor:             " + (provider.GetVendor(feature) ?? "(none)"));
            Console.WriteLine("Firm:               " + (provider.GetFirmName(feature) ?? "(none)"));
            Console.WriteLine("User:               " + (provider.GetUserName(feature) ?? "(none)"));
            Console.WriteLine("Expires:            " + provider.GetExpirationDate(feature));
            // A null list becomes an empty array here and below, because string.Join throws on a
            // null array.
            Console.WriteLine("Current users:      " + string.Join(", ", provider.GetCurrentUsers() ?? new string[0]));
            Console.WriteLine("Available licences: " + provider.GetNumberOfAvailableLicenses());
            Console.WriteLine("Errors:             " + string.Join("; ", provider.GetErrorMessages() ?? new string[0]));
        }
    }
}
