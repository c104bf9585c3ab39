/*
 * Wraps string.Concat, so a null argument counts as empty text.
 */
namespace NorvaBex.GameClient
{
    public static class StringUtil
    {
        public static string Concat(string a, string b)
        {
            return string.Concat(a, b);
        }
    }
}
