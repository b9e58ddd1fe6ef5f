/*
 * Stores one translated name of a property in one language, linked through IdPropiedad and
 * IdIdioma, all written as XML attributes. Size adds 16 plus 8 per character of Traduccion, so a
 * six-character text gives base + 64, and it throws when Traduccion is null.
 */
using System.Xml.Serialization;

namespace CoreLibrary.Datos.Modelo
{
    public class TraduccionPropiedad : ControladorBase
    {
        #region propiedades
        private int _idPropiedad;
        private int _idIdioma;
        private string _traduccion;
        #endregion
        #region XML Serializer
        [XmlIgnore]
        public new int Size
        {
            get { return base.Size + 16 + Traduccion.Length * 8; }
        }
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
        public string Traduccion
        {
            set
            {
                _traduccion = value;
            }
            get { return _traduccion; }
        }
        #endregion
    }
}
