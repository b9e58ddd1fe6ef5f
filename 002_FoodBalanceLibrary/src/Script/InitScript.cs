using System;
using System.Linq;
using FoodBalanceLibrary.Entidades;
using CoreLibrary.Datos;

namespace FoodBalanceLibrary.Script
{
    /// <summary>
    /// Seeds the local store on startup; every step checks before creating, so running it again on
    /// a seeded store adds nothing twice.
    /// </summary>
    public static class InitScript
    {
        /// <summary>
        /// Order matters: categories must exist before attributes are added to them, and the Comida
        /// category property must exist before foods are created, because the loader in
        /// GestionFoodBalance uses it to tell foods from diets.
        /// </summary>
        public static void run()
        {
            //Se inician los idiomas y las categorias, para posterirormente generar las comidas y las dietas.
            crearIdiomas();
            crearCategorias();
            crearAtributosComida();
            introducirComidas();
            introducirDietas();
        }

        /*Si no existen las categorias se crean */
        private static void crearCategorias()
        {
            // Creating a Categoria or Propiedad registers it in the store, so the result of each
            // constructor is not kept.
            GestionDatos libreriaDatos = GestionDatos.Instance;
            //Crea la categoria comida
            if ((libreriaDatos["Comida"] == null))
                new CoreLibrary.Datos.Modelo.Categoria("Comida");

            if ((libreriaDatos["AtributoComida"] == null))
                new CoreLibrary.Datos.Modelo.Categoria("AtributoComida");

            // This indexes the Comida category, so it depends on the block above having run first.
            if ((libreriaDatos["Comida"]["Comida"] == null))
                new CoreLibrary.Datos.Modelo.Propiedad("Comida", "Categoria", "Comida");

            //Crea la categoria dieta
            if ((libreriaDatos["Dieta"] == null))
                new CoreLibrary.Datos.Modelo.Categoria("Dieta");

            if ((libreriaDatos["AtributoDieta"] == null))
                new CoreLibrary.Datos.Modelo.Categoria("AtributoDieta");

            // This marker property is what a Diet constructor looks up by the name "Dieta" to tag
            // itself as a diet.
            if ((libreriaDatos["Dieta"]["Dieta"] == null))
                new CoreLibrary.Datos.Modelo.Propiedad("Dieta", "Categoria", "Dieta");
        }

        /*Si no existen los idiomas se crean */
        private static void crearIdiomas()
        {
            GestionDatos libreriaDatos = GestionDatos.Instance;
            // The language is seeded only on an empty store; the code "es" is the key every
            // converter and translation in the app reads.
            if ((libreriaDatos.Idiomas.Count() == 0))
            {
                CoreLibrary.Datos.Modelo.Idioma idioma = new CoreLibrary.Datos.Modelo.Idioma();
                idioma.Id = 1;
                idioma.Cod = "es";
                idioma.Nombre = "Español";
                //Guarda el elemento
                libreriaDatos.guardarIdioma(idioma);
            }
        }

