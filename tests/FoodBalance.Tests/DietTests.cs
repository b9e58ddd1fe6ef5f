/*
 * Checks that a Diet keeps its day-by-meal grid of foods, its texts, flags and attributes in the
 * shared store, and that the averages and names read back match what was set.
 */
using System.Linq;
using CoreLibrary.Datos;
using FoodBalanceLibrary;
using FoodBalanceLibrary.Entidades;
using FoodBalanceLibrary.Literales;
using Xunit;

namespace FoodBalance.Tests
{
    public class DietTests
    {
        [Fact]
        public void GuardaLaParrillaYCalculaLasMedias()
        {
            Food manzana = GestionFoodBalance.Instance.foods.Single(f => f.Nombre == "Manzana");
            Food mango = GestionFoodBalance.Instance.foods.Single(f => f.Nombre == "Mango");
            Diet d = new Diet("Dieta de prueba");
            Assert.Contains(d, GestionFoodBalance.Instance.diets);
            d.NumDias = 3;
            d.NumComidas = 2;
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, d.devolverValorNutricional());

            // The grid's size follows NumDias and NumComidas, so 3 days by 2 meals gives a 3x2
            // array.
            Food[,] parrilla = d.ComidasDeLaDieta;
            Assert.Equal(3, parrilla.GetLength(0));
            Assert.Equal(2, parrilla.GetLength(1));
            parrilla[0, 1] = manzana;
            parrilla[2, 0] = mango;
            d.ComidasDeLaDieta = parrilla;

            // The grid is saved as day,meal,food-id triples joined by bars, day by day, with 0 for
            // an empty cell.
            Assert.Equal("0,0,0|0,1," + manzana.Id + "|1,0,0|1,1,0|2,0," + mango.Id + "|2,1,0", Almacen.ValorGuardado(d["ComidasDeLaDieta"]));
            // Reading the grid back gives the same Food instances held by GestionFoodBalance, and
            // the averages count only filled cells: (600+400)/2 = 500 calories over the two foods,
            // not over all six cells.
            Food[,] leida = d.ComidasDeLaDieta;
            Assert.Same(manzana, leida[0, 1]);
            Assert.Same(mango, leida[2, 0]);
            Assert.Null(leida[0, 0]);
            // Manzana 600/20/40/5/20/0 y Mango 400/20/40/5/20/0
            Assert.Equal(new[] { 500, 20, 40, 5, 20, 0 }, d.devolverValorNutricional());

            // Changing NumComidas drops the saved grid, so even the mango at day 2, meal 0, which
            // still fits the new size, reads back empty.
            d.NumComidas = 1;
            Assert.Null(d.ComidasDeLaDieta[0, 0]);
            Assert.Null(d.ComidasDeLaDieta[2, 0]);
        }

        [Fact]
        public void GuardaSusTextosAtributosYNombre()
        {
            Diet d = new Diet("Dieta verde");
            Assert.True(d.Finalizada);
            d.Finalizada = false;
            d.CreadaUsuario = true;
            d.Descripcion["es"] = "Solo verdura";
            Assert.False(d.Finalizada);
            Assert.True(d.CreadaUsuario);
            Assert.Equal("Solo verdura", d.Descripcion["es"]);
            d.Finalizada = true;
            Assert.True(d.Finalizada);

            Assert.Equal(new[] { LAtributos.AltaProteinas, LAtributos.DietaDeFruta, LAtributos.Light }, d.Atributos.Select(a => a.Nombre).OrderBy(n => n));
            d.Atributos[LAtributos.DietaDeFruta].Valor = true;
            Assert.Equal(new[] { "Dieta de fruta" }, d.AtributosA.Select(a => a.Traduccion));

            d.Nombre = "Dieta muy verde";
            Assert.Equal("Dieta muy verde", Config.OrigenDeDatos().cargarElemento().Single(e => e.Id == d.Id).Nombre);
        }
    }
}
