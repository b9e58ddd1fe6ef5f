/*
 * Fixed names used to look up food data in the shared store, matched by exact, case-sensitive
 * string comparison.
 */
namespace FoodBalanceLibrary.Literales
{
    public class LFoodBalance
    {
        public const string ComidasDeLaDieta = "ComidasDeLaDieta";
        public const string AtributoDieta = "AtributoDieta";
        public const string Dieta = "Dieta";
        /// <summary>
        /// Category whose properties each become an attribute, valued false, on every newly built
        /// food.
        /// </summary>
        public const string AtributoComida = "AtributoComida";
        public const string Comida = "Comida";
        /// <summary>
        /// Each name below is read from the food and, when absent, created under the Comida
        /// category with a default.
        /// </summary>
        public const string Ingredientes = "Ingredientes";
        public const string Descripcion = "Descripcion";
        public const string Receta = "Receta";       
        public const string Calorias = "Calorias";
        public const string Proteinas = "Proteinas";
        public const string HidratosDeCarbono = "Hidratos de carbono";
        public const string Azucares = "Azucares";
        public const string Grasas = "Grasas";
        public const string Saturadas = "Saturadas";
        public const string Imagen = "Imagen";
        public const string CreadaUsuario = "CreadaUsuario";
        public const string Finalizada = "Finalizada";
        public const string NumDia = "NumDia";
        public const string NumComida = "NumComida";
    }
}
