/*
 * Holds the postal address and text coordinates of a single element, tied to it by IdElemento.
 * Every text part starts out empty, so Size can sum their lengths straight away. The setters only
 * change fields in memory, and guardarDireccion hands the whole object to GestionDatos to persist
 * it.
 */
using System;
using System.Xml.Serialization;

namespace CoreLibrary.Datos.Modelo
{
    public class Direccion : ControladorBase
    {
        #region propiedades
        /// <summary>
        /// Id of the owning element. Elemento.Direccion finds the address by this value and creates
        /// and stores an empty one when none matches.
        /// </summary>
        private int _idElemento;
        private String _codPostal;
        private String _calle;
        private String _numero;
        private String _masInformacion;
        private String _provincia;
        private String _municipio;
        private String _zona;
        private String _isla;
        private String _piso;
        /// <summary>
        /// Latitude and longitude are kept as text, so no numeric range or format is checked here.
        /// </summary>
        private String _latitud;
        private String _longitud;
        #endregion

        /// <summary>
        /// Empties every text field, while IdElemento keeps the int default of 0 until the owner
        /// sets it.
        /// </summary>
        public Direccion()
        {
            Calle = String.Empty;
            CodPostal = String.Empty;
            Isla = String.Empty;
            Latitud = String.Empty;
            Longitud = String.Empty;
            MasInformacion = String.Empty;
            Municipio = String.Empty;
            Numero = String.Empty;
            Piso = String.Empty;
            Provincia = String.Empty;
            Zona = String.Empty;
        }
        #region XML Serializer
        /// <summary>
        /// Adds 16 to the base size plus 8 per character across all eleven text fields. With Calle
        /// "Mayor" (5 characters), CodPostal of 5 characters and the rest empty, the result is base
        /// + 16 + 10 × 8 = base + 96. Setting any field to null makes this throw. Because the
        /// property uses new, callers holding a ControladorBase reference get the base value.
        /// </summary>
        public new int Size
        {
            get { return base.Size + 16 + (Calle.Length + CodPostal.Length + Isla.Length + Latitud.Length + Longitud.Length + MasInformacion.Length + Municipio.Length + Numero.Length + Piso.Length + Provincia.Length + Zona.Length) * 8; }
        }
        public int IdElemento
        {
            set { _idElemento = value; }
            get { return _idElemento; }
        }

        public string Longitud
        {
            set
            {
                _longitud = value;
            }
            get { return _longitud; }
        }
        public string Latitud
        {
            set
            {
                _latitud = value;
            }
            get { return _latitud; }
        }

        public string Piso
        {
            set
            {
                _piso = value;
            }
            get { return _piso; }
        }
        public string Isla
        {
            set
            {
                _isla = value;
            }
            get { return _isla; }
        }
        public string Zona
        {
            set
            {
                _zona = value;
            }
            get { return _zona; }
        }
        public string Municipio
        {
            set
            {
                _municipio = value;
            }
            get { return _municipio; }
        }
        public string Provincia
        {
            set
            {
                _provincia = value;
            }
            get { return _provincia; }
        }

        public string MasInformacion
        {
            set
            {
                _masInformacion = value;
            }
            get { return _masInformacion; }
        }
        public string Numero
        {
            set
            {
                _numero = value;
            }
            get { return _numero; }
        }
        public string Calle
        {
            set
            {
                _calle = value;
            }
            get { return _calle; }
        }

        public string CodPostal
        {
            set
            {
                _codPostal = value;
            }
            get { return _codPostal; }
        }

        /// <summary>
        /// Edits made through the setters are persisted only when this is called.
        /// </summary>
        public void guardarDireccion()
        {
            GestionDatos.Instance.modificarDireccion(this);
        }
        #endregion

    }
}
