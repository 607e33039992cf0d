using LorviTro.com.Controles;
using Xunit;

namespace LorviTro.Tests
{
    public class ControlesTests
    {
        [Fact]
        public void SilentCheckReturnsNegativeWhileNotRegistered()
        {
            // The library is not signed with the maker's key, so Proteccion cannot verify and the
            // program stays in DEMO mode: the gate (DummyReg & --negativo) < 0 holds.
            Assert.True(AcercaDe.MostrarAcercaDe(null, false, true, 1, "t", null) < 0);
        }
    }
}
