using System;
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Controlador.Colecciones;
using CoreLibrary.Controlador.Tipo;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Literales;

namespace FoodBalanceLibrary.Entidades
{
    /// <summary>
    /// Stored food item whose nutritional values, texts and flags are kept as typed values on its
    /// properties in the data store, not as fields.
    /// </summary>
    public class Food : Elemento
    {
        public Food() : base() { }

        /// <summary>
        /// Constructor para la creacion de una comida
        /// </summary>
        /// <param name="nombre">Nombre de la comida</param>
        public Food(string nombre) : base(nombre)
        {
            //Busco la propiedad de la categoria Comida 
            Propiedad pro = GestionDatos.Instance.Propiedades.FirstOrDefault(p => p.Nombre.Equals(Literales.LFoodBalance.Comida));
            
            //Creo un VEP con esa propiedad y el valor de verdad
            new ValoresEP(this, pro, true);

            //Se le añaden sus atributos consultando la categoria Atributos
            Categoria cat = GestionDatos.Instance[Literales.LFoodBalance.AtributoComida];

            //Se le asigna un Atributo por cada propiedad, por defecto con valor falso
            foreach (Propiedad p in cat.Propiedades)
                Atributos.Add(new Atributo(this, p.Nombre, false));

            //Se añade a la lista de comidas
            GestionFoodBalance.Instance.foods.Add(this);
        }

        /// <summary>
        /// Nombre de la comida propietaria
        /// </summary>
        public new string Nombre
        {
            get
            {
                return base.Nombre;
            }
            set
            {
                //Se asigna al elemento
                base.Nombre = value;
                // Builds a bare Elemento with the same Id and Baja so the rename is persisted
                // through the base save path.
                new Elemento() { Nombre = value, Id = Id, Baja = Baja }.guardarCambios();
            }
        }
        //Lista de atributos
        private CoreList<Atributo> _atributos = null;

