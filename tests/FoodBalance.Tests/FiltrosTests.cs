/*
 * Exercises the attribute filter over foods, the name-and-count entries that filter builds and
 * sorts, and CoreList's name lookup, using foods created here on top of the seeded store.
 */
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Controlador.Colecciones;
using CoreLibrary.Controlador.Filtros;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using FoodBalanceLibrary.Entidades;
using FoodBalanceLibrary.Literales;
using Xunit;

namespace FoodBalance.Tests
{
    public class FiltrosTests
    {
        [Fact]
        public void FiltroTBoolCuentaYAplicaLosAtributos()
        {
            Food uva = new Food("Uva");
            Food melon = new Food("Melon");
            Food higo = new Food("Higo");
            uva.Atributos[LAtributos.Light].Valor = true;
            uva.Atributos[LAtributos.AltaProteinas].Valor = true;
            melon.Atributos[LAtributos.Light].Valor = true;
            var comidas = new List<Food> { uva, melon, higo };
            List<Propiedad> filtros = GestionDatos.Instance["AtributoComida"].Propiedades;

            // Each true attribute counts once per food: Light is set on two foods and Alta en
            // proteínas on one, while Higo sets none and adds nothing.
            List<ElementoOcurrencia> ocurrencias = FiltroTBool<Food>.generarFiltro(comidas, filtros);
            Assert.Equal(new[] { "Alta en proteínas[1]", "Light[2]" }, ocurrencias.Select(o => o.ToString()).OrderBy(s => s));

            Assert.Equal(new[] { uva, melon }, FiltroTBool<Food>.aplicarFiltro(comidas, new ElementoOcurrencia("Light"), "es"));
            // An entry read from its text form, count included, still filters by its name.
            Assert.Equal(new[] { uva }, FiltroTBool<Food>.aplicarFiltro(comidas, ElementoOcurrencia.fromStringEntero("Alta en proteínas[1]"), "es"));
        }

        [Fact]
        public void ElementoOcurrenciaOrdenaYSeLeeDeTexto()
        {
            var lista = new List<ElementoOcurrencia> { new ElementoOcurrencia("c", 2), new ElementoOcurrencia("a", 5), new ElementoOcurrencia("b", 2) };
            // Sorting puts higher counts first and breaks ties by name, so b[2] comes before c[2].
            lista.Sort();
            Assert.Equal("a[5] b[2] c[2]", string.Join(" ", lista));

            // Adding an existing name raises its count, a new name joins with count 1, and an
            // empty name is not added.
            new ElementoOcurrencia("b").incrementarAñadirLista(lista);
            new ElementoOcurrencia("d").incrementarAñadirLista(lista);
            new ElementoOcurrencia("").incrementarAñadirLista(lista);
            Assert.Equal("a[5] b[3] c[2] d[1]", string.Join(" ", lista));

            ElementoOcurrencia leido = ElementoOcurrencia.fromStringEntero("casa[13]");
            Assert.Equal("casa", leido.Nombre);
            Assert.Equal(13, leido.Contador);
        }

        [Fact]
        public void CoreListBuscaPorNombreYDaLasAltas()
        {
            var lista = new CoreList<Categoria> { new Categoria { Id = 1, Nombre = "Uno" }, new Categoria { Id = 2, Nombre = "Dos", Baja = true } };
            Assert.Equal(2, lista["Dos"].Id);
            Assert.Null(lista["Tres"]);
            // getAlta leaves out entries marked Baja, while the list itself still holds both.
            Assert.Equal(new[] { "Uno" }, lista.getAlta().Select(c => c.Nombre));
            Assert.Equal(2, lista.Count);
        }
    }
}
