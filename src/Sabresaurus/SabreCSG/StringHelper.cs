using System.Text;
using UnityEngine;

namespace Sabresaurus.SabreCSG
{
    public static class StringHelper
    {
        /// <summary>
        /// Inserts a space before each capital that follows a non-capital: "BrushBase" becomes
        /// "Brush Base", "CSGModel" is unchanged, and an empty input gives an empty result.
        /// </summary>
        public static string ParseDisplayString(string input)
        {
            // Split up words by case
            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0; i < input.Length; i++)
            {
                // Don't add a space at the start or before the last letter in a block of capital letters
                if(i > 0 && char.IsUpper(input[i]) && !char.IsUpper(input[i-1]))
                {
                    stringBuilder.Append(' ');
                }
                stringBuilder.Append(input[i]);
            }

            return stringBuilder.ToString();
        }
    }
}
