using System;
using System.Linq;

namespace WebComponents.Shared
{
    public static class Common
    {
        /// <summary>
        /// Gives size random letters, lower-case when lowerCase is true; used to make element ids unique.
        /// </summary>
        public static string RandomString(int size, bool lowerCase)
        {
            char first = lowerCase ? 'a' : 'A';
            return new string(Enumerable.Range(0, size).Select(_ => (char)(first + Random.Shared.Next(26))).ToArray());
        }
    }
}
