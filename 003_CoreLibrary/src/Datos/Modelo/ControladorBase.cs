/*
 * Common base for model objects: an XML-serialized Id, Nombre and Baja, a ToString that shows
 * Nombre, and ordering by Id through IComparable.
 */
using System;
using System.Xml.Serialization;

namespace CoreLibrary.Datos.Modelo
{
    public abstract class ControladorBase : IComparable
    {
        protected bool __baja;
        protected int __id;
        protected String __nombre;

        public override String ToString()
        {
            return Nombre;
        }
        

        #region Propiedades

        public int Size
        {
            get { return 105; }
        }

        public int CompareTo(object o)
        {
            // Ids 3 and 7 give -1, and equal Ids give 0. An argument not derived from
            // ControladorBase throws InvalidCastException.
            var c = (ControladorBase)o;
            if (Id < c.Id) return -1;
            if (Id == c.Id) return 0;
            return 1;
        }
        
        #endregion

        #region Properties

        [XmlAttribute] public int Id { get { return __id; } set { __id = value; } }
        [XmlAttribute] public String Nombre { get { return __nombre; } set { __nombre = value; } }
        [XmlAttribute] public Boolean Baja { get { return __baja; } set { __baja = value; } }

        #endregion
    }
}