        /// <summary>
        /// Obtiene la lista de atributos de la comida.
        /// </summary>
        public CoreList<Atributo> Atributos
        {
            get
            {
                // Loaded once on first access; later changes to the stored values are not picked
                // up again by this cached list.
                if (_atributos == null)
                    //Carga los atributos siempre que la no se haya cargado antes:
                    cargarAtributos();
                return _atributos;
            }
        }
        /// <summary>
        /// Obtiene una lista con los atributos que sean verdaderos.
        /// </summary>
        public List<Atributo> AtributosA
        {
            get
            {
                if (_atributos == null)
                    //Carga los atributos siempre que la no se haya cargado antes:
                    cargarAtributos();
                // Calls Valor on each attribute, so every call reads the stored values again and
                // builds a new list.
                return _atributos.Where(a => a.Valor).ToList();
            }
        }
        /// <summary>
        /// Obtiene o define una descripcion hecha por su creador
        /// </summary>
        public TText Descripcion
        {
            get 
            { 
                // When no stored text exists, a new empty Spanish text is created, so reading this
                // property can itself add data.
                TText desc = TText.Cargar(base[Literales.LFoodBalance.Descripcion]);
                if (desc == null) //Disponible en idiomas
                    desc = new TText(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Descripcion], string.Empty, "es");
                return desc;
            }
        }
        /// <summary>
        /// Obtiene o define los ingredientes hechos por su creador
        /// </summary>
        public TText Ingredientes
        {
            get 
            {
                TText ing = TText.Cargar(base[Literales.LFoodBalance.Ingredientes]);
                if (ing == null) //Disponible en idiomas
                    ing = new TText(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Ingredientes], string.Empty, "es");
                return ing;
            }
        }
        /// <summary>
        /// Obtiene o define una receta hecha por su creador
        /// </summary>
        public TText Receta
        {
            get 
            {
                TText rec = TText.Cargar(base[Literales.LFoodBalance.Receta]);
                if (rec == null) //Disponible en idiomas
                    rec = new TText(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Receta], string.Empty, "es");
                return rec;
            }
        }
        /// <summary>
        /// Obtiene o define la url de la imagen hecha por su creador
        /// </summary>
        public string Imagen
        {
            get
            {
                // Reading creates an empty image value when none exists, so a getter call has a
                // storage side effect.
                TStringSimple img = TStringSimple.Cargar(base[Literales.LFoodBalance.Imagen]);
                if (img == null)
                    img = new TStringSimple(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Imagen], string.Empty);
                return img.Valor;
            }
            set
            {
                TStringSimple img = TStringSimple.Cargar(base[Literales.LFoodBalance.Imagen]);
                // Creates the value with the given content on first set and only updates it
                // afterwards, so there is never more than one per food.
                if (img == null)
                    img = new TStringSimple(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Imagen], value);
                else
                    img.Valor = value;
            }
        }
        /// <summary>
        /// Obtiene o define las calorias de la comida
        /// </summary>
        public int Calorias 
        {
            get
            {
                // A missing value is created with 0, so a food never given calories reads as 0
                // rather than failing.
                TInt value = TInt.Cargar(base[Literales.LFoodBalance.Calorias]);
                if (value == null)
                    value = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Calorias], 0);
                return value.Valor;
            }
            set
            {
                TInt kcal = TInt.Cargar(base[Literales.LFoodBalance.Calorias]);
                if (kcal == null)
                    kcal = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Calorias], value);
                else
                    kcal.Valor = value;
            }
        }

        /// <summary>
        /// Obtiene o define los azucares de la comida
        /// </summary>
        public int Azucares 
        {
            get 
            {
                TInt value = TInt.Cargar(base[Literales.LFoodBalance.Azucares]);
                if (value == null)
                    value = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Azucares], 0);
                return value.Valor;
            }
            set
            {
                TInt sugar = TInt.Cargar(base[Literales.LFoodBalance.Azucares]);
                if (sugar == null)
                    sugar = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Azucares], value);
                else
                    sugar.Valor = value;
            }
        }

        /// <summary>
        /// Obtiene o define los hidratos de carbono de la comida
        /// </summary>
        public int HidratosDeCarbono 
        {
            get 
            {
                TInt value = TInt.Cargar(base[Literales.LFoodBalance.HidratosDeCarbono]);
                if (value == null)
                    value = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.HidratosDeCarbono], 0);
                return value.Valor;
            }
            set
            {
                TInt hidratos = TInt.Cargar(base[Literales.LFoodBalance.HidratosDeCarbono]);
                if (hidratos == null)
                    hidratos = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.HidratosDeCarbono], value);
                else
                    hidratos.Valor = value;
            }
        }

        /// <summary>
        /// Obtiene o define las proteinas de la comida
        /// </summary>
        public int Proteinas 
        {
            get 
            {
                TInt value = TInt.Cargar(base[Literales.LFoodBalance.Proteinas]);
                if (value == null)
                    value = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Proteinas], 0);
                return value.Valor;
            }
            set
            {
                TInt proteinas = TInt.Cargar(base[Literales.LFoodBalance.Proteinas]);
                if (proteinas == null)
                    proteinas = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Proteinas], value);
                else
                    proteinas.Valor = value;
            }
        }

        /// <summary>
        /// Obtiene o define las grasas de la comida
        /// </summary>
        public int Grasas 
        {
            get
            {
                TInt value = TInt.Cargar(base[Literales.LFoodBalance.Grasas]);
                if (value == null)
                    value = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Grasas], 0);
                return value.Valor;
            }
            set
            {
                TInt grasas = TInt.Cargar(base[Literales.LFoodBalance.Grasas]);
                if (grasas == null)
                    grasas = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Grasas], value);
                else
                    grasas.Valor = value;
            }
        }

        /// <summary>
        /// Obtiene o define las grasas saturadas de la comida
        /// </summary>
        public int Saturadas 
        {
            get 
            {
                TInt value = TInt.Cargar(base[Literales.LFoodBalance.Saturadas]);
                if (value == null)
                    value = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Saturadas], 0);
                return value.Valor;
            }
            set
            {
                TInt saturadas = TInt.Cargar(base[Literales.LFoodBalance.Saturadas]);
                if (saturadas == null)
                    saturadas = new TInt(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Saturadas], value);
                else
                    saturadas.Valor = value;
            }
        }

        /// <summary>
        /// Obtiene o define si esta comida es creada por usuario o por defecto
        /// </summary>
        public bool CreadaUsuario
        {
            get
            {
                TBoolean value = TBoolean.Cargar(base[Literales.LFoodBalance.CreadaUsuario]);
                if (value == null)
                    value = new TBoolean(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.CreadaUsuario], false);
                return value.ValorBooleano;
            }
            set
            {
                TBoolean creadaUsuario = TBoolean.Cargar(base[Literales.LFoodBalance.CreadaUsuario]);
                if (creadaUsuario == null)
                    creadaUsuario = new TBoolean(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.CreadaUsuario], value);
                else
                    creadaUsuario.ValorBooleano = value;
            }
        }

        /// <summary>
        /// Obtiene o define si esta comida esta finalizada
        /// </summary>
        public bool Finalizada
        {
            get
            {
                TBoolean value = TBoolean.Cargar(base[Literales.LFoodBalance.Finalizada]);
                if (value == null)
                    value = new TBoolean(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Finalizada], true);
                return value.ValorBooleano;
            }
            set
            {
                TBoolean finalizada = TBoolean.Cargar(base[Literales.LFoodBalance.Finalizada]);
                if (finalizada == null)
                    finalizada = new TBoolean(this, GestionDatos.Instance[Literales.LFoodBalance.Comida][Literales.LFoodBalance.Finalizada], value);
                else
                    finalizada.ValorBooleano = value;
            }
        }

        //---------------------------------------
        //- Miembros privados de la clase food
        //---------------------------------------

        /// <summary>
        /// Carga los atributos del elemento:
        /// </summary>
        private void cargarAtributos()
        {
            // Rebuilt from scratch, replacing any list loaded before.
            _atributos = new CoreList<Atributo>();
            foreach (ValoresEP v in ValoresEP.Where(v => 
                //Condicion para cargar los atributos
                v.comprobarSiPerteneceALaCategoria(Literales.LFoodBalance.AtributoComida) &&
                !v.TipoPrimitivo.Equals(LTipoPrimitivo.Categoria)))
                _atributos.Add(Atributo.cargar(this, v.Nombre));
        }

        /// <summary>
        /// Carga un Elemento Food con todos los datos adecuados sin cargar los valores o la lista de atributos
        /// </summary>
        /// <param name="elemento"></param>
        /// <returns></returns>
        internal static Food cargarFood(Elemento elemento)
        {
            // Uses the parameterless constructor so no Comida value, attributes or list
            // registration are created again for an existing item.
            Food food = new Food();
            food.Id = elemento.Id;
            // Sets the backing fields directly so the Nombre setter is not triggered and nothing
            // is saved while loading.
            food.__nombre = elemento.Nombre;
            food.__baja = elemento.Baja;
            return food;
        }
    }
}
