/*
 * End-to-end tests that drive the application's pages through Telefono, which starts App in the
 * Emulator and captures Console output, where MessageBox text ends up. Each test taps, types,
 * picks and checks controls by name. It then inspects the current page's DataContext through
 * Contexto, or the text tree that Show renders. Food and diet drafts are only finalized once their
 * default name has been changed. The last test runs the built application twice as a separate
 * dotnet process that shares one XDG_DATA_HOME directory, to check that data written on the first
 * run is loaded on the second.
 */
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using FoodBalanceLibrary;
using FoodBalanceLibrary.Entidades;
using Microsoft.Phone;
using Xunit;

namespace FoodBalance.Tests
{
    /// <summary>
    /// Los trabajos de cada página, desde el arranque de la aplicación y con las entradas del teléfono.
    /// </summary>
    public class PaginasTests
    {
        [Fact]
        public void NuevaComidaSeCompletaYSeGuarda()
        {
            string foto = Path.GetTempFileName();
            File.WriteAllBytes(foto, new byte[] { 7, 8, 9 });
            // Disposing Telefono puts back the Console.Out that was in place before, so MessageBox
            // text is only collected during this block.
            using (var telefono = new Telefono())
            {
                Emulator e = telefono.Emulador;
                e.Tap("Nueva comida");
                Food f = telefono.Contexto<Food>();
                Assert.Equal("Nombre Comida", f.Nombre);
                Assert.True(f.CreadaUsuario);
                e.Back();
                e.Tap("Nueva comida");
                // Going back and opening Nueva comida again brings up the same unfinished Food,
                // not a new one.
                Assert.Same(f, telefono.Contexto<Food>());
                e.Tap("Guardar");
                Assert.Contains("[MessageBox] Debe cambiarle el nombre para poder continuar", telefono.Salida);
                // Saving with the default name only shows the message and does not finalize the
                // draft.
                Assert.False(f.Finalizada);

                e.Type("TextBoxNombre", "Gazpacho");
                e.Type("TextBoxDescripcion", "Sopa fría");
                e.Type("TextBoxIngredientes", "Tomate y pepino");
                e.Type("TextBoxReceta", "Triturar");
                e.Pivot("PivotMain", "valor nutricional");
                e.Pick("LoopingSelectorCalorias", 90);
                e.Pick("LoopingSelectorProteinas", 2);
                e.Pick("LoopingSelectorHidratosDeCarbono", 10);
                e.Pick("LoopingSelectorAzucares", 6);
                e.Pick("LoopingSelectorGrasas", 4);
                e.Pick("LoopingSelectorSaturadas", 1);
                Assert.Equal(90, f.Calorias);
                // Calorias is cleared on the model directly. The pivot change on the next line is
                // expected to put back 90, the value the selector still holds.
                f.Calorias = 0;
                e.Pivot("PivotMain", "atributos");
                Assert.Equal(new[] { 90, 2, 10, 6, 4, 1 }, new[] { f.Calorias, f.Proteinas, f.HidratosDeCarbono, f.Azucares, f.Grasas, f.Saturadas });
                e.Check("ListaAtributos", "Light");
                e.Check("ListaAtributos", "Sin azúcar");
                e.Uncheck("ListaAtributos", "Sin azúcar");
                // Checking and then unchecking Sin azúcar leaves Light as the only attribute.
                Assert.Equal(new[] { "Light" }, f.AtributosA.Select(a => a.Nombre));

                e.Photo(foto);
                e.Tap("Escoger imagen");
                // The image is stored under "f" followed by the food id, so food 12 uses "f12".
                Assert.Equal("f" + f.Id, f.Imagen);
                Assert.Contains("Image ImageImagen: bitmap (3 bytes)", e.Show());
                // Otra foto sustituye a la primera.
                File.WriteAllBytes(foto, new byte[] { 1, 2, 3, 4 });
                e.Photo(foto);
                e.Tap("Escoger imagen");
                // The file in isolated storage now has the second photo's four bytes, so a new
                // photo replaces the file instead of adding one.
                using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
                using (var guardada = iso.OpenFile(f.Imagen, FileMode.Open))
                    Assert.Equal(4, guardada.Length);
                // Al volver al borrador se ve su foto, y se puede escoger otra.
                e.Back();
                e.Tap("Nueva comida");
                e.Photo(foto);
                e.Tap("Escoger imagen");

                // After Cancel, the first Guardar leaves the food unfinished, and only the second
                // one finalizes it.
                e.Cancel();
                e.Tap("Guardar");
                Assert.False(f.Finalizada);
                e.Tap("Guardar");
                Assert.True(f.Finalizada);
                // The text fields are stored under the "es" language key.
                Assert.Equal(new[] { "Gazpacho", "Sopa fría", "Tomate y pepino", "Triturar" }, new[] { f.Nombre, f.Descripcion["es"], f.Ingredientes["es"], f.Receta["es"] });
                e.Back();
                // A row in the food list shows name, image size, description and attributes,
                // separated by " | ".
                Assert.Contains("- Gazpacho | bitmap (4 bytes) | Sopa fría | Light", e.Show());
            }
        }

