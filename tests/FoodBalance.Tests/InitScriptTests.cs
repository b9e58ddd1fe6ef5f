/*
 * Checks what InitScript seeds into the isolated store: the Spanish language, the four categories
 * with their properties and translations, and the sample foods and diet. It also checks that a
 * second run adds nothing, and that each collection GestionDatos holds reads back the same from a
 * fresh reader.
 */
using System.Linq;
using CoreLibrary.Datos;
using FoodBalanceLibrary;
using FoodBalanceLibrary.Entidades;
using FoodBalanceLibrary.Literales;
using FoodBalanceLibrary.Script;
using Xunit;

namespace FoodBalance.Tests
{
    public class InitScriptTests
    {
        [Fact]
        public void SiembraElAlmacenVacioYNoRepiteNada()
        {
            GestionDatos datos = GestionDatos.Instance;
            // The seeded language gets id 1 and the code es.
            Assert.Equal("es", datos.Idiomas.Single(i => i.Id == 1).Cod);
            foreach (string categoria in new[] { "Comida", "AtributoComida", "Dieta", "AtributoDieta" })
                Assert.NotNull(datos[categoria]);
            foreach (string propiedad in new[] { "Comida", "Descripcion", "Receta", "Ingredientes", "Calorias", "Grasas", "Azucares", "Hidratos de carbono", "Proteinas", "Saturadas", "Imagen", "Finalizada", "CreadaUsuario" })
                Assert.NotNull(datos["Comida"][propiedad]);
            foreach (string propiedad in new[] { "Dieta", "NumDia", "NumComida", "ComidasDeLaDieta", "Descripcion" })
                Assert.NotNull(datos["Dieta"][propiedad]);
            // Attribute names are looked up through each category's indexer and translated for the
            // code es.
            Assert.Equal("Alta en proteínas", datos["AtributoComida"][LAtributos.AltaProteinas].devolverTraduccionPropiedad("es"));
            Assert.Equal("Sin azúcar", datos["AtributoComida"][LAtributos.SinAzucar].devolverTraduccionPropiedad("es"));
            Assert.Equal("Dieta de fruta", datos["AtributoDieta"][LAtributos.DietaDeFruta].devolverTraduccionPropiedad("es"));

            Food manzana = GestionFoodBalance.Instance.foods.Single(f => f.Nombre == "Manzana");
            Food mango = GestionFoodBalance.Instance.foods.Single(f => f.Nombre == "Mango");
            Diet dieta = GestionFoodBalance.Instance.diets.Single(d => d.Nombre == "Dieta del mango y la manzana");
            // The sample diet has two days of one meal each, with Manzana on day 0 and Mango on
            // day 1.
            Assert.Equal(2, dieta.NumDias);
            Assert.Equal(1, dieta.NumComidas);
            Assert.Same(manzana, dieta.ComidasDeLaDieta[0, 0]);
            Assert.Same(mango, dieta.ComidasDeLaDieta[1, 0]);

            // The counts are taken just before the second run, so foods and diets that other tests
            // have already added do not affect the comparison.
            int[] antes = { datos.Elementos.Count, datos.Propiedades.Count, datos.Valores.Count, datos.Traducciones.Count, datos.Categorias.Count, datos.Idiomas.Count };
            InitScript.run();
            Assert.Equal(antes, new[] { datos.Elementos.Count, datos.Propiedades.Count, datos.Valores.Count, datos.Traducciones.Count, datos.Categorias.Count, datos.Idiomas.Count });
        }

        [Fact]
        public void LoGuardadoSeLeeConUnAlmacenNuevo()
        {
            GestionDatos datos = GestionDatos.Instance;
            IModeloReader lector = Config.OrigenDeDatos();

            // Each pair of sequences is compared in order, so the fresh reader must return the
            // records in the same order GestionDatos holds them.
            Assert.Equal(datos.Elementos.Select(e => e.Id + e.Nombre), lector.cargarElemento().Select(e => e.Id + e.Nombre));
            Assert.Equal(datos.Propiedades.Select(p => p.Id + p.Nombre + p.TipoPrimitivo), lector.cargarPropiedades().Select(p => p.Id + p.Nombre + p.TipoPrimitivo));
            // The colons keep the ids apart; without them, ids 1 and 23 would join into the same
            // text as 12 and 3.
            Assert.Equal(datos.Valores.Select(v => v.Id + ":" + v.IdElemento + ":" + v.IdPropiedad + ":" + v.IdIdioma + v.Valor), lector.cargarValoresEP().Select(v => v.Id + ":" + v.IdElemento + ":" + v.IdPropiedad + ":" + v.IdIdioma + v.Valor));
            Assert.Equal(datos.Traducciones.Select(t => t.IdPropiedad + t.Traduccion), lector.cargarTraduccionPropiedad().Select(t => t.IdPropiedad + t.Traduccion));
            Assert.Equal(datos.CategoriaPropiedad.Select(c => c.IdCategoria + ":" + c.IdPropiedad), lector.cargarCategoriaPropiedad().Select(c => c.IdCategoria + ":" + c.IdPropiedad));
        }
    }
}
