/*
 * Models a category that saves itself to the shared GestionDatos store when it is built by name,
 * and keeps its name unique among stored categories. Its properties are not serialized. They are
 * recomputed on each read by joining stored properties with the category–property links on this
 * category's Id. Name lookup, the membership check and adding a property all go through those
 * links, and the elements come from a store query by category name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CoreLibrary.Datos.Modelo
{
    public class Categoria:ControladorBase
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor when it loads stored categories.
        /// </summary>
        public Categoria() { }
        /// <summary>
        /// A taken name is rejected before the next Id is requested. Constructing with a name both
        /// creates and saves the category.
        /// </summary>
        public Categoria(string categoria)
        {
            if (GestionDatos.Instance.Categorias.Any(c => c.Nombre.Equals(categoria)))
                throw new CoreException(CoreException.NameCategoryReply);
            Id = GestionDatos.Instance.devolverProximoIdCategoria();
            Nombre = categoria;
            Baja = false;
            GestionDatos.Instance.guardarCategoria(this);
        }
        [XmlAttribute]
        public new string Nombre {
            get { return base.Nombre; }
            set {
                // The check is skipped while Nombre is still null, as in the constructor or during
                // deserialization. A later rename throws if another Id already has that name, but
                // setting the same name again on this Id passes.
                if (Nombre != null)
                    if (GestionDatos.Instance.Categorias.Any(c => c.Nombre.Equals(value) && c.Id != Id))
                        throw new CoreException(CoreException.NameCategoryReply);
                base.Nombre = value;
            }
        }
        [XmlIgnore]
        public List<Propiedad> Propiedades
        {
            get {
                // The join runs on every read, so links saved later show up immediately. A
                // category with no links gives an empty list.
                return GestionDatos.Instance.Propiedades
                    .Join(GestionDatos.Instance.CategoriaPropiedad,
                        p => p.Id,
                        cp => cp.IdPropiedad,
                        (p, cp) => new { p, cp })
                    .Where(c => c.cp.IdCategoria == Id)
                    .Select(c => c.p).ToList();
            }
        }
        [XmlIgnore]
        public Propiedad this[string nombre] {
            get {
                return Propiedades.FirstOrDefault(p => p.Nombre.Equals(nombre));
            }
        }
        [XmlIgnore]
        public List<Elemento> Elementos{
            get { return GestionDatos.Instance.consultarLosElementosControladorPorCategoria(Nombre); }
        }
        public void añadirPropiedad(Propiedad p)
        {
            GestionDatos.Instance.guardarCategoriaPropiedad(this, p);
        }

        //Comprobar si la categoria tiene la propiedad
        public bool comprobarSiTienePropiedad(string nombre)
        {
            // The indexer returns null when no linked property has exactly this name.
            if (this[nombre] == null)
                return false;
            return true;
        }
    }
}
