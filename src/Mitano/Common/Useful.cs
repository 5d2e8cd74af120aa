namespace Mitano.Common
{
    public static class Useful
    {
        /// <summary>
        /// The part of Text after the first Separator, or all of Text when it holds none.
        /// </summary>
        public static string SubstringAfter(string Text, char Separator)
        {
            return Text.Substring(Text.IndexOf(Separator) + 1);
        }
    }
}
