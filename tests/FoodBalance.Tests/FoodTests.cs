/*
 * Checks that a Food keeps its nutrition values, texts, image path, flags and attributes in the
 * shared store and that names stay unique; the foods created here remain in the store for later
 * tests, which run one at a time.
 */
using System.Linq;
using CoreLibrary;
using CoreLibrary.Controlador.Tipo;
using CoreLibrary.Datos;
using FoodBalanceLibrary;
using FoodBalanceLibrary.Entidades;
using FoodBalanceLibrary.Literales;
using Xunit;

namespace FoodBalance.Tests
{
    public class FoodTests
    {
        [Fact]
        public void GuardaSusValoresTextosYAtributos()
        {
            Food f = new Food("Pera");
            Assert.Contains(f, GestionFoodBalance.Instance.foods);
            // A new food starts finished and not created by the user.
            Assert.True(f.Finalizada);
            Assert.False(f.CreadaUsuario);
            f.Finalizada = false;
            f.CreadaUsuario = true;
            f.Calorias = 90; f.Proteinas = 1; f.HidratosDeCarbono = 22; f.Azucares = 15; f.Grasas = 2; f.Saturadas = 3;
            f.Descripcion["es"] = "Pera de agua";
            f.Ingredientes["es"] = "Una pera";
            f.Receta["es"] = "Pelar";
            f.Imagen = "Images/pera.jpg";

            Assert.False(f.Finalizada);
            Assert.True(f.CreadaUsuario);
            Assert.Equal(new[] { 90, 1, 22, 15, 2, 3 }, new[] { f.Calorias, f.Proteinas, f.HidratosDeCarbono, f.Azucares, f.Grasas, f.Saturadas });
            Assert.Equal("Pera de agua", TText.Cargar(f["Descripcion"])["es"]);
            Assert.Equal("Una pera", f.Ingredientes["es"]);
            Assert.Equal("Pelar", f.Receta["es"]);
            Assert.Equal("Images/pera.jpg", Almacen.ValorGuardado(f["Imagen"]));
            // Numbers and paths are stored as text, so 90 calories reads back as "90" from a fresh
            // reader.
            Assert.Equal("90", Almacen.ValorGuardado(f["Calorias"]));

            Assert.Equal(new[] { LAtributos.AltaProteinas, LAtributos.Light, LAtributos.SinAzucar }, f.Atributos.Select(a => a.Nombre).OrderBy(n => n));
            // AtributosA holds only the attributes set to true, so it stays empty until Light is
            // set.
            Assert.Empty(f.AtributosA);
            f.Atributos[LAtributos.Light].Valor = true;
            Assert.Equal(new[] { LAtributos.Light }, f.AtributosA.Select(a => a.Nombre));
            Assert.Equal("Light", f.Atributos[LAtributos.Light].Traduccion);
            // An attribute left false, such as Sin azúcar here, gives a null Traduccion.
            Assert.Null(f.Atributos[LAtributos.SinAzucar].Traduccion);
            Assert.Equal("True", Almacen.ValorGuardado(f[LAtributos.Light]));
            f.Finalizada = true;
            Assert.Equal("True", Almacen.ValorGuardado(f["Finalizada"]));
        }

        [Fact]
        public void SeRenombraSinRepetirNombre()
        {
            Food f = new Food("Kiwi");
            f.Nombre = "Kiwi verde";
            Assert.Equal("Kiwi verde", Config.OrigenDeDatos().cargarElemento().Single(e => e.Id == f.Id).Nombre);
            // Renaming to a name another element already has, or creating a food with a seeded
            // name, throws CoreException.
            Assert.Equal("Ya existe un elemento con ese nombre.", Assert.Throws<CoreException>(() => f.Nombre = "Manzana").Message);
            Assert.Throws<CoreException>(() => new Food("Mango"));
        }
    }
}