        [Fact]
        public void LaFichaDeComidaMuestraNombreDescripcionEImagen()
        {
            // The food, its description and its image are set up in the model and in isolated
            // storage before Telefono starts the app, so the page shows data that already exists.
            Food pisto = new Food("Pisto");
            pisto.Descripcion["es"] = "Verduras guisadas";
            pisto.Imagen = "f" + pisto.Id;
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            using (var fichero = iso.CreateFile(pisto.Imagen))
                fichero.Write(new byte[] { 1, 2 }, 0, 2);
            using (var telefono = new Telefono())
            {
                telefono.Emulador.Open("ListaComidas", "Pisto");
                Assert.IsType<PivotPageFichaComida>(telefono.Emulador.Page);
                // Carriage returns are removed so the exact comparison does not depend on the
                // platform's line endings.
                Assert.Equal("[PivotPageFichaComida]\n  TextBlock TextBlockNombre: Pisto\n  Image Image: bitmap (2 bytes)\n  TextBlock: Verduras guisadas\n", telefono.Emulador.Show().Replace("\r", ""));
                telefono.Emulador.Back();
                telefono.Emulador.Open("ListaComidas", "Mango");
                // Mango exists without an image, and the page shows a placeholder for it.
                Assert.Contains("Image Image: (sin imagen)", telefono.Emulador.Show());
            }
        }

        [Fact]
        public void NuevaDietaRepartaLasComidasPorDia()
        {
            using (var telefono = new Telefono())
            {
                Emulator e = telefono.Emulador;
                e.Tap("Nueva dieta");
                Diet d = telefono.Contexto<Diet>();
                Assert.Equal("Nombre Dieta", d.Nombre);
                e.Tap("Guardar");
                Assert.Contains("[MessageBox] Debe cambiarle el nombre para poder continuar", telefono.Salida);
                e.Type("TextBoxNombre", "Dieta de fruta fresca");
                e.Type("TextBoxDescripcion", "Solo fruta");
                e.Check("ListaAtributos", "Dieta de fruta");
                // Two days with one food slot each, so a second food on the same day must be
                // refused.
                e.Pick("LoopingSelectorDias", 2);
                e.Pick("LoopingSelectorComidas", 1);
                e.Tap("Generar");
                // Each day lists every finalized food in GestionFoodBalance.Instance.foods as an
                // unchecked row, so both days expect the same text.
                string dia = string.Concat(GestionFoodBalance.Instance.foods.Where(f => f.Finalizada).Select(f => "\n          [ ] " + f.Nombre));
                Assert.Contains("Pivot PivotComidas: [Dia 1] | Dia 2\n        PivotItem \"Dia 1\"" + dia + "\n        PivotItem \"Dia 2\"" + dia + "\n", e.Show().Replace("\r", ""));

                e.Check("Dia 1", "Manzana");
                e.Check("Dia 1", "Mango");
                Assert.Contains("[MessageBox] No puede seleccionar más comidas por día", telefono.Salida);
                e.Check("Dia 2", "Mango");
                // ComidasDeLaDieta is indexed as [day, slot], both counted from zero.
                Assert.Equal(new[] { "Manzana", "Mango" }, new[] { d.ComidasDeLaDieta[0, 0].Nombre, d.ComidasDeLaDieta[1, 0].Nombre });

                e.Tap("Guardar");
                Assert.True(d.Finalizada);
                Assert.Equal(new[] { "Dieta de fruta fresca", "Solo fruta" }, new[] { d.Nombre, d.Descripcion["es"] });
                // Diet attributes are compared by their translated text.
                Assert.Equal(new[] { "Dieta de fruta" }, d.AtributosA.Select(a => a.Traduccion));
                e.Back();
                Assert.Contains("- Dieta de fruta fresca", e.Show());
            }
        }

