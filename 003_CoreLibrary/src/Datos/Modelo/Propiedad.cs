using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CoreLibrary.Datos.Modelo
{
    /// <summary>
    /// Modelo para la propiedad
    /// </summary>
    public class Propiedad:ControladorBase
    {
        /// <summary>
        /// Devuelve la propiedad asociada a un valor
        /// </summary>
        /// <param name="vep"></param>
        /// <returns></returns>
        public static Propiedad cargarPropiedad(ValoresEP vep)
        {
            return vep == null
                ? null
                : GestionDatos.Instance.Propiedades.FirstOrDefault(p => p.Id == vep.IdPropiedad);
        }

        #region Atributos Privados
        private string _tipoPrimitivo;
        #endregion
        #region Constructores
        //Constructor vacio para la serializacion
        public Propiedad() { }
        //Constructor para valor predeterminado o un texto que añadimos
        public Propiedad(string nombre, string tipoPrimitivo, string categoria=""){
            // Names must be unique across properties; the check runs before an Id is taken so a
            // duplicate consumes no Id.
            if(GestionDatos.Instance.Propiedades.Any(p => p.Nombre.Equals(nombre)))
                throw new CoreException(CoreException.NamePropiedadReply);
            Id = GestionDatos.Instance.devolverProximoIdPropiedad();
            Nombre = nombre;
            TipoPrimitivo = tipoPrimitivo;
            Baja = false;
            // The property is saved before the category link, because the link is stored by the
            // ids of both records.
            GestionDatos.Instance.guardarPropiedad(this);
            if(!categoria.Equals(string.Empty)){
                // A category name that does not exist yet is created on the spot, and the
                // Categoria constructor saves it.
                if(GestionDatos.Instance[categoria] == null)
                    new Categoria(categoria);
                añadirCategoria(GestionDatos.Instance[categoria]);
            }
        }
        #endregion
        #region Atributos
        [XmlAttribute]
        public string TipoPrimitivo
        {
            get { return _tipoPrimitivo; }
            set { _tipoPrimitivo = value; }
        }

        [XmlAttribute]
        public new string Nombre {
            get { return base.Nombre; }
            set {
                // While Nombre is still null (during deserialization or the first assignment) the
                // uniqueness check is skipped, so loading stored data never throws.
                if (Nombre != null)
                    if (GestionDatos.Instance.Propiedades.Any(p => p.Nombre.Equals(value) && p.Id != Id))
                        throw new CoreException(CoreException.NamePropiedadReply);
                base.Nombre = value;
            }
        }

        //Devuelve todas las categorias asociadas a esta propiedad
        [XmlIgnore]
        public List<Categoria> Categorias{
            //Comprueba en la bbdd y devuelve la lista correspondiente
            get {
                // Derived on every read by joining all categories with the link table, so a
                // property with no links gives an empty list.
                return GestionDatos.Instance.Categorias
                    .Join(GestionDatos.Instance.CategoriaPropiedad,
                        c => c.Id,
                        cp => cp.IdCategoria,
                        (c, cp) => new { c, cp })
                    .Where(c => c.cp.IdPropiedad == Id)
                    .Select(c => c.c).ToList();
            }
        }

        //Busca una categoria que pertenezca a esta propiedad
        [XmlIgnore]
        public Categoria this[string categoria]{
            get { 
                return Categorias.FirstOrDefault(c => c.Nombre.Equals(categoria)); 
            }
        }

        //Devuelve las traducciones de esta propiedad
        [XmlIgnore]
        public List<TraduccionPropiedad> Traducciones{
            get {
                return GestionDatos.Instance.Traducciones.Where(tp => tp.IdPropiedad == Id).ToList();
            }
        }
        //Devolver los valores que ha recibido esta propiedad
        [XmlIgnore]
        public List<ValoresEP> Valores{
            get { return GestionDatos.Instance.TablaPropiedadesValoresEP[Id]; }
        }
        #endregion
        #region Metodos
        //Comprobar si esta asociada a algun elemento la propiedad
        public bool asociadoAUnElemento(Elemento elemento){
            if (Valores.Any(v => v.IdElemento == elemento.Id))
                return true;
            return false;
        }

        public int Size
        {
            // For example, if base.Size were 10, TipoPrimitivo "int" would give 10 + 16 + 3 * 8 =
            // 50. It throws when TipoPrimitivo is null.
            get { return base.Size + 16 + TipoPrimitivo.Length * 8; }
        }
        //Devuelve el valor de esta propiedad para este elemento
        public ValoresEP devolverValorPropiedad(int idElemento)
        {
            return Valores.FirstOrDefault(vep => vep.IdElemento == idElemento);
        }
        //Devuelve la traduccion de la propiedad segun el idioma
        public string devolverTraduccionPropiedad(string codIdioma)
        {
            var idioma = GestionDatos.Instance.devolverIdiomaPorCod(codIdioma);
            // devolverIdiomaPorCod's result is dereferenced without a check, so an unknown
            // language code fails here rather than returning null.
            TraduccionPropiedad traduccion = Traducciones.FirstOrDefault(t => t.IdIdioma == idioma.Id);
            return (traduccion!=null) ?
                traduccion.Traduccion
                : null;
        }
        //Comprueba si la traduccion ecrita existe en las traducciones de esta propiedad segun el idioma. Si no se indica el codigo
        //del idioma, compara con la representacion en español.
        public bool comprobarSiLaTraduccionPerteneceAEstaPropiedad(string traduccion, string codIdioma = "es")
        {
            var idioma = GestionDatos.Instance.devolverIdiomaPorCod(codIdioma);
            TraduccionPropiedad tP = Traducciones.FirstOrDefault(t => t.IdIdioma == idioma.Id);
            // Only the first translation for that language is compared, so a second translation
            // for the same language is never matched.
            if (tP != null && tP.Traduccion.Equals(traduccion))
                return true;
            return false;
        }
        //Comprobar si esta propiedad pertenece a la categoria esta
        public bool comprobarSiPertenceALaCategoria(string categoria)
        {
            if (this[categoria] == null)
                return false;
            return true;
        }

        //Añadir una categoria a la propiedad
        public void añadirCategoria(Categoria categoria)
        {
            GestionDatos.Instance.guardarCategoriaPropiedad(categoria, this);
        }

        //Añadir una traduccion
        public void añadirTraduccion(string cod,string traduccion)
        {
            var idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
            // There is at most one translation per language: an existing one is overwritten
            // instead of a second being added.
            TraduccionPropiedad traduccionPropiedad = Traducciones.FirstOrDefault(t => t.IdIdioma == idioma.Id);
            //Si no existe el idioma
            if (traduccionPropiedad == null)
            {
                traduccionPropiedad = new TraduccionPropiedad();
                traduccionPropiedad.Id = GestionDatos.Instance.devolverProximoIdTraduccionPropiedad();
                traduccionPropiedad.Traduccion = traduccion;
                traduccionPropiedad.IdPropiedad = Id;
                traduccionPropiedad.IdIdioma = idioma.Id;
                GestionDatos.Instance.guardarTraduccionPropiedad(traduccionPropiedad);
            }
            //Si ya existe actualizamos
            else
            {
                traduccionPropiedad.Traduccion = traduccion;
                GestionDatos.Instance.modificarTraduccion(traduccionPropiedad);
            }
        }

        //Devuelve la categoria asociada a la propiedad dada, si no existe devuelve null
        public Categoria devolverCategoria(string categoria)
        {
            return Categorias.FirstOrDefault(c => c.Nombre.Equals(categoria));
        }

        public void guardarCambios()
        {
            GestionDatos.Instance.modificarPropiedad(this);
        }
        #endregion

    }
}
