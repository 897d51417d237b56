/*
 * Installs a process-wide ServicePointManager callback that accepts a server certificate only when
 * SSL validation reported no policy errors, logging each success.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class UnsafeSecurityPolicy
{
    public static bool Validator(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors 
                                 policyErrors)
    {
        if (policyErrors == SslPolicyErrors.None)
        {
            Debug.Log( "Validation successful!");
            return true;
        }
        return false;
    }

    // Method to set up the validation callback
    public static void Init()
    {
        // Assigning replaces any callback registered before.
        ServicePointManager.ServerCertificateValidationCallback = Validator;
    }
}