        [Fact]
        public void DesmarcarUnaComidaLaSacaDelDia()
        {
            using (var telefono = new Telefono())
            {
                Emulator e = telefono.Emulador;
                e.Tap("Nueva dieta");
                Diet d = telefono.Contexto<Diet>();
                e.Pick("LoopingSelectorDias", 1);
                e.Pick("LoopingSelectorComidas", 2);
                e.Tap("Generar");
                e.Check("Dia 1", "Manzana");
                e.Check("Dia 1", "Mango");
                Assert.Equal(new[] { "Manzana", "Mango" }, new[] { d.ComidasDeLaDieta[0, 0].Nombre, d.ComidasDeLaDieta[0, 1].Nombre });
                e.Uncheck("Dia 1", "Manzana");
                // Unchecking the first food moves the remaining one down to slot 0 and leaves slot
                // 1 null.
                Assert.Equal("Mango", d.ComidasDeLaDieta[0, 0].Nombre);
                Assert.Null(d.ComidasDeLaDieta[0, 1]);

                e.Type("TextBoxNombre", "Dieta de un mango");
                e.Tap("Guardar");
                // La comida que falta no abre ficha.
                e.Back();
                e.Open("ListaDietas", "Dieta de un mango");
                // Opening the empty entry of Día 1 must not move to a food page; the diet page
                // stays on screen.
                e.Open("Día 1", "");
                Assert.IsType<PivotPageFichaDieta>(e.Page);
            }
        }

        [Fact]
        public void LaFichaDeDietaMuestraLosDiasYLasMedias()
        {
            using (var telefono = new Telefono())
            {
                Emulator e = telefono.Emulador;
                e.Open("ListaDietas", "Dieta del mango y la manzana");
                string ficha = e.Show();
                // The saved diet's page spells the day as "Día", while the page for a new diet
                // shows "Dia".
                Assert.Contains("Pivot PivotComidas: [Día 1] | Día 2\n    PivotItem \"Día 1\"\n      - Manzana\n    PivotItem \"Día 2\"\n      - Mango\n", ficha.Replace("\r", ""));
                foreach (string media in new[] { "Calorias: 500", "Proteinas: 20", "Hidratos: 40", "Azucares: 5", "Grasas: 20", "Saturadas: 0" })
                    Assert.Contains("TextBlock TextBlock" + media, ficha);
                // Opening a food from a day goes to the food page, whose context is that Food.
                e.Open("Día 2", "Mango");
                Assert.Equal("Mango", telefono.Contexto<Food>().Nombre);
            }
        }

        [Fact]
        public void ElEjemploDejaSusDatosParaElSiguienteArranque()
        {
            string raiz = Path.GetDirectoryName(typeof(PaginasTests).Assembly.Location);
            // Climbs parent directories from the test assembly until it finds the directory that
            // holds FoodBalance.sln.
            while (!File.Exists(Path.Combine(raiz, "FoodBalance.sln")))
                raiz = Path.GetDirectoryName(raiz);
            // A new empty directory, so the first run starts with no saved data from earlier runs.
            string datos = Directory.CreateTempSubdirectory().FullName;

            string ejemplo = Ejecutar(raiz, datos, File.ReadAllText(Path.Combine(raiz, "001_FoodBalance", "ejemplo.txt")));
            // The sample script also steps through the rejected default-name save, and no line of
            // output may contain "error:".
            Assert.Contains("[MessageBox] Debe cambiarle el nombre para poder continuar", ejemplo);
            Assert.DoesNotContain("error:", ejemplo);
            // The second run only shows the list. It passes because the first run saved its data
            // under the same XDG_DATA_HOME.
            string arranque = Ejecutar(raiz, datos, "show\n");
            Assert.Contains("- Tortilla de patatas | bitmap (159 bytes) | Tortilla jugosa, con cebolla | Alta en proteínas", arranque);
            Assert.Contains("- Dieta de la tortilla", arranque);
        }

        /// <summary>
        /// Runs the application's assembly with dotnet from the repository root, feeds it all of
        /// the input at once and returns everything it printed.
        /// </summary>
        private static string Ejecutar(string raiz, string datos, string entrada)
        {
            var inicio = new ProcessStartInfo("dotnet", "\"" + typeof(App).Assembly.Location + "\"")
            {
                WorkingDirectory = raiz,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            // Points the process's data directory at the given folder, so separate runs can share
            // or isolate saved data.
            inicio.Environment["XDG_DATA_HOME"] = datos;
            using (Process proceso = Process.Start(inicio))
            {
                proceso.StandardInput.Write(entrada);
                // Closing standard input tells the application there are no more commands, so it
                // can exit.
                proceso.StandardInput.Close();
                // The output is read to the end before WaitForExit, so a full output pipe cannot
                // block the child while the test waits for it to exit.
                string salida = proceso.StandardOutput.ReadToEnd();
                proceso.WaitForExit();
                return salida;
            }
        }
    }
}
