/*
 * Declares per-feature lookups of vendor, expiration date, firm and user names and version
 * registration, plus collected error messages.
 */
using System;

namespace CheckRegistration
{
    public interface IRegistrationInfoProvider
    {
        string GetVendor(string feature);
        DateTime GetExpirationDate(string feature);
        bool IsRegistered(string feature, string version);
        string GetFirmName(string feature);
        string GetUserName(string feature);
        string[] GetErrorMessages();
    }
}
