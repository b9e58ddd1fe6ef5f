using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Controlador.Tipo;
using System.Linq;
using CoreLibrary.Controlador.Colecciones;
using CoreLibrary.Literales;

namespace FoodBalanceLibrary.Entidades
{
    /// <summary>
    /// A yes/no property of a food; its value is stored as a TBoolean on the owning element.
    /// </summary>
    public class Atributo : Propiedad
    {
        //Elemento al que pertenece el atributo
        private Elemento _Elemento;

        #region Constructores
        /// <summary>
        /// Crea una propiedad de la categoria AtributoFood a partir de una clase Elemento Food.
        /// </summary>
        /// <param name="e">Elemento sobre el que crear la propiedad.</param>
        /// <param name="nombre">Nombre del atributo.</param>
        /// <param name="valor">Se entiende como "Atributo es <b>valor</b>". Por defecto, el valor es TRUE </param>
        /// <param name="cate">Se añade al elemento únicamente si no existe.</param>
        /// <param name="categorias">Propiedades extra con las que se quiere crear esta propiedad. 
        /// Únicamente se añaden si no encuentra una propiedad con el mismo nombre.</param>
        public Atributo(Elemento e, string nombre, bool valor = true, Categoria cate = null, CoreList<Categoria> categorias = null)
        {
            _Elemento = e;

            //Obtiene la propiedad primero entre las existentes:
            Propiedad p = GestionDatos.Instance.Propiedades.FirstOrDefault(u => u.Nombre.Equals(nombre));
            //Ultima opcion, crearla
            if (p == null)
                p = new Propiedad(nombre, LTipoPrimitivo.Bool, "");

            base.Nombre = p.Nombre;
            base.Id = p.Id;
            base.Baja = p.Baja;
            base.TipoPrimitivo = p.TipoPrimitivo;

            //Crea la lista de categorias si no se ha creado antes
            if (categorias == null && cate != null)
            {
                //Por defecto se añade la categoria AtributoFood
                categorias = new CoreList<Categoria>();
                categorias.Add(cate);
            }

            //Se añaden las categorias nuevas:
            if (categorias != null)
                foreach (Categoria c in categorias)
                    if (!base.comprobarSiPertenceALaCategoria(c.Nombre))
                        base.añadirCategoria(c);

            //Añade el valor:
            new TBoolean(_Elemento, p, valor);
        }
        public Atributo()
        { }

        /// <summary>
        /// Carga un atributo de la comida o con el manager de comidas
        /// </summary>
        /// <param name="e"></param>
        /// <param name="nombre"></param>
        /// <returns></returns>
        public static Atributo cargar(Elemento e, string nombre)
        {
            Atributo att = new Atributo();
            att._Elemento = e;
            // Returns null when the element has no value with this name, so callers must check the
            // result.
            Propiedad p = Propiedad.cargarPropiedad(e.getValorPorNombre(nombre));
            if (p == null)
                return null;

            att.Nombre = p.Nombre;
            att.Id = p.Id;
            att.Baja = p.Baja;
            att.TipoPrimitivo = p.TipoPrimitivo;

            return att;
        }
        #endregion

        /// <summary>
        /// Obtiene la traduccion de este atributo:
        /// </summary>
        public string Traduccion
        {
            get
            {
                //Solo si es positivo
                if(Valor)
                return base.devolverTraduccionPropiedad("es");
                return null;
            }
        }
                
        /// <summary>
        /// Obtiene o establece el valor de este atributo.
        /// </summary>
        public bool Valor
        {
            //Devuelve el valor de la propiedad siempre que exista (si no, falso):
            get
            {
                // A new TBoolean wrapper is made on each access, so the value is always read from
                // storage and not cached.
                return new TBoolean(_Elemento, this).ValorBooleano;
            }
            set
            {
                new TBoolean(_Elemento, this).ValorBooleano = value;
            }
        }
    }
}
