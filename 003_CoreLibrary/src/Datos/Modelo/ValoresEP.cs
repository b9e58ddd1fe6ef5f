using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CoreLibrary.Datos.Modelo
{
    /// <summary>
    /// One value of one property for one item, optionally in one language. The value is kept as
    /// text whatever the property type.
    /// </summary>
    public class ValoresEP : ControladorBase
    {
        #region Propiedades

        int _idElemento;
        int _idPropiedad;
        int _idIdioma;
        string _valor;
        #endregion
        public ValoresEP() { }
        /// <summary>
        /// Construye un VEP con el valor dado y lo guarda
        /// </summary>
        /// <param name="e">Elemento</param>
        /// <param name="p">Propiedad</param>
        /// <param name="valor">Valor</param>
        /// <param name="idioma">Idioma del valorEP String</param>
        public ValoresEP(Elemento e, Propiedad p, object valor, Idioma idioma = null)
        {
            Id = GestionDatos.Instance.devolverProximoIdVEP();
            _idElemento = e.Id;
            _idPropiedad = p.Id;
            _valor = valor.ToString();
            // Without a language, IdIdioma stays 0.
            if (idioma!=null)
                                _idIdioma = idioma.Id;
            GestionDatos.Instance.guardarValorPropiedad(this);
        }
        #region XML Serializer
        [XmlAttribute]
        public int IdIdioma
        {
            set
            {
                _idIdioma = value;
            }
            get { return _idIdioma; }
        }

        [XmlAttribute]
        public int IdPropiedad
        {
            set
            {
                _idPropiedad = value;
            }
            get { return _idPropiedad; }
        }
        [XmlAttribute]
        public int IdElemento
        {
            set
            {
                _idElemento = value;
            }
            get { return _idElemento; }
        }
        /// <summary>
        /// Nombre de la propiedad
        /// </summary>
        [XmlIgnore]
        public string Nombre
        {
            // Resolved through the property table; throws if the property Id is not found.
            get
            {
                return Propiedad.Nombre;
            }
        }

        [XmlAttribute]
        public String Valor
        {
            set
            {
                _valor = value;
            }
            get { return _valor; }
        }
        [XmlIgnore]
        public new int Size
        {
            // 12 plus 8 per character of the value, so "True" adds 44.
            get { return base.Size + 12 + Valor.Length * 8; }
        }
        #endregion

        #region ObjetosReferenciados
        /// <summary>
        /// Idioma
        /// </summary>
        [XmlIgnore]
        public Idioma Idioma
        {
            get
            {
                // Returns null when IdIdioma is 0 and no language has that Id.
                return GestionDatos.Instance.Idiomas.FirstOrDefault(i => i.Id == _idIdioma);
            }
        }
        /// <summary>
        /// Elemento
        /// </summary>
        [XmlIgnore]
        public Elemento Elemento
        {
            get
            {
                return GestionDatos.Instance.Elementos.FirstOrDefault(e => e.Id == _idElemento);
            }
        }
        /// <summary>
        /// Propiedad
        /// </summary>
        [XmlIgnore]
        public Propiedad Propiedad
        {
            get
            {
                return GestionDatos.Instance.Propiedades.FirstOrDefault(p => p.Id == _idPropiedad);
            }
        }
        /// <summary>
        /// Categorias de la propiedad
        /// </summary>
        [XmlIgnore]
        public List<Categoria> Categorias
        {
            get
            {
                return Propiedad.Categorias;
            }
        }
        /// <summary>
        /// Tipo de propiedad
        /// </summary>
        [XmlIgnore]
        public string TipoPrimitivo
        {
            get
            {
                return Propiedad.TipoPrimitivo;
            }
        }
        #endregion
        public override string ToString()
        {
            // Also fails if the property cannot be found.
            return this.Nombre.ToUpper() + "  " + Valor;
        }
        /// <summary>
        /// Copia de seguridad del VEP
        /// </summary>
        public void guardarVEP()
        {
            GestionDatos.Instance.modificarValor(this);
        }
        /// <summary>
        ///devuelve true o false si la propiedad esta en la categria que se pide 
        /// </summary>
        /// <param name="categoria">la categoria a comprobar</param>
        /// <returns>booleano de si esta o no en la categoria</returns>
        public bool comprobarSiPerteneceALaCategoria(string categoria)
        {
            return Propiedad.comprobarSiPertenceALaCategoria(categoria);
        }

    }
}
