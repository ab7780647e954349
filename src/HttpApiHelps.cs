/*
 * Makes short random tokens of lowercase letters and digits from one shared Random.
 */
using System;
using System.Text;

namespace ValsaTor
{
    public static class HttpApiHelps
    {
        private const string Chars = "abcdefghijklmnopqrstuvwxyz0123456789";
        private static Random random = new Random();

        /// <summary>
        /// Eight random letters and digits.
        /// </summary>
        public static string randomChat()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 8; i++)
            {
                // Next(36) gives 0 to 35, so each of the 8 characters is one of 36 symbols.
                sb.Append(Chars[random.Next(Chars.Length)]);
            }
            return sb.ToString();
        }
    }
}
