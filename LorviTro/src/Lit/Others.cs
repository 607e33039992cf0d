/*
 * Shared string constants: internal code-page descriptions for this assembly, plus a backslash
 * directory separator and an empty string.
 */
namespace LorviTro.Lit
{
    public static class Others
    {
        internal static readonly string CP_INVALID = "Código de Página Inválida";
        internal static readonly string CP_LATIN1_ANSI = "1252  (ANSI - Latín I)";
        internal static readonly string CP_USA_ASCII = "20127 (EE.UU. - ASCII)";

        public static readonly string DirectorySlash = @"\";
        public static readonly string Empty = "";
    }
}
