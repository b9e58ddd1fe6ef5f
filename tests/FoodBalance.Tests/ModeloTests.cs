/*
 * Tests for the data model shared through GestionDatos.Instance: name uniqueness, id allocation,
 * links between categories and properties, saving addresses, and property translations. Every test
 * works on the same singleton and the same data source, so each one creates elements, properties
 * and categories under names no other test uses. A repeated name would make the constructor throw
 * CoreException, and any id assertion depends on what earlier objects have already taken.
 */
using System.Linq;
using CoreLibrary;
using CoreLibrary.Controlador.Tipo;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using Xunit;

namespace FoodBalance.Tests
{
    public class ModeloTests
    {
        [Fact]
        public void LosNombresNoSeRepitenNiGastanId()
        {
            GestionDatos datos = GestionDatos.Instance;
            // The next id is read before construction so the test can check that the new Elemento
            // takes exactly that id.
            int proximo = datos.devolverProximoIdElemento();
            Elemento e = new Elemento("Casa azul");
            Assert.Equal(proximo, e.Id);
            // A successful construction uses up one id; if the first id was 40, the next one is
            // now 41.
            Assert.Equal(proximo + 1, datos.devolverProximoIdElemento());
            Assert.Equal("Ya existe un elemento con ese nombre.", Assert.Throws<CoreException>(() => new Elemento("Casa azul")).Message);
            // A rejected duplicate name must not use up an id, so the counter is still proximo +
            // 1.
            Assert.Equal(proximo + 1, datos.devolverProximoIdElemento());

            int proximaCategoria = datos.devolverProximoIdCategoria();
            Categoria c = new Categoria("Vivienda");
            Assert.Equal(proximaCategoria, c.Id);
            // The GestionDatos indexer finds a category by name and returns the same instance that
            // was created.
            Assert.Same(c, datos["Vivienda"]);
            Assert.Equal("Ya existe una categoria con ese nombre", Assert.Throws<CoreException>(() => new Categoria("Vivienda")).Message);
            // Renaming an existing category is expected to throw CoreException.
            Assert.Throws<CoreException>(() => c.Nombre = "Comida");
            // The next property id is one more than the largest id in datos.Propiedades; if the
            // largest is 9, the next is 10.
            Assert.Equal(datos.Propiedades.Max(p => p.Id) + 1, datos.devolverProximoIdPropiedad());
        }

        [Fact]
        public void UnaPropiedadConNombreRepetidoNoSeCrea()
        {
            GestionDatos datos = GestionDatos.Instance;
            new Propiedad("Ascensor", "Bool", "");
            int proxima = datos.devolverProximoIdPropiedad();
            // The duplicate name is rejected even though its type differs, and the property id
            // counter stays where it was.
            Assert.Equal("Ya existe una propiedad con ese nombre.", Assert.Throws<CoreException>(() => new Propiedad("Ascensor", "Int", "")).Message);
            Assert.Equal(proxima, datos.devolverProximoIdPropiedad());
            Assert.Single(datos.Propiedades, p => p.Nombre == "Ascensor");
        }

        [Fact]
        public void LaCategoriaDaSusElementos()
        {
            Propiedad plantas = new Propiedad("Plantas", "Int", "Edificio");
            Elemento torre = new Elemento("Torre");
            // Parcela gets no value, so Edificio must not list it.
            new Elemento("Parcela");
            new TInt(torre, plantas, 12);
            Assert.Equal(new[] { torre.Id }, GestionDatos.Instance["Edificio"].Elementos.Select(e => e.Id));
        }

        [Fact]
        public void LaDireccionEditadaSeGuarda()
        {
            Elemento local = new Elemento("Local");
            Direccion direccion = local.Direccion;
            direccion.Calle = "Mayor";
            direccion.Numero = "3";
            direccion.guardarDireccion();
            Assert.Same(direccion, local.Direccion);

            // Reading back through Config.OrigenDeDatos() shows the edit was written to the data
            // source, not just kept in memory.
            Direccion leida = Config.OrigenDeDatos().cargarDireccion().Single(d => d.IdElemento == local.Id);
            Assert.Equal(direccion.Id, leida.Id);
            Assert.Equal("Mayor", leida.Calle);
            Assert.Equal("3", leida.Numero);
            // Address ids are expected to follow on from one another, so the next element's
            // address id is one more.
            Assert.Equal(direccion.Id + 1, new Elemento("Otro local").Direccion.Id);
        }

        [Fact]
        public void EnlazaCategoriasYPropiedades()
        {
            GestionDatos datos = GestionDatos.Instance;
            Propiedad habitaciones = new Propiedad("Habitaciones", "Int", "Inmueble");
            Propiedad banos = new Propiedad("Baños", "Int", "Inmueble");
            Categoria inmueble = datos["Inmueble"];
            Assert.Same(habitaciones, inmueble["Habitaciones"]);
            // The category lists its properties in the order they were linked.
            Assert.Equal(new[] { "Habitaciones", "Baños" }, inmueble.Propiedades.Select(p => p.Nombre));
            Assert.Same(inmueble, habitaciones["Inmueble"]);
            Assert.True(banos.comprobarSiPertenceALaCategoria("Inmueble"));
            Assert.False(banos.comprobarSiPertenceALaCategoria("Comida"));
            // Linking a property to a category it already has throws CoreException.
            Assert.Throws<CoreException>(() => habitaciones.añadirCategoria(inmueble));

            Elemento piso = new Elemento("Piso");
            new Elemento("Solar");
            new TInt(piso, habitaciones, 3);
            Assert.NotNull(piso.Categorias["Inmueble"]);
            // The Categorias indexer gives null for a category the element is not linked to.
            Assert.Null(piso.Categorias["Comida"]);
            Assert.Equal("3", piso["Habitaciones"].Valor);
            Assert.True(habitaciones.asociadoAUnElemento(piso));
            // Only Piso has a value for a property of Inmueble, so Solar is left out.
            Assert.Equal(new[] { "Piso" }, datos.consultarLosElementosControladorPorCategoria("Inmueble").Select(e => e.Nombre));
        }

        [Fact]
        public void AñadirTraduccionAñadeYDespuesActualiza()
        {
            Propiedad p = new Propiedad("Terraza", "Bool", "");
            Assert.Null(p.devolverTraduccionPropiedad("es"));
            p.añadirTraduccion("es", "Con terraza");
            // A second translation for the same language replaces the first, so only one entry
            // remains.
            p.añadirTraduccion("es", "Terraza grande");
            Assert.Equal("Terraza grande", p.Traducciones.Single().Traduccion);
            Assert.True(p.comprobarSiLaTraduccionPerteneceAEstaPropiedad("Terraza grande"));
            Assert.Equal("Terraza grande", Config.OrigenDeDatos().cargarTraduccionPropiedad().Single(t => t.IdPropiedad == p.Id).Traduccion);
            // A language code that is not in the data source throws CoreException.
            Assert.Equal("El codigo de idioma no corresponde con ningun idioma en la base de datos.", Assert.Throws<CoreException>(() => p.añadirTraduccion("xx", "?")).Message);
        }
    }
}
