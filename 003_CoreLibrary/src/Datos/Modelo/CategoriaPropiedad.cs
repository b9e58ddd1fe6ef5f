using System.Xml.Serialization;

namespace CoreLibrary.Datos.Modelo
{
    /// <summary>
    /// Esta clase se encarga de asociar Propiedades a categorías y viceversa.
    /// </summary>
    public class CategoriaPropiedad : ControladorBase
    {
        /// <summary>
        /// Link record: the pair of ids joins one category to one property.
        /// </summary>
        private int _idCategoria;
        private int _idPropiedad;

        [XmlAttribute()]
        public int IdCategoria { get { return _idCategoria; } set { _idCategoria = value; } }
        [XmlAttribute()]
        public int IdPropiedad { get { return _idPropiedad; } set { _idPropiedad = value; } }
    }
}
