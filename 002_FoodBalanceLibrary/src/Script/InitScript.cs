/*
 * Seeds the data store with the Spanish language, the food and diet categories, their properties
 * and attribute flags, two sample foods and one sample diet. run calls the steps in a fixed order:
 * categories must exist before properties are indexed under them, and the diet step looks up foods
 * by Id, so foods are entered first. Each creation is guarded by a lookup by name or by an empty
 * check, so a repeated run skips what already exists. All work goes through the GestionDatos and
 * GestionFoodBalance singletons.
 */
using System;
using System.Linq;
using FoodBalanceLibrary.Entidades;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Literales;

namespace FoodBalanceLibrary.Script
{
    public static class InitScript
    {
        /// <summary>
        /// The order matters: crearAtributosComida indexes into the Comida, Dieta and attribute
        /// categories, so crearCategorias must run first, and introducirDietas needs the foods from
        /// introducirComidas.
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
            GestionDatos libreriaDatos = GestionDatos.Instance;
            //Crea la categoria comida
            if (libreriaDatos[Literales.LFoodBalance.Comida] == null)
                new Categoria(Literales.LFoodBalance.Comida);

            if (libreriaDatos[Literales.LFoodBalance.AtributoComida] == null)
                new Categoria(Literales.LFoodBalance.AtributoComida);

