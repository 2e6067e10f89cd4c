using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace GetCertificate
{
    /// <summary>
    /// Gives the certificate a TLS server presents to its clients.
    /// </summary>
    public class CertificateSocket
    {
        /// <summary>
        /// PKCS#12 file with the certificate and its private key, in the application folder.
        /// </summary>
        private const string CertificateFileName = "localhost.pfx";

        /// <summary>
        /// Loads the server's certificate, with its private key, from the application folder.
        /// </summary>
        public X509Certificate2 GetServerCertificate()
        {
            string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CertificateFileName);

            return new X509Certificate2(FilePath, "", X509KeyStorageFlags.Exportable);
        }
    }
}
