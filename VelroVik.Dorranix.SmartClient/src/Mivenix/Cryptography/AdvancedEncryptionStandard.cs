/*
 * Encrypts and decrypts strings with AES, using one static key and IV for both directions, and
 * exchanges the ciphertext as Base64. Each call builds a fresh provider. Both methods report
 * success through their return value and do not throw.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Mivenix.Cryptography
{
    public static class AdvancedEncryptionStandard
    {
        // Placeholder values: supply the deployment key and IV.
        static byte[] oKey = new byte[32];
        static byte[] oIV = new byte[16];

        /// <summary>
        /// Writes the input as text through a CryptoStream into memory, then Base64-encodes the
        /// bytes. Null, empty or whitespace input, or any exception, yields an empty output and
        /// false.
        /// </summary>
        public static bool EncryptString(string p_sInput, out string p_sOutput)
        {
            p_sOutput = string.Empty;
            try
            {
                if (!string.IsNullOrWhiteSpace(p_sInput))
                {
                    using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
                    {
                        aes.Key = oKey;
                        aes.IV = oIV;
                        

                        ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);


                        using (MemoryStream ms = new MemoryStream())
                        {
                            using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                            {
                                // Disposing the writer also closes the CryptoStream, which writes
                                // the final padded block. The buffer is read only after that, so
                                // the ciphertext is complete.
                                using (StreamWriter sw = new StreamWriter(cs))
                                {
                                    sw.Write(p_sInput);
                                }

                                p_sOutput = Convert.ToBase64String(ms.ToArray());
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                p_sOutput = string.Empty;
            }

            return (p_sOutput.Length > 0);
        }

        /// <summary>
        /// Sets the output to the input first and reports success only when the decrypted text
        /// differs from it. Blank input, invalid Base64 or a decryption error return the input
        /// unchanged with false, as does ciphertext that happens to decrypt to itself.
        /// </summary>
        public static bool DecryptString(string p_sInput, out string p_sOutput)
        {
            p_sOutput = p_sInput;

            try
            {
                if (!string.IsNullOrWhiteSpace(p_sInput))
                {
                    using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
                    {
                        aes.Key = oKey;
                        aes.IV = oIV;


                        ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);        
        
                        using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(p_sInput)))
                        {
                            using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                            {
                                using (StreamReader sr = new StreamReader(cs))
                                {
                                    p_sOutput = sr.ReadToEnd();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                p_sOutput = p_sInput;
            }

            return (p_sOutput != p_sInput);
        }
    }
}