        /*Crea las propiedades de las comidas */
        private static void crearAtributosComida()
        {
            GestionDatos libreriaDatos = GestionDatos.Instance;
            // c holds the Dieta category here, so every c.añadirPropiedad below, until c is
            // reassigned, adds the property to Dieta, not to Comida.
            CoreLibrary.Datos.Modelo.Categoria c = libreriaDatos["Dieta"];
            //Crea las propiedades de los alimentos
            if (libreriaDatos["Comida"]["Descripcion"] == null)
                c.añadirPropiedad(new CoreLibrary.Datos.Modelo.Propiedad("Descripcion", "Text", "Comida"));
            // Each property is created only if missing, so a restart does not duplicate it.
            if (libreriaDatos["Comida"]["Receta"] == null)
                new CoreLibrary.Datos.Modelo.Propiedad("Receta", "Text", "Comida");
            if (libreriaDatos["Comida"]["Ingredientes"] == null)
                new CoreLibrary.Datos.Modelo.Propiedad("Ingredientes", "Text", "Comida");
            if (libreriaDatos["Comida"]["Calorias"] == null)
                new CoreLibrary.Datos.Modelo.Propiedad("Calorias", "Int", "Comida");
            if (libreriaDatos["Comida"]["Grasas"] == null)
                new CoreLibrary.Datos.Modelo.Propiedad("Grasas", "Int", "Comida");
            if (libreriaDatos["Comida"]["Azucares"] == null)
                new CoreLibrary.Datos.Modelo.Propiedad("Azucares", "Int", "Comida");
            if (libreriaDatos["Comida"]["Hidratos de carbono"] == null)
                new CoreLibrary.Datos.Modelo.Propiedad("Hidratos de carbono", "Int", "Comida");
            if (libreriaDatos["Comida"]["Proteinas"] == null)
                new CoreLibrary.Datos.Modelo.Propiedad("Proteinas", "Int", "Comida");
            if (libreriaDatos["Comida"]["Saturadas"] == null)
                new CoreLibrary.Datos.Modelo.Propiedad("Saturadas", "Int", "Comida");
            // The image path is stored as a simple string; ImageToString reads it later.
            if (libreriaDatos["Comida"]["Imagen"] == null)
                new CoreLibrary.Datos.Modelo.Propiedad("Imagen", "TStringSimple", "Comida");
            if (libreriaDatos["Comida"]["Finalizada"] == null)
                c.añadirPropiedad(new CoreLibrary.Datos.Modelo.Propiedad("Finalizada", "Bool", "Comida"));
            if (libreriaDatos["Comida"]["CreadaUsuario"] == null)
                c.añadirPropiedad(new CoreLibrary.Datos.Modelo.Propiedad("CreadaUsuario", "Bool", "Comida"));

            //Crea las propiedades de las dietas
            if (libreriaDatos["Dieta"]["NumDia"] == null)
                new CoreLibrary.Datos.Modelo.Propiedad("NumDia", "Int", "Dieta");
            if (libreriaDatos["Dieta"]["NumComida"] == null)
                new CoreLibrary.Datos.Modelo.Propiedad("NumComida", "Int", "Dieta");
            // The diet plan is saved as one string in the format described on
            // Diet.ComidasDeLaDietaString.
            if (libreriaDatos["Dieta"]["ComidasDeLaDieta"] == null)
                new CoreLibrary.Datos.Modelo.Propiedad("ComidasDeLaDieta", "TStringSimple", "Dieta").ToString();

            // From here on, the properties created below are added to AtributoDieta, whatever
            // category the check looks them up in.
            c = libreriaDatos["AtributoDieta"];
            // Attributes are keyed by LAtributos constants and carry an "es" translation, which
            // PropiedadToString shows.
            if ((libreriaDatos["AtributoComida"][FoodBalanceLibrary.Literales.LAtributos.AltaProteinas] == null))
            {
                CoreLibrary.Datos.Modelo.Propiedad propiedad = new CoreLibrary.Datos.Modelo.Propiedad(FoodBalanceLibrary.Literales.LAtributos.AltaProteinas, "Bool", "AtributoComida");
                propiedad.añadirTraduccion("es", "Alta en proteínas");
                c.añadirPropiedad(propiedad);
            }
            if ((libreriaDatos["AtributoComida"][FoodBalanceLibrary.Literales.LAtributos.Light] == null))
            {
                CoreLibrary.Datos.Modelo.Propiedad propiedad = new CoreLibrary.Datos.Modelo.Propiedad(FoodBalanceLibrary.Literales.LAtributos.Light, "Bool", "AtributoComida");
                propiedad.añadirTraduccion("es", "Light");
                c.añadirPropiedad(propiedad);
            }
            if ((libreriaDatos["AtributoComida"][FoodBalanceLibrary.Literales.LAtributos.SinAzucar] == null))
            {
                CoreLibrary.Datos.Modelo.Propiedad propiedad = new CoreLibrary.Datos.Modelo.Propiedad(FoodBalanceLibrary.Literales.LAtributos.SinAzucar, "Bool", "AtributoComida");
                propiedad.añadirTraduccion("es", "Sin azúcar");
            }
            // The check reads AtributoDieta, so this attribute is created once and exists only in
            // the Diet category.
            if ((libreriaDatos["AtributoDieta"][FoodBalanceLibrary.Literales.LAtributos.DietaDeFruta] == null))
            {
                CoreLibrary.Datos.Modelo.Propiedad propiedad = new CoreLibrary.Datos.Modelo.Propiedad(FoodBalanceLibrary.Literales.LAtributos.DietaDeFruta, "Bool", "AtributoDieta");
                propiedad.añadirTraduccion("es", "Dieta de fruta");
            }
        }
        /*Se introducen algunas comidas*/
        private static void introducirComidas()
        {
            //Obtenemos una instancia del manejador
            GestionFoodBalance manejador = GestionFoodBalance.Instance;

            //Comida: Manzana
            if ((manejador.foods.FirstOrDefault(f=> f.Nombre.Equals("Manzana")) == null))
            {
                // A Food registers itself with the manager when it is built, so nothing adds it
                // after construction.
                Food alimentoManzana = new Food("Manzana");
                alimentoManzana.Descripcion["es"] = ("Este es el ejemplo de una descripcion o preparacion");
                alimentoManzana.Ingredientes["es"] = ("100 gramos de carne de fiesta, 100 gramos de papas");
                alimentoManzana.Receta["es"] = ("Poner en fuego lento durante, al menos 30 minutos");
                alimentoManzana.Calorias = 600;
                alimentoManzana.Proteinas = 20;
                alimentoManzana.Azucares = 5;
                alimentoManzana.HidratosDeCarbono = 40;
                alimentoManzana.Grasas = 20;
                alimentoManzana.Imagen = "Images/comida.jpg";
                alimentoManzana.Atributos[FoodBalanceLibrary.Literales.LAtributos.AltaProteinas].Valor = true;
                alimentoManzana.Atributos[FoodBalanceLibrary.Literales.LAtributos.Light].Valor = true;
                alimentoManzana.Atributos[FoodBalanceLibrary.Literales.LAtributos.SinAzucar].Valor = true;
            }

            //Comida: Mango
            if ((manejador.foods.FirstOrDefault(f => f.Nombre.Equals("Mango")) == null))
            {
                Food alimentoMango = new Food("Mango");
                alimentoMango.Descripcion["es"] = ("Este es el ejemplo de una descripcion");
                alimentoMango.Ingredientes["es"] =  ("100 gramos de carne de fiesta, 100 gramos de albondigas");
                alimentoMango.Receta["es"] = ("Poner en fuego lento durante, al menos 30 minutos");
                alimentoMango.Calorias = 400;
                alimentoMango.Proteinas = 20;
                alimentoMango.Azucares = 5;
                alimentoMango.HidratosDeCarbono = 40;
                alimentoMango.Grasas = 20;
                alimentoMango.Imagen = ("Images/mango.jpg");
                alimentoMango.Atributos[FoodBalanceLibrary.Literales.LAtributos.AltaProteinas].Valor = true;
                alimentoMango.Atributos[FoodBalanceLibrary.Literales.LAtributos.Light].Valor = true;
            }
        }

