/*
 * Implements the registration lookups by passing each query to DoWithAuthClient. That helper
 * creates a new DAuthClient for every call, runs the query, and disposes the client afterwards.
 * Values that the client returns through ref parameters are given initial values before each call.
 * Any exception is written to the console and replaced by the default of the result type. Callers
 * therefore get null, false, zero or DateTime.MinValue instead of an error.
 */
using System;
using Deltares.Authorization;

namespace CheckRegistration
{
    public class RegistrationInfoProvider : IRegistrationInfoProvider
    {
        public string[] GetErrorMessages()
        {
            return DoWithAuthClient(client => client.GetAllErrorMessages());
        }

        public string GetFirmName(string feature)
        {
            return DoWithAuthClient(client =>
            {
                string name = null;
                client.GetDistributor(feature, ref name);
                return name;
            });
        }

        public string GetUserName(string feature)
        {
            return DoWithAuthClient(client =>
            {
                string name = null;
                client.GetUsername(feature, ref name);
                return name;
            });
        }

        public string GetVendor(string feature)
        {
            return DoWithAuthClient(client =>
            {
                string name = null;
                client.GetVendor(feature, ref name);
                return name;
            });
        }

        public DateTime GetExpirationDate(string feature)
        {
            return DoWithAuthClient(client =>
            {
                // Starts at the current time, which is returned if GetExpiration leaves the ref
                // value unchanged; an exception instead yields DateTime.MinValue.
                var expirationDate = DateTime.Now;
                client.GetExpiration(feature, ref expirationDate);
                return expirationDate;
            });
        }

        public bool IsRegistered(string feature, string version)
        {
            // The CheckOut result is returned as is, and a thrown exception makes this return
            // false.
            return DoWithAuthClient(client => client.CheckOut(feature, version));
        }

        public string[] GetCurrentUsers()
        {
            return DoWithAuthClient(client =>
            {
                string[] currentUsers = null;
                // The feature name is fixed here rather than passed in, as it is in
                // GetNumberOfAvailableLicenses.
                client.GetCurrentUsers("Sobek", ref currentUsers);
                return currentUsers;
            });
        }

        public int GetNumberOfAvailableLicenses()
        {
            return DoWithAuthClient(client =>
            {
                var numberOfAvailableLicenses = 0;
                client.GetAvailableLicenses("Sobek", ref numberOfAvailableLicenses);
                return numberOfAvailableLicenses;
            });
        }

        private static T DoWithAuthClient<T>(Func<DAuthClient, T> function)
        {
            DAuthClient client = null;
            try
            {
                client = new DAuthClient();
                // The finally block still runs after this return, so the client is disposed once
                // function completes.
                return function(client);
            }
            catch (Exception e)
            {
                // Only the message is written, and the exception is swallowed so control reaches
                // the default return.
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (client != null)
                {
                    client.Dispose();
                }
            }
            return (T)GetDefaultValue(typeof(T));
        }

        /// <summary>
        /// Gets the default value for Type, returns NULL for reference types and a default value for value types.
        /// </summary>
        /// <param name="t">The Type for which to get the default value.</param>
        /// <returns>The default value of Type t.</returns>
        private static object GetDefaultValue(Type t)
        {
            if (!t.IsValueType)
            {
                return null;
            }
            // For value types, the parameterless instance equals default, such as 0 for int and
            // false for bool.
            return Activator.CreateInstance(t);
        }
    }
}
