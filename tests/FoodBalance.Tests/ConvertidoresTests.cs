/*
 * Runs the value converters the pages bind with through IValueConverter.Convert, with a string
 * target, no parameter and the invariant culture, against a file written to isolated storage and
 * the foods seeded at start.
 */
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using FoodBalanceLibrary;
using FoodBalanceLibrary.Entidades;
using FoodBalanceLibrary.Literales;
using FoodBalanceLibrary.WP7;
using Xunit;

namespace FoodBalance.Tests
{
    public class ConvertidoresTests
    {
        private static object Convertir(IValueConverter convertidor, object valor)
        {
            return convertidor.Convert(valor, typeof(string), null, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ImageToStringDaLaRutaOLaImagenGuardada()
        {
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            using (var fichero = iso.CreateFile("f990"))
                fichero.Write(new byte[] { 1, 2, 3 }, 0, 3);
            var convertidor = new ImageToString();

            // A value that reads as a resource path comes back unchanged, while the name of a file
            // in isolated storage becomes a WriteableBitmap holding that file's bytes; a missing
            // name or an empty string gives null.
            Assert.Equal("Images/comida.jpg", Convertir(convertidor, "Images/comida.jpg"));
            Assert.Equal(new byte[] { 1, 2, 3 }, ((WriteableBitmap)Convertir(convertidor, "f990")).Datos);
            // La imagen leída no deja el fichero abierto.
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
                iso.CreateFile("f990").Dispose();
            Assert.Null(Convertir(convertidor, "f991"));
            Assert.Null(Convertir(convertidor, ""));
        }

        [Fact]
        public void PropiedadToStringYTTextToStringDanElTextoEnEspañol()
        {
            Food manzana = GestionFoodBalance.Instance.foods.Single(f => f.Nombre == "Manzana");
            Food mango = GestionFoodBalance.Instance.foods.Single(f => f.Nombre == "Mango");
            var propiedad = new PropiedadToString();
            // An attribute set on the food gives its Spanish translation; an unset one, such as
            // Sin azúcar on Mango, and null both give an empty string.
            Assert.Equal("Alta en proteínas", Convertir(propiedad, manzana.Atributos[LAtributos.AltaProteinas]));
            Assert.Equal("", Convertir(propiedad, mango.Atributos[LAtributos.SinAzucar]));
            Assert.Equal("", Convertir(propiedad, null));

            var texto = new TTextToString();
            Assert.Equal("Este es el ejemplo de una descripcion", Convertir(texto, mango.Descripcion));
            Assert.Equal("", Convertir(texto, null));
        }
    }
}
