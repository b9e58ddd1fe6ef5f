using System;
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Controlador.Tipo;
using CoreLibrary.Controlador.Colecciones;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Literales;

namespace FoodBalanceLibrary.Entidades
{
    public class Diet :Elemento
    {//Atributos de la dieta
        private CoreList<Atributo> _atributos;

        public Diet()
        { }

        /// <summary>
        /// Tags the element as a diet, adds one false attribute per AtributoDieta property, and
        /// registers itself with the manager.
        /// </summary>
        public Diet(string nombre)
            : base(nombre)
        {
            Propiedad p = GestionDatos.Instance.Propiedades.FirstOrDefault(pr => pr.Nombre.Equals(Literales.LFoodBalance.Dieta));
            new ValoresEP(this, p, true);

            Categoria c = GestionDatos.Instance[Literales.LFoodBalance.AtributoDieta];
            foreach (Propiedad propiedad in c.Propiedades)
            {
                Atributos.Add(new Atributo(this, propiedad.Nombre, false));
            }
            GestionFoodBalance.Instance.diets.Add(this);
        }

        #region Propiedades
        public string Nombre
        {
            get
            {
                return base.Nombre;
            }
            set
            {
                base.Nombre = value;
                // The rename is saved through a plain Elemento copy with the same Id and Baja
                // state.
                Elemento clone = new Elemento();
                clone.Nombre = value;
                clone.Id = this.Id;
                clone.Baja = this.Baja;
                clone.guardarCambios();
            }
        }
        //Devolvemos aquellos atributos que tengan el valor true
        public List<Atributo> AtributosA
        {
            get
            {
                if (_atributos == null)
                    cargarAtributos();
                // Only attributes whose value is true, for display.
                return _atributos.Where(a => a.Valor).ToList();
            }
        }
        //Devolvemos la lista de todos lod atributos de la dieta
        public CoreList<Atributo> Atributos
        {
            get
            {
                if (_atributos == null)
                    cargarAtributos();
                return _atributos;
            }
        }
        //Descripcion de la dieta
        public TText Descripcion
        {
            get
            {
                // If there is no stored text yet, an empty Spanish one is created on first read,
                // so reading can write to the store.
                TText text = TText.Cargar(this[Literales.LFoodBalance.Descripcion]);
                if (text == null)
                    text = new TText(this, GestionDatos.Instance[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.Descripcion], String.Empty, "es");
                return text;
            }
        }

