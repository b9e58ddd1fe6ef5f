using System.IO.IsolatedStorage;
using System.Linq;
using System.Runtime.CompilerServices;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using FoodBalanceLibrary.Script;
using Xunit;

// GestionDatos y GestionFoodBalance son únicos en el proceso: las pruebas van de una en una.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FoodBalance.Tests
{
    /// <summary>
    /// Cada ejecución empieza con el almacén aislado vacío y sembrado por InitScript, como al
    /// arrancar la aplicación, antes de que nada toque GestionDatos.
    /// </summary>
    internal static class Almacen
    {
        [ModuleInitializer]
        internal static void Vaciar()
        {
            IsolatedStorageFile.GetUserStoreForApplication().Remove();
            InitScript.run();
        }

        /// <summary>
        /// Idioma de pruebas, creado una vez.
        /// </summary>
        internal static Idioma Idioma(string cod)
        {
            var idioma = GestionDatos.Instance.Idiomas.FirstOrDefault(i => i.Cod == cod);
            if (idioma == null)
            {
                idioma = new Idioma { Id = GestionDatos.Instance.Idiomas.Max(i => i.Id) + 1, Cod = cod, Nombre = cod };
                GestionDatos.Instance.guardarIdioma(idioma);
            }
            return idioma;
        }

        /// <summary>
        /// El texto guardado de un valor, leído con un DatosXML nuevo.
        /// </summary>
        internal static string ValorGuardado(ValoresEP vep)
        {
            IModeloReader lector = Config.OrigenDeDatos();
            return lector.cargarValoresEP().Single(v => v.Id == vep.Id).Valor;
        }
    }
}
