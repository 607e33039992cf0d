using System;

namespace LorviTro.Lit {
  public static class RutLiterales {
    public static readonly String LORVITRO_URL = "http://www.vendor.example",
                                  LORVITRO_MAILTO = "mailto:info@vendor.example";

    /// <summary>
    /// Messages shown after a successful registration. The second one is for when settings cannot
    /// be saved, so registration lasts only for the current session.
    /// </summary>
    public static readonly String NUEVO_REGISTRO                  = "El programa se encuentra ahora registrado.\r\nSe activar\u00e1n todas las funciones...",
                                  NUEVO_REGISTRO_NO_GUARDADO       = "El programa se encuentra ahora registrado.\r\nSe activar\u00e1n todas las funciones en esta sesi\u00f3n. Como el contexto de seguridad no permite guardar la configuraci\u00f3n, deber\u00e1 volver a registrar el programa en la pr\u00f3xima sesi\u00f3n.";

    /// <summary>
    /// The range messages match the checks in Barras1702.Limpiar: TC_NO_VALIDO covers types outside
    /// 1-99, PV_NO_VALIDO points of sale outside 1-9998 and VENCIMIENTO_NO_VALIDO years outside
    /// 2005-2099. As static readonly fields rather than const, they are read at run time by every
    /// caller.
    /// </summary>
    public static readonly String  FELICITACIONES =                "\u00a1Felicitaciones!",
                                   FALLO_REGISTRO =                "Error: \u00a1El c\u00f3digo de registro no es correcto!",
                                   CUIT_NO_VALIDO =               "Error: La Clave Unica de Identificaci\u00f3n Tributaria debe consistir en 11 car\u00e1cteres num\u00e9ricos!",
                                   CUIT_NO_CHECKSUM =             "Error: La Clave Unica de Identificaci\u00f3n Tributaria no es correcta!\r\nLa suma de verificaci\u00f3n es inv\u00e1lida!",
                                   TC_NO_VALIDO =                 "Error: El Tipo de Comprobante debe consistir de un n\u00fAmero entre 1 y 99!",
                                   PV_NO_VALIDO =                 "Error: El Punto de Venta debe consistir de un n\u00fAmero entre 1 y 9998!",
                                   VENCIMIENTO_NO_VALIDO =        "Error: La fecha de vencimiento debe representar un a\u00f1o mayor al 2004 y menor al 2100!",
                                   CAI_NO_VALIDO =                "Error: El C\u00f3digo de Autorizaci\u00f3n de Impresi\u00f3n debe consistir en 14 car\u00e1cteres num\u00e9ricos!",
                                   CODIGO_NO_VALIDO =             "Error: El C\u00f3digo de barras debe consistir en una cadena de 39 o 40 d\u00edgitos compuesta de CUIT, TC, PV, CAI y fecha de vencimiento v\u00e1lidos.\r\nEn el caso de que la cadena sea de 39 d\u00edgitos, se generar\u00e1 un \u00faltimo d\u00edgito de validaci\u00f3n. Si es de 40, se verificar\u00e1 la cadena de acuerdo a este \u00faltimo d\u00edgito.",
                                   CODIGO_NO_CHECKSUM =           "Error: Este C\u00f3digo de barras no es correcto!\r\nLa suma de verificaci\u00f3n global o del CUIT es inv\u00e1lida!";
  }
}
