using Xunit;

namespace FoodBalance.Tests
{
    public class AppTests
    {
        [Fact]
        public void ArrancaEnLaPaginaPrincipalConLoSembrado()
        {
            using (var telefono = new Telefono())
            {
                Assert.IsType<MainPage>(telefono.Emulador.Page);
                string pagina = telefono.Emulador.Show();
                // Each list entry shows as "- " plus its view's texts and image sources joined by
                // " | ", with empty ones left out.
                Assert.Contains("- Manzana | Images/comida.jpg | Este es el ejemplo de una descripcion o preparacion | Alta en proteínas | Light | Sin azúcar", pagina);
                Assert.Contains("- Mango | Images/mango.jpg | Este es el ejemplo de una descripcion | Alta en proteínas | Light", pagina);
                Assert.Contains("- Dieta del mango y la manzana", pagina);
            }
        }
    }
}
