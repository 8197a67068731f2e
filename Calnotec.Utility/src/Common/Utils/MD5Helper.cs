using System.Security.Cryptography;
using System.Text;

namespace Calnotec.Common.Utils
{
    public static class MD5Helper
    {
        /// <summary>
        /// The MD5 of the text's UTF-8 bytes, as 32 lower-case hex digits.
        /// </summary>
        public static string ComputeHash(string text)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                var builder = new StringBuilder();
                foreach (var b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}
