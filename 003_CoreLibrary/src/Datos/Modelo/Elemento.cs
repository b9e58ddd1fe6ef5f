using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CoreLibrary.Controlador.Colecciones;

namespace CoreLibrary.Datos.Modelo
{
    /// <summary>
    /// An item, whose property values, categories and address live in the shared GestionDatos
    /// tables and are looked up by Id on each access.
    /// </summary>
    public class Elemento : ControladorBase
    {
        public Elemento() { }
        /// <summary>
        ///Crea nuevo elemento
        /// </summary>
        /// <param name="nombre">Nombre nuevo</param>
        public Elemento(String nombre)
        {

            // Names must be unique across items; the check runs before an Id is taken so a
            // duplicate consumes no Id.
            if (GestionDatos.Instance.Elementos.Any(e => e.Nombre.Equals(nombre)))
                throw new CoreException(CoreException.NameElementoReply);

            Id = GestionDatos.Instance.devolverProximoIdElemento();
            Nombre = nombre;
            Baja = false;
            // Creating an item also stores it, so a new Elemento is live as soon as it is built.
            GestionDatos.Instance.guardarElemento(this);
        }
        #region XML Serializer
        [XmlAttribute]
        public new string Nombre
        {
            set
            {
                //Comprobar que ese nombre no existe ya.
                if (Nombre != null)
                    if (GestionDatos.Instance.Elementos.Any(e => e.Nombre.Equals(value) && e.Id != Id))
                        throw new CoreException(CoreException.NameElementoReply);
                base.Nombre = value;
            }
            get { return base.Nombre; }
        }
        #endregion
        /// <summary>
        /// Devuelve las categorias de los valores del elemento
        /// </summary>
        [XmlIgnore]
        public CoreList<Categoria> Categorias
        {
            get
            {
                // Rebuilt on every read; a category shared by several values appears once.
                CoreList<Categoria> listaRetorno = new CoreList<Categoria>();
                foreach (ValoresEP vep in ValoresEP)
                {
                    foreach (Categoria c in vep.Categorias)
                    {
                        if (!listaRetorno.Contains(c)) listaRetorno.Add(c);
                    }
                }
                return listaRetorno;
            }
        }

        /// <summary>
        /// Mantiene la lista de los valores del elemento
        /// </summary>
        [XmlIgnore]
        public List<ValoresEP> ValoresEP
        {
            get
            {
                // Indexing the table by Id throws if no entry exists for this item.
                return GestionDatos.Instance.TablaElementosValoresEP[Id];
            }
        }
        /// <summary>
        /// recuperar direccion del elemento; si no tiene, se crea una vacia
        /// </summary>
        public Direccion Direccion
        {
            get
            {
                // Reading this property can write: if the item has no address, an empty one is
                // created and stored.
                Direccion direccion = GestionDatos.Instance.Direcciones.FirstOrDefault(d => d.IdElemento == this.Id);

                if (direccion == null)
                {
                    direccion = new Direccion();
                    GestionDatos.Instance.guardarDireccion(direccion, this);
                    // Looked up again after saving so the returned object is the stored one.
                    direccion = GestionDatos.Instance.Direcciones.FirstOrDefault(d => d.IdElemento == this.Id);
                }
                return direccion;
            }
        }
        /// <summary>
        /// Devuelve el valorEP de la propiedad 
        /// </summary>
        public ValoresEP this[string nombrePropiedad]
        {
            get
            {
                return ValoresEP.FirstOrDefault(vep => vep.Nombre.Equals(nombrePropiedad));
            }
        }
        /// <summary>
        /// guardar los cambios de los valores de los elementos
        /// </summary>
        public void guardarCambios()
        {
            GestionDatos.Instance.modificarElemento(this);
        }
        /// <summary>
        /// Devuelve el único valor del nombre de la propiedad que es único
        /// </summary>
        public ValoresEP getValorPorNombre(string nombrePropiedad)
        {
            return this.ValoresEP.FirstOrDefault(vep => vep.Nombre.Equals(nombrePropiedad));
        }
        /// <summary>
        /// Saca por categoria seleciconada
        /// </summary>
        public List<ValoresEP> getUnicoValorEPDeUnaCategoria(string categoria)
        {
            // Keeps only the first value per property, so a property held in several languages
            // yields one entry.
            List<ValoresEP> valoresEP = new List<ValoresEP>();

            foreach (ValoresEP vep in getTodosLosValoresDeTodasLasCategorias(categoria))
            {
                if (!valoresEP.Any(v => v.IdPropiedad == vep.IdPropiedad)) valoresEP.Add(vep);
            }

            return valoresEP;
        }
        /// <summary>
        /// Casca contodas las propiedades de las categorias buscando cuales pertenecen a la categoria pasada por parametro
        /// </summary>
        public List<ValoresEP> getTodosLosValoresDeTodasLasCategorias(string categoria)
        {
            // A value belongs when any category of its property has exactly this name; the match
            // is case-sensitive.
            return ValoresEP.Where(v => !(v.Categorias.FirstOrDefault(
                c => c.Nombre.Equals(categoria)) == null)).ToList();
        }
    }
}
