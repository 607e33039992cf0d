namespace LorviTro.Txt
{
  /// <summary>
  /// Configura el uso de las tablas String.UpperCase y String.LowerCase, para que respete o no
  /// el uso de la letras de la región turca (tanto en la ejecución como en el código fuente).
  /// Con Normal se respeta la asignación de la tabla
  /// Con Invariant se omite el uso de la región turca (Invariante),
  /// Mientras que con Turkish se utiliza obligatoriamente,
  /// efectivamente recomendable, porque si no las letras Ñ,ñ,Ç,ç,Ş,ş,Ğ,ğ,Ö,ö no se muestran.
  /// Reference: http://msdn.microsoft.com/es-es/library/system.string.tolower.aspx
  /// </summary>
  public enum TableCase
  {
    /// <summary>Uso de región invariante</summary>
    Invariant,
    /// <summary>Uso de región de la configuración</summary>
    Normal,
    /// <summary>Uso de región de la cultura turca</summary>
    Turkish
  }
}
