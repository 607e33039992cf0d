/*
 * Drives the BarcodeVoucher program's Rutinas class through reflection. A known 40-digit code is
 * stored in the settings value before the class constructor runs. The test checks the window
 * fields filled from that code, then changes the point of sale and checks that the new code is
 * saved back. The earlier value is restored in finally.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xunit;

namespace LorviTro.Tests
{
    public class RutinasTests
    {
        const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        /// <summary>
        /// Reads a private field by name; a null from reads a static field.
        /// </summary>
        static object Get(Type type, string name, object from = null)
        {
            return type.GetField(name, Flags).GetValue(from);
        }

        [Fact]
        public void StoredCodeIsRestoredAtStartAndAChangedFieldIsSaved()
        {
            // Passing true makes a missing type or assembly fail here, not later with a null.
            Type rutinas = Type.GetType("BarcodeVoucher.Rutinas, BarcodeVoucher", true);
            Type literales = Type.GetType("BarcodeVoucher.Literales, BarcodeVoucher", true);
            string clave = (string)Get(literales, "CLAVE_REGISTRO"), valor = (string)Get(literales, "KEY_CODIGO");

            // The settings key as the window opens it: the machine's, else the user's.
            var key = LorviTro.Sys.Registry.GetKey(Microsoft.Win32.Registry.LocalMachine, clave, true)
                ?? LorviTro.Sys.Registry.GetKey(Microsoft.Win32.Registry.CurrentUser, clave, true);
            object antes = key.GetValue(valor);
            try
            {
                key.SetValue(valor, "2012345678601000312345678901234202612314");
                // A static constructor runs at most once per application domain, so it must run
                // after the value is written for the window to load it.
                RuntimeHelpers.RunClassConstructor(rutinas.TypeHandle);
                object form = Get(rutinas, "form");
                Func<string, Control> control = n => (Control)Get(form.GetType(), n, form);

                Assert.Equal("2012345678601000312345678901234202612314", control("textoCodigo").Text);
                Assert.Equal("20123456786", control("CUIT").Text);
                // The stored code splits into CUIT 20123456786, type 01, point of sale 0003, the
                // CAI, date 20261231 and check digit 4.
                Assert.Equal(3m, ((NumericUpDown)control("puntoDeVenta")).Value);
                Assert.NotNull(((PictureBox)control("imagenPantalla")).Image);

                // The point of sale as typed, then left: the new code, with its own check digit.
                ((NumericUpDown)control("puntoDeVenta")).Value = 5;
                // PV is the static handler for leaving the field, so it is invoked with no target
                // and a null sender.
                rutinas.GetMethod("PV", Flags).Invoke(null, new object[] { null, EventArgs.Empty });
                string guardado = (string)key.GetValue(valor);
                // Only the point-of-sale digits become 0005, and the check digit changes from 4 to
                // 8.
                Assert.Equal("2012345678601000512345678901234202612318", guardado);
                Assert.Equal(guardado, control("textoCodigo").Text);
            }
            finally
            {
                // When the value did not exist before, it is removed; false keeps a missing value
                // from throwing.
                if (antes == null)
                    key.DeleteValue(valor, false);
                else
                    key.SetValue(valor, antes);
                key.Close();
            }
        }
    }
}
