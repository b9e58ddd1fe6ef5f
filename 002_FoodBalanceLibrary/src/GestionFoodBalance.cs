/*
 * Holds the process-wide lists of foods and diets read from the data store. The single instance is
 * created on first use of the type, and its constructor calls cargar, which sorts every stored
 * Elemento into a Food or a Diet. Other code reads these lists and adds to them; for example, the
 * Diet constructor appends each new diet, so later lookups by name or Id find it.
 */
using System.Collections.Generic;
using FoodBalanceLibrary.Entidades;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Controlador.Colecciones;

namespace FoodBalanceLibrary
{
    public class GestionFoodBalance
    {
        private static readonly GestionFoodBalance instance = new GestionFoodBalance();
        private List<Food> _foods;
        private List<Diet> _diets;

        /// <summary>
        /// An explicit static constructor keeps the type from being marked beforefieldinit, so
        /// instance is built when the class is first accessed and not earlier.
        /// </summary>
        static GestionFoodBalance() { }
    
        // Disable default constructor
        private GestionFoodBalance()
        {
            cargar();
        }

        public static GestionFoodBalance Instance
        {
            get
            {
                return instance;
            }
        }

        public List<Food> foods
        {
            get
            {
                return _foods;
            }
            set
            {
                _foods = value;
            }
        }

        public List<Diet> diets
        {
            get
            {
                return _diets;
            }
            set
            {
                _diets = value;
            }
        }

        private void cargar()
        {
            _foods = new CoreList<Food>();
            _diets = new CoreList<Diet>();
            Propiedad p = GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Comida];
            // An element that carries the Comida marker property becomes a food; every other
            // element, of whatever kind, becomes a diet.
            foreach (Elemento e in GestionDatos.Instance.Elementos)
                if (p.asociadoAUnElemento(e))
                    _foods.Add(Food.cargarFood(e));
                else
                    _diets.Add(Diet.cargarDiet(e));
        }
    }

}
