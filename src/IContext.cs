using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// The minimum context of a an AutoMate Activity.
    /// </summary>
    [ComVisible(false)]
    public interface IContext {
        /// <summary>
        /// Returns the activity associated with this context.
        /// </summary>
        ActivityInfo Info { get; }

        /// <summary>
        /// Path to the application data folder for the AutoMate installation.
        /// </summary>
        string ApplicationDataPath { get; }

        /// <summary>
        /// Determines whether a valid license is available to perform crypto operations.
        /// </summary>
        bool IsCryptoAvailable { get; }

        /// <summary>
        /// Determines whether the input string was encrypted with the internal/default passphrase.
        /// </summary>
        /// <param name="str">The string to check for encryption</param>
        /// <returns>Whether the string is encrypted with the internal/default passphrase.</returns>
        bool IsEncrypted(string str);

        /// <summary>
        /// Determines whether the input string was encrypted with the provided passphrase.
        /// </summary>
        /// <param name="str">The string to check for encryption</param>
        /// <param name="passphrase">The passphrase to test for</param>
        /// <returns>Whether the string is encrypted with the provided passphrase.</returns>
        bool IsEncrypted(string str, string passphrase);

        /// <summary>
        /// Decrypts the specified string using the action-specific encryption key.
        /// </summary>
        /// <param name="encrypted">The encrypted string.</param>
        /// <param name="passphrase">The passphrase used to decrypt the string.</param>
        /// <returns>Decrypted string</returns>
        /// <exception cref="AutoMateException">If decryption fails.</exception>
        string Decrypt(string encrypted, string passphrase);

        /// <summary>
        /// Encrypts the specified string using the action-specific encryption key.
        /// </summary>
        /// <param name="decrypted">The decrypted string.</param>
        /// <param name="passphrase">The passphrase used to encrypt the string.</param>
        /// <returns>Encrypted string</returns>
        /// <exception cref="AutoMateException">If encryption fails.</exception>
        string Encrypt(string decrypted, string passphrase);

        /// <summary>
        /// Decrypts the specified string using the internal/default key.
        /// </summary>
        /// <param name="encrypted">The encrypted string.</param>
        /// <returns>Decrypted string</returns>
        /// <exception cref="AutoMateException">If decryption fails.</exception>
        string Decrypt(string encrypted);

        /// <summary>
        /// Encrypts the specified string using the internal/default key.
        /// </summary>
        /// <param name="decrypted">The decrypted string.</param>
        /// <returns>Encrypted string</returns>
        /// <exception cref="AutoMateException">If encryption fails.</exception>
        string Encrypt(string decrypted);
    }
}
