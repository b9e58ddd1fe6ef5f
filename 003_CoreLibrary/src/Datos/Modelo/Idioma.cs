/*
 * Language record identified in XML by its Cod attribute. Size adds a fixed 16 to the base size
 * and does not count the length of the code.
 */
using System;
using System.Xml.Serialization;

namespace CoreLibrary.Datos.Modelo
{
    public class Idioma : ControladorBase
    {

        private String _cod;
        #region XML Serializer
        [XmlIgnore]
        public new int Size
        {
            get { return base.Size + 16; }
        }
        [XmlAttribute]
        public String Cod
        {
            set
            {
                _cod = value;
            }
            get { return _cod; }
        }
        #endregion
    }
}
