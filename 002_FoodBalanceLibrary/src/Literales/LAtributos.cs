/*
 * Food attribute names as plain text, held in static fields that stay reassignable at run time.
 */
namespace FoodBalanceLibrary.Literales
{
    public class LAtributos
    {
        public static string Light = "Light";
        public static string SinAzucar = "Sin azucar";
        public static string AltaProteinas = "Alta en Proteinas";
        public static string DietaDeFruta = "Dieta de fruta";
    }
}