        /*Se introducen una dieta de prueba*/
        private static void introducirDietas()
        {
            //Obtenemos una instancia del manejador
            GestionFoodBalance manejador = GestionFoodBalance.Instance;

            ////Dieta : Del mango y la manzana
            if ((manejador.diets.FirstOrDefault(f => f.Nombre.Equals("Dieta del mango y la manzana")) == null))
            {
                Diet d = new Diet("Dieta del mango y la manzana");
                d.Descripcion["es"] = ("Dieta basada en el consumo de manzana y mango.");
                d.Atributos[FoodBalanceLibrary.Literales.LAtributos.Light].Valor = true;
                d.Atributos[FoodBalanceLibrary.Literales.LAtributos.DietaDeFruta].Valor = true;
                // NumComidas and NumDias each reset the saved plan string; both must be set before
                // the grid is read, or the grid has the wrong size.
                d.NumComidas = 1;
                d.NumDias = 2;
                Food[,] alimentos = d.ComidasDeLaDieta;
                // The sample foods are found by Id 1 and 2, so this sample depends on the order of
                // creation above. If neither is found, the cells stay null and are saved as id 0.
                alimentos[0, 0] = manejador.foods.FirstOrDefault(f => f.Id.Equals(1));
                alimentos[1, 0] = manejador.foods.FirstOrDefault(f => f.Id.Equals(2));
                // Assigning the grid back is what saves it; changing the array returned by the
                // getter alone saves nothing.
                d.ComidasDeLaDieta = alimentos;
                d.ToString();
            }
        }
    }
}
