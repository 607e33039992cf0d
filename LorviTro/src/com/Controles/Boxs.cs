/*
 * The message boxes of the programs: a warning for input that does not validate and an error box
 * with its own title.
 */
using System;
using System.Windows.Forms;

namespace LorviTro.com.Controles {
  /// <summary>
  /// Cuadros de mensaje comunes de los programas.
  /// </summary>
  public static class Boxs {
    private const string TITULO_NO_VALIDO = "¡Datos no válidos!";

    /// <summary>
    /// Shows mensaje over owner as a warning about input that does not validate.
    /// </summary>
    public static void ShowNoValidation(Form owner, string mensaje) {
      MessageBox.Show(owner, mensaje, TITULO_NO_VALIDO, MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Shows mensaje over owner as an error, with titulo as the box's title.
    /// </summary>
    public static void ShowError(Form owner, string mensaje, string titulo) {
      MessageBox.Show(owner, mensaje, titulo, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
  }
}