        public bool CreadaUsuario
        {
            get
            {
                TBoolean creadaUsuario = TBoolean.Cargar(this[Literales.LFoodBalance.CreadaUsuario]);
                if (creadaUsuario == null)
                    creadaUsuario = new TBoolean(this, GestionDatos.Instance[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.CreadaUsuario], false);
                return creadaUsuario.ValorBooleano;
            }
            set
            {
                TBoolean creadaUsuario = TBoolean.Cargar(this[Literales.LFoodBalance.CreadaUsuario]);
                if (creadaUsuario == null)
                    creadaUsuario = new TBoolean(this, GestionDatos.Instance[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.CreadaUsuario], value);
                else
                    creadaUsuario.ValorBooleano = value;
            }
        }
        // Indicamos si es una dieta finalizada, es decir, todos los dias y comidas tienen una dieta valida.
        public bool Finalizada
        {
            get
            {
                // These values are stored under the Comida category's Finalizada property. An
                // unset diet reads as true.
                TBoolean finalizada = TBoolean.Cargar(this[Literales.LFoodBalance.Finalizada]);
                if (finalizada == null)
                    finalizada = new TBoolean(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Finalizada], true);

                return finalizada.ValorBooleano;
            }
            set
            {
                TBoolean finalizada = TBoolean.Cargar(this[Literales.LFoodBalance.Finalizada]);
                if (finalizada == null)
                    finalizada = new TBoolean(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Finalizada], value);
                else
                    finalizada.ValorBooleano = value;
            }
        }
        //Numero de dias que tiene la dieta
        public int NumDias
        {
            get
            {
                TInt numInt = TInt.Cargar(this[Literales.LFoodBalance.NumDia]);
                if (numInt == null)
                    numInt = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.NumDia], 0);
                return numInt.Valor;
            }
            set
            {
                TInt numInt = TInt.Cargar(this[Literales.LFoodBalance.NumDia]);
                if (numInt == null)
                    numInt = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.NumDia], value);
                else
                    numInt.Valor = value;
                // Changing the day count wipes the plan, because stored cells would no longer fit
                // the grid.
                this.ComidasDeLaDietaString = string.Empty;
            }
        }
        //Numero de comidas que tiene cada dia de la dieta
        public int NumComidas
        {
            get
            {
                TInt numInt = TInt.Cargar(this[Literales.LFoodBalance.NumComida]);
                if (numInt == null)
                    numInt = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.NumComida], 0);
                return numInt.Valor;
            }
            set
            {
                TInt numInt = TInt.Cargar(this[Literales.LFoodBalance.NumComida]);
                if (numInt == null)
                    numInt = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.NumComida], value);
                else
                    numInt.Valor = value;
                // Same as NumDias: changing the meal count clears the plan.
                this.ComidasDeLaDietaString = string.Empty;
            }
        }
        //Variable auxiliar que controla todos los dias y las comidas con sus respectivos id.
        //Las Comidas de la dieta son tipo: 0,0,1|0,1,1|1,0,2|1,1,3
        //Es decir en la variable guardaremos bien separado, dias, comidas e id de la comida en ese orden.
        //comida 1 del dia 0 -> 0,0,1
        //comida 2 del dia 0 -> 0,1,1
        //comida 1 del dia 1 -> 1,0,1
        //comida 2 del dia 1 -> 1,1,1
        private String ComidasDeLaDietaString
        {
            // Format: day,meal,foodId entries joined with "|", for example 2 days by 1 meal with
            // foods 1 and 2 gives "0,0,1|1,0,2". A food id of 0 marks an empty cell.
            get
            {
                TStringSimple text = TStringSimple.Cargar(this[Literales.LFoodBalance.ComidasDeLaDieta]);
                if (text == null)
                {
                    text = new TStringSimple(this, GestionDatos.Instance[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.ComidasDeLaDieta], string.Empty);
                    // Creates the storage entry on first access so later reads find it.
                    this.ComidasDeLaDietaString = string.Empty;
                }
                return text.Valor;
            }
            set
            {
                TStringSimple text = TStringSimple.Cargar(this[Literales.LFoodBalance.ComidasDeLaDieta]);
                if (text == null)
                    text = new TStringSimple(this, GestionDatos.Instance[Literales.LFoodBalance.Dieta][Literales.LFoodBalance.ComidasDeLaDieta], value);
                else
                    text.Valor = value;
            }
        }
        //Se devuelven todas las comidas de la dieta en forma de matriz.
        //Se guardan en una variable de tipo cadena.
        public Food[,] ComidasDeLaDieta
        {
            get
            {
                // The grid is built fresh on each read from NumDias by NumComidas. An empty string
                // is first filled with all-zero ids, for example "0,0,0|1,0,0" for 2 days by 1
                // meal.
                Food[,] comidasDeLaDieta = new Food[NumDias, NumComidas];
                //Si la linea la cadena comidas de la dieta está vacia, quiere decir que aún no se ha
                //creado. En tal caso se crea.
                if (ComidasDeLaDietaString.Equals(string.Empty))
                {
                    string val = string.Empty;
                    for (int i = 0; i < NumDias; i++)
                        for (int j = 0; j < NumComidas; j++)
                        {
                            val += (i.ToString() + "," + j.ToString() + "," + "0" + "|");
                        }
                    //eliminamos el ultimo caracter
                    if (!val.Equals(string.Empty))
                        val = val.Remove(val.Length - 1);
                    ComidasDeLaDietaString = val;
                }
                //Se rellena los elementos de la matriz en funcion de la variable creada en la base de datos.
                String[] cadena = ComidasDeLaDietaString.Split('|');
                foreach (string linea in cadena)
                {
                    string[] elementos = linea.Split(',');
                    // A stored index outside the current grid throws. An id with no matching food
                    // leaves the cell null.
                    if (elementos.Count() > 1)
                        comidasDeLaDieta[int.Parse(elementos[0]), int.Parse(elementos[1])] =
                            GestionFoodBalance.Instance.foods.FirstOrDefault(f => f.Id.Equals(int.Parse(elementos[2])));
                }
                return comidasDeLaDieta;
            }
            //Cuando hay un cambio se rellena la cadena con esos cambios para la posterior generacion de la
            //variable en la base de datos.
            set
            {
                string val = string.Empty;
                // The array must be at least NumDias by NumComidas. Null cells are saved as id 0.
                for (int i = 0; i < this.NumDias; i++)
                    for (int j = 0; j < this.NumComidas; j++)
                    {
                        Food food = value[i, j];
                        string fid = "0";
                        if (food != null)
                            fid = food.Id.ToString();
                        val += (i.ToString() + "," + j.ToString() + "," + fid + "|");
                    }
                //eliminamos el ultimo caracter
                if (!val.Equals(string.Empty))
                    val = val.Remove(val.Length - 1);
                this.ComidasDeLaDietaString = val;
            }
        }
        #endregion

        #region Convenciones

        /*Devuelve los principales parametros nutritivos de la dieta,
         * es decir, las calorias, grasas, azucares e hidratos de carbono
         en funcion de las comidas asignadas en ella*/
        public int[] devolverValorNutricional()
        {
            // Returns the average per assigned meal in the order calories, protein, carbohydrates,
            // sugars, fat and saturated fat. Integer division rounds down: 600 and 400 calories
            // over 2 meals gives 500.
            int[] valores = new int[6];
            int contFoods = 0;
            for (int i = 0; i < NumDias; i++)
                for (int j = 0; j < NumComidas; j++)
                {
                    // Each ComidasDeLaDieta access rebuilds the whole grid from the string, so one
                    // cell costs several full parses.
                    if (ComidasDeLaDieta[i, j] == null)
                        continue;
                    valores[0] += ComidasDeLaDieta[i, j].Calorias;
                    valores[1] += ComidasDeLaDieta[i, j].Proteinas;
                    valores[2] += ComidasDeLaDieta[i, j].HidratosDeCarbono;
                    valores[3] += ComidasDeLaDieta[i, j].Azucares;
                    valores[4] += ComidasDeLaDieta[i, j].Grasas;
                    valores[5] += ComidasDeLaDieta[i, j].Saturadas;
                    contFoods += 1;
                }
            // With no assigned meals, every value is 0, so nothing divides by zero.
            for (int i = 0; i < 6; i++)
                if (contFoods != 0)
                    valores[i] = valores[i] / contFoods;
                else
                    valores[i] = 0;
            return valores;
        }

        #endregion

        #region Metodos Privados
        //Cargamos los atributos de la dieta.
        private void cargarAtributos()
        {
            _atributos = new CoreList<Atributo>();
            // Only the diet's AtributoDieta values are loaded; the Categoria-typed marker is left
            // out.
            foreach (ValoresEP v in this.ValoresEP.Where(v => v.comprobarSiPerteneceALaCategoria(Literales.LFoodBalance.AtributoDieta) && !v.TipoPrimitivo.Equals(LTipoPrimitivo.Categoria)))
                _atributos.Add(Atributo.cargar(this, v.Nombre));
        }
        /*Este metodo lo utiliza el manejador GestionFoodBalance*/
        internal static Diet cargarDiet(Elemento elemento)
        {
            // Rebuilds a diet from a stored element without registering it or tagging it again;
            // the caller adds it to the list.
            Diet d = new Diet();
            d.Id = elemento.Id;
            d.__nombre = elemento.Nombre;
            d.__baja = elemento.Baja;
            return d;
        }
        #endregion
    }
}