            // This Categoria-typed property, named like its own category, marks elements as
            // members. GestionFoodBalance.cargar uses the Comida marker to tell foods from diets,
            // and the Diet constructor attaches the Dieta marker to each new diet.
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Comida] == null)
                new Propiedad(Literales.LFoodBalance.Comida, LTipoPrimitivo.Categoria, Literales.LFoodBalance.Comida);

            //Crea la categoria dieta
            if (libreriaDatos[Literales.LFoodBalance.Dieta] == null)
                new Categoria(Literales.LFoodBalance.Dieta);

            if (libreriaDatos[Literales.LFoodBalance.AtributoDieta] == null)
                new Categoria(Literales.LFoodBalance.AtributoDieta);

            if (libreriaDatos[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.Dieta] == null)
                new Propiedad(Literales.LFoodBalance.Dieta, LTipoPrimitivo.Categoria, Literales.LFoodBalance.Dieta);
        }

        /*Si no existen los idiomas se crean */
        private static void crearIdiomas()
        {
            GestionDatos libreriaDatos = GestionDatos.Instance;
            // Only an empty language table gets the default entry. Its "es" code is the key that
            // the sample texts and the WP7 converters use to read translations.
            if (libreriaDatos.Idiomas.Count() == 0)
            {
                Idioma idioma = new Idioma();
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
            // c starts as the Dieta category. Descripcion, Finalizada and CreadaUsuario are
            // created under Comida and are also added to c, which lets Diet resolve
            // Dieta/Descripcion and Dieta/CreadaUsuario.
            Categoria c = libreriaDatos[Literales.LFoodBalance.Dieta];
            //Crea las propiedades de los alimentos
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Descripcion] == null)
                c.añadirPropiedad(new Propiedad(Literales.LFoodBalance.Descripcion, LTipoPrimitivo.Text, Literales.LFoodBalance.Comida));
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Receta] == null)
                new Propiedad(Literales.LFoodBalance.Receta, LTipoPrimitivo.Text, Literales.LFoodBalance.Comida);
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Ingredientes] == null)
                new Propiedad(Literales.LFoodBalance.Ingredientes, LTipoPrimitivo.Text, Literales.LFoodBalance.Comida);
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Calorias] == null)
                new Propiedad(Literales.LFoodBalance.Calorias, LTipoPrimitivo.Int, Literales.LFoodBalance.Comida);
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Grasas] == null)
                new Propiedad(Literales.LFoodBalance.Grasas, LTipoPrimitivo.Int, Literales.LFoodBalance.Comida);
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Azucares] == null)
                new Propiedad(Literales.LFoodBalance.Azucares, LTipoPrimitivo.Int, Literales.LFoodBalance.Comida);
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.HidratosDeCarbono] == null)
                new Propiedad(Literales.LFoodBalance.HidratosDeCarbono, LTipoPrimitivo.Int, Literales.LFoodBalance.Comida);
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Proteinas] == null)
                new Propiedad(Literales.LFoodBalance.Proteinas, LTipoPrimitivo.Int, Literales.LFoodBalance.Comida);
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Saturadas] == null)
                new Propiedad(Literales.LFoodBalance.Saturadas, LTipoPrimitivo.Int, Literales.LFoodBalance.Comida);
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Imagen] == null)
                new Propiedad(Literales.LFoodBalance.Imagen, LTipoPrimitivo.TStringSimple, Literales.LFoodBalance.Comida);
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Finalizada] == null)
                c.añadirPropiedad(new Propiedad(Literales.LFoodBalance.Finalizada, LTipoPrimitivo.Bool, Literales.LFoodBalance.Comida));
            if (libreriaDatos[Literales.LFoodBalance.Comida][Literales.LFoodBalance.CreadaUsuario] == null)
                c.añadirPropiedad(new Propiedad(Literales.LFoodBalance.CreadaUsuario, LTipoPrimitivo.Bool, Literales.LFoodBalance.Comida));

            //Crea las propiedades de las dietas
            if (libreriaDatos[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.NumDia] == null)
                new Propiedad(Literales.LFoodBalance.NumDia, LTipoPrimitivo.Int, Literales.LFoodBalance.Dieta);
            if (libreriaDatos[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.NumComida] == null)
                new Propiedad(Literales.LFoodBalance.NumComida, LTipoPrimitivo.Int, Literales.LFoodBalance.Dieta);
            // Diet keeps its day-by-meal grid in this simple string property as "day,meal,foodId"
            // triples joined by '|'.
            if (libreriaDatos[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.ComidasDeLaDieta] == null)
                new Propiedad(Literales.LFoodBalance.ComidasDeLaDieta, LTipoPrimitivo.TStringSimple, Literales.LFoodBalance.Dieta);

            // c now points to AtributoDieta. AltaProteinas and Light are created under
            // AtributoComida and are also added to c. The Diet constructor makes one Atributo for
            // each property of AtributoDieta, so new diets also get these flags, which
            // introducirDietas then sets by name.
            c = libreriaDatos[Literales.LFoodBalance.AtributoDieta];
            if (libreriaDatos[Literales.LFoodBalance.AtributoComida][Literales.LAtributos.AltaProteinas] == null)
            {
                Propiedad propiedad = new Propiedad(Literales.LAtributos.AltaProteinas, LTipoPrimitivo.Bool, Literales.LFoodBalance.AtributoComida);
                // Registers the "es" label that PropiedadToString requests through
                // devolverTraduccionPropiedad when the flag is true.
                propiedad.añadirTraduccion("es", "Alta en proteínas");
                c.añadirPropiedad(propiedad);
            }
            if (libreriaDatos[Literales.LFoodBalance.AtributoComida][Literales.LAtributos.Light] == null)
            {
                Propiedad propiedad = new Propiedad(Literales.LAtributos.Light, LTipoPrimitivo.Bool, Literales.LFoodBalance.AtributoComida);
                propiedad.añadirTraduccion("es", "Light");
                c.añadirPropiedad(propiedad);
            }
            if (libreriaDatos[Literales.LFoodBalance.AtributoComida][Literales.LAtributos.SinAzucar] == null)
            {
                Propiedad propiedad = new Propiedad(Literales.LAtributos.SinAzucar, LTipoPrimitivo.Bool, Literales.LFoodBalance.AtributoComida);
                propiedad.añadirTraduccion("es", "Sin azúcar");
            }
            if (libreriaDatos[Literales.LFoodBalance.AtributoDieta][Literales.LAtributos.DietaDeFruta] == null)
            {
                Propiedad propiedad = new Propiedad(Literales.LAtributos.DietaDeFruta, LTipoPrimitivo.Bool, Literales.LFoodBalance.AtributoDieta);
                propiedad.añadirTraduccion("es", "Dieta de fruta");
            }
        }
        /*Se introducen algunas comidas*/
        private static void introducirComidas()
        {
            //Obtenemos una instancia del manejador
            GestionFoodBalance manejador = GestionFoodBalance.Instance;

            //Comida: Manzana
            if (manejador.foods.FirstOrDefault(f=> f.Nombre.Equals("Manzana")) == null)
            {
                // This block is skipped when a food named Manzana is already loaded, so a rerun
                // adds no duplicate. Saturadas is not set here.
                Food alimentoManzana = new Food("Manzana");
                alimentoManzana.Descripcion["es"] = "Este es el ejemplo de una descripcion o preparacion";
                alimentoManzana.Ingredientes["es"] = "100 gramos de carne de fiesta, 100 gramos de papas";
                alimentoManzana.Receta["es"] = "Poner en fuego lento durante, al menos 30 minutos";
                alimentoManzana.Calorias = 600;
                alimentoManzana.Proteinas = 20;
                alimentoManzana.Azucares = 5;
                alimentoManzana.HidratosDeCarbono = 40;
                alimentoManzana.Grasas = 20;
                alimentoManzana.Imagen = "Images/comida.jpg";
                // The flags are looked up by the attribute names registered in
                // crearAtributosComida.
                alimentoManzana.Atributos[Literales.LAtributos.AltaProteinas].Valor = true;
                alimentoManzana.Atributos[Literales.LAtributos.Light].Valor = true;
                alimentoManzana.Atributos[Literales.LAtributos.SinAzucar].Valor = true;
            }

            //Comida: Mango
            if (manejador.foods.FirstOrDefault(f => f.Nombre.Equals("Mango")) == null)
            {
                // The same pattern as Manzana, with a lower calorie count and no SinAzucar flag.
                Food alimentoMango = new Food("Mango");
                alimentoMango.Descripcion["es"] = "Este es el ejemplo de una descripcion";
                alimentoMango.Ingredientes["es"] = "100 gramos de carne de fiesta, 100 gramos de albondigas";
                alimentoMango.Receta["es"] = "Poner en fuego lento durante, al menos 30 minutos";
                alimentoMango.Calorias = 400;
                alimentoMango.Proteinas = 20;
                alimentoMango.Azucares = 5;
                alimentoMango.HidratosDeCarbono = 40;
                alimentoMango.Grasas = 20;
                alimentoMango.Imagen = "Images/mango.jpg";
                alimentoMango.Atributos[Literales.LAtributos.AltaProteinas].Valor = true;
                alimentoMango.Atributos[Literales.LAtributos.Light].Valor = true;
            }
        }

        /*Se introducen una dieta de prueba*/
        private static void introducirDietas()
        {
            //Obtenemos una instancia del manejador
            GestionFoodBalance manejador = GestionFoodBalance.Instance;

            ////Dieta : Del mango y la manzana
            if (manejador.diets.FirstOrDefault(f => f.Nombre.Equals("Dieta del mango y la manzana")) == null)
            {
                // The Diet constructor attaches the Dieta marker, builds one false Atributo per
                // AtributoDieta property and adds the diet to manejador.diets, so the name check
                // above finds it on a later call in the same session.
                Diet d = new Diet("Dieta del mango y la manzana");
                d.Descripcion["es"] = "Dieta basada en el consumo de manzana y mango.";
                d.Atributos[Literales.LAtributos.Light].Valor = true;
                d.Atributos[Literales.LAtributos.DietaDeFruta].Valor = true;
                // Both counts are set before the grid is read. Each setter empties the stored grid
                // string, so the getter below rebuilds it for 2 days by 1 meal as "0,0,0|1,0,0",
                // with every slot empty.
                d.NumComidas = 1;
                d.NumDias = 2;
                Food[,] alimentos = d.ComidasDeLaDieta;
                // Foods are picked by Id 1 and 2; a slot stays null if no food with that Id is
                // loaded. Assigning the array back is what persists it, because the getter returns
                // a new array each time. The setter writes e.g. "0,0,1|1,0,2", with 0 for a null
                // slot.
                alimentos[0, 0] = manejador.foods.FirstOrDefault(f => f.Id.Equals(1));
                alimentos[1, 0] = manejador.foods.FirstOrDefault(f => f.Id.Equals(2));
                d.ComidasDeLaDieta = alimentos;
            }
        }
    }
}
