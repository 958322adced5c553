// Stand-in for the client of the licence server (Deltares.Authorization.DAuthClient), which can't be
// had here. It always refuses: no check-out succeeds and no licence data is filled in.
using System;

namespace Deltares.Authorization
{
    public class DAuthClient : IDisposable
    {
        public bool CheckOut(string feature, string version)
        {
            return Refuse(feature);
        }

        public string[] GetAllErrorMessages()
        {
            return new[] { "Check-out refused: no licence server can be reached." };
        }

        public bool GetDistributor(string feature, ref string name)
        {
            return Refuse(feature);
        }

        public bool GetUsername(string feature, ref string name)
        {
            return Refuse(feature);
        }

        public bool GetVendor(string feature, ref string name)
        {
            return Refuse(feature);
        }

        public bool GetExpiration(string feature, ref DateTime expirationDate)
        {
            return Refuse(feature);
        }

        public bool GetCurrentUsers(string feature, ref string[] users)
        {
            return Refuse(feature);
        }

        public bool GetAvailableLicenses(string feature, ref int count)
        {
            return Refuse(feature);
        }

        public void Dispose()
        {
        }

        private static bool Refuse(string feature)
        {
            if (feature == null)
            {
                throw new ArgumentNullException(nameof(feature));
            }
            return false;
        }
    }
}
